using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Manager;
using Xunit;

namespace CafeMessenger.Tests
{
    /// <summary>
    /// The program as frmMain joins it: the system loader pointed at a messenger server stand-in,
    /// a main window holding its LoginControl, the action handlers handed the window, and a login
    /// through the LoginControl.
    /// </summary>
    internal static class ProgramRun
    {
        /// <summary>
        /// Runs the window messages until the condition holds, for ten seconds at most; the condition
        /// is asked once a round (it may take what it waits for).
        /// </summary>
        public static bool PumpUntil(Func<bool> done)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); watch.Elapsed < TimeSpan.FromSeconds(10); System.Threading.Thread.Sleep(20))
            {
                Application.DoEvents();
                if (done())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A private field of the owner's own class.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The thread that reads the program's connection (SystemLoader.CafeCommand's); a logout
        /// seen there runs on it after the connection's Close returns.
        /// </summary>
        public static Thread ReceiveThread()
        {
            return (Thread)typeof(NetworkClient).GetField("_receiveThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SystemLoader.CafeCommand.CommandClient);
        }

        /// <summary>
        /// Logs the user (password id + "1234") in to the stand-in at the port and runs the job;
        /// joined runs once the handlers have the window, before the login.
        /// </summary>
        public static void LoggedIn(int port, string id, Action<Form> job, Action joined = null)
        {
            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            // Under Mono a logout cannot close the chat windows (their WPF host does not load), so
            // ChattingActionHandler keeps the last login's ChatManager; it is let go as the logout would.
            FieldInfo chatManager = typeof(ChattingActionHandler).GetField("_chatManager", BindingFlags.NonPublic | BindingFlags.Static);
            chatManager.SetValue(null, null);
            bool loggedIn = false;
            EventHandler<LoginEventArgs> onLogin = (s, e) => loggedIn = true;
            try
            {
                using (SystemLoader loader = new SystemLoader(false))
                using (Form main = new Form())
                using (LoginControl login = new LoginControl())
                {
                    SystemLoader.SiteInfo.Server.SetCafe("127.0.0.1", port.ToString());
                    main.Controls.Add(login);
                    IntPtr handle = main.Handle;
                    // DataManager joins the loader's command when it loads, as in the program.
                    DataManager.LoginSuccess += onLogin;
                    loader.Start();
                    ActionManager.SetForm(main, new object[] { login });
                    joined?.Invoke();
                    login.ExtrenalLoginRequest(id, id + "1234", LoginType.Default);
                    Assert.True(PumpUntil(() => loggedIn), "not logged in");
                    job(main);
                    Thread receiver = ReceiveThread();
                    try
                    {
                        SystemLoader.CafeCommand.CommandClient.Close();
                        // A disconnect the receive thread sees first logs out there, waiting on this
                        // thread's window messages; left running, its ChatManager.Close closed the
                        // next login's SystemLoader.CafeCommand.
                        PumpUntil(() => !receiver.IsAlive);
                    }
                    catch (TypeLoadException)
                    {
                        // The disconnect logs out, which closes the chat windows; under Mono their
                        // WPF host cannot load.
                    }
                }
            }
            finally
            {
                chatManager.SetValue(null, null);
                DataManager.LoginSuccess -= onLogin;
            }
        }
    }
}
