using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Xunit;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The messenger as Program.Run starts it, in a program folder of its own (the shipped site
    /// settings file beside it, pointed at the messenger server stand-in on a free 127.0.0.1 port):
    /// SystemLoader reads the settings, Start joins the network, the file manager and the handlers,
    /// and LogIn logs in through CafeCommand as LoginControl does.
    /// </summary>
    internal sealed class Messenger : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "Messenger-" + Guid.NewGuid().ToString("N"));
        public readonly MessengerServer Server;
        public SystemLoader Loader { get; private set; }
        public readonly Form Main = new Form();

        public Messenger(bool withServer = true)
        {
            // The program's windows are made before the start; through them DataManager waits for it.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DataManager).TypeHandle);
            Directory.CreateDirectory(Root);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CafeSite.datx"), Path.Combine(Root, "CafeSite.datx"));
            CoreUtils.RootPath = Root;
            LogUtil.InitializeManualLog(Root);
            if (withServer)
            {
                Server = new MessengerServer(MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
                Server.Start(0);
                Server.Files.Start(0);
                SiteInfo site = new SiteInfo() { Path = Root };
                site.Read();
                site.Server.SetCafe("127.0.0.1", Server.Port.ToString());
                site.Write();
            }
            Restart();
        }

        /// <summary>
        /// A new start of the program: the settings are read again from its folder.
        /// </summary>
        public void Restart()
        {
            if (Loader != null)
                Loader.Dispose();
            Loader = new SystemLoader(false);
        }

        /// <summary>
        /// Joins the network, the file manager and the handlers, and hands the handlers the main
        /// window, as frmMain does once the load completes.
        /// </summary>
        public void Start()
        {
            Loader.Start();
            IntPtr handle = Main.Handle;
            ActionManager.SetForm(Main, new object[0]);
        }

        /// <summary>
        /// Starts the program, once its windows are made (their handlers wait for the start), and
        /// logs in.
        /// </summary>
        public void LogIn(string id)
        {
            bool loggedIn = false;
            EventHandler<LoginEventArgs> success = (s, e) => loggedIn = true;
            DataManager.LoginSuccess += success;
            try
            {
                if (SystemLoader.NetworkManager == null)
                    Start();
                SystemLoader.CafeCommand.CommandClient.Start();
                SystemLoader.CafeCommand.Login(this, id, id + "1234", SystemLoader.Version.ToString(), LoginType.Default);
                Until(() => loggedIn);
            }
            finally
            {
                DataManager.LoginSuccess -= success;
            }
        }

        /// <summary>
        /// Runs the window messages until the condition holds.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "the program did not get there in time");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Once a form of the type is shown (a dialog's own message loop runs meanwhile), does
        /// the user's part on it.
        /// </summary>
        public static void WhenShown<T>(Action<T> user) where T : Form
        {
            WhenShown(f => f is T, f => user((T)f));
        }

        public static void WhenShown(Func<Form, bool> which, Action<Form> user)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                if (form == null)
                    return;
                timer.Dispose();
                user(form);
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public void Dispose()
        {
            try
            {
                if (SystemLoader.CafeCommand != null && SystemLoader.CafeCommand.CommandClient.IsConnected)
                    SystemLoader.CafeCommand.CommandClient.Close();
            }
            catch (TypeLoadException)
            {
                // The disconnect logs out, which closes the chat windows; under Mono their WPF
                // host (WindowsFormsIntegration) cannot load.
            }
            Loader.Dispose();
            Main.Dispose();
            if (Server != null)
                Server.Stop();
            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
