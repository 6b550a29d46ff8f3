using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Net;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Xunit;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The messenger as Program.Run starts it, in a program folder of its own (the shipped site
    /// settings file beside it, pointed at the messenger server stand-in on a free 127.0.0.1 port):
    /// SystemLoader reads the settings, Start joins the network, the file manager and the handlers,
    /// and LogIn logs in through its LoginControl.
    /// </summary>
    internal sealed class Messenger : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "Messenger-" + Guid.NewGuid().ToString("N"));
        public readonly MessengerServer Server;
        public SystemLoader Loader { get; private set; }
        public readonly Form Main = new Form();
        public LoginControl Login { get; private set; }
        private bool _started;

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
                Stop();
            Loader = new SystemLoader(false);
            _started = false;
            if (Login != null)
                Login.Dispose();
            Login = new LoginControl();
            Main.Controls.Add(Login);
        }

        /// <summary>
        /// Joins the network, the file manager and the handlers, and hands the handlers the main
        /// window, as frmMain does once the load completes.
        /// </summary>
        public void Start()
        {
            _started = true;
            Loader.Start();
            IntPtr handle = Main.Handle;
            ActionManager.SetForm(Main, new object[] { Login });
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
                if (!_started)
                    Start();
                Login.ExtrenalLoginRequest(id, id + "1234", LoginType.Default);
                Until(() => loggedIn);
            }
            finally
            {
                DataManager.LoginSuccess -= success;
            }
        }

        /// <summary>
        /// The note of another user's messenger: the first send names the note, the file goes to the file server the
        /// reply names (a client per file, as frmFileManager makes), the second send delivers it.
        /// </summary>
        public long SendNote(string from, string to, string file)
        {
            CafeCommand lee = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
            NetworkClient client = new NetworkClient("UCA", new IpInfo("127.0.0.1", Server.Port));
            lee.SetClient(client);
            client.Start();
            FileCommand files = new FileCommand() { Name = "File Manager" };
            files.SetClient(client);
            NetworkManager network = new NetworkManager(new TinyServerInfo(), null);
            try
            {
                bool loggedIn = false, uploaded = false;
                long msgId = 0;
                lee.LoginSuccess += (s, e) => loggedIn = true;
                lee.Login(lee, from, from + "1234", SystemLoader.Version.ToString(), LoginType.Default);
                Until(() => loggedIn);
                lee.SendMessageCompleted += (s, e) => msgId = e.MessageID;
                lee.SendMessage(lee, to, 0, 0L, (byte)MessageFileType.Send, "<p>the figures</p>", MessageClass.Message, false, Path.GetFileName(file) + "|0");
                Until(() => msgId > 0);

                UploadFileInfo upload = new UploadFileInfo(FileDestType.Message) { TransType = FileTransType.Byte };
                upload.SetFileInfo(file);
                upload.ExpectedLength = upload.Length;
                files.UploadRequestCompleted += (s, e) =>
                {
                    FileServerInfo server = e.Files.Single();
                    network.AddFileClient(server.UniqueID.ToString(), server, false);
                    NetworkClient fileClient = (NetworkClient)network.GetClient(NetServerType.File, server.UniqueID.ToString());
                    FileCommand command = new FileCommand() { Name = "File " + server.UniqueID };
                    command.SetClient(fileClient);
                    command.UploadCompleted += (c, ev) => uploaded = ev.Success;
                    fileClient.Connected += (c, ev) => command.Upload(lee, upload);
                    fileClient.ConnectAsync();
                };
                files.UploadRequest(lee, new FileDestInfo(FileDestType.Message) { MessageID = msgId }, new[] { upload });
                Until(() => uploaded);

                long delivered = 0;
                lee.SendMessageCompleted += (s, e) => delivered = e.MessageID;
                lee.SendMessage(lee, to, msgId, "<p>the figures</p>", MessageClass.Message, false, Path.GetFileName(file) + "|0");
                Until(() => delivered == msgId);
                return msgId;
            }
            finally
            {
                network.Dispose();
                lee.Close();
            }
        }

        /// <summary>
        /// Runs the window messages until the condition holds.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 40)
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

        /// <summary>
        /// The main window's controls are made once a run and stay subscribed to the program's
        /// static events; a control of a test that is gone is taken off them.
        /// </summary>
        public static void Forget(Control control)
        {
            foreach (Type type in new[] { typeof(SystemLoader), typeof(DataManager) })
            {
                foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                {
                    Delegate handlers = field.GetValue(null) as Delegate;
                    if (handlers == null)
                        continue;
                    foreach (Delegate handler in handlers.GetInvocationList())
                    {
                        if (handler.Target == control)
                            handlers = Delegate.Remove(handlers, handler);
                    }
                    field.SetValue(null, handlers);
                }
            }
        }

        /// <summary>
        /// My info panel on the main window, shown (it takes the program's events on its own
        /// thread); it is taken off the program's events when the messenger is disposed.
        /// </summary>
        public MyInfoControl ShowMyInfo()
        {
            MyInfoControl myInfo = new MyInfoControl();
            Main.Controls.Add(myInfo);
            Disposed += () => Forget(myInfo);
            IntPtr handle = myInfo.Handle;
            return myInfo;
        }

        /// <summary>
        /// A click of the mouse, also on the image buttons, which take no focus (PerformClick
        /// passes them by).
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private void Stop()
        {
            try
            {
                if (SystemLoader.CafeCommand != null && SystemLoader.CafeCommand.CommandClient.IsConnected)
                {
                    // The logout may run on the receive thread after Close returns, and a handler
                    // that throws there cuts it short; its chat manager closes SystemLoader.CafeCommand,
                    // by then the next start's. It is waited for, and its chat manager let go.
                    Thread receiver = ProgramRun.ReceiveThread();
                    SystemLoader.CafeCommand.CommandClient.Close();
                    Until(() => !receiver.IsAlive);
                    typeof(ChattingActionHandler).GetField("_chatManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }
            }
            catch (TypeLoadException)
            {
                // The disconnect logs out, which closes the chat windows; under Mono their WPF
                // host (WindowsFormsIntegration) cannot load.
            }
            Loader.Dispose();
        }

        /// <summary>
        /// Raised once the program has stopped.
        /// </summary>
        public event Action Disposed;

        public void Dispose()
        {
            Stop();
            if (Disposed != null)
                Disposed();
            Login.Dispose();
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
