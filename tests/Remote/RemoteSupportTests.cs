using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CafeRemote.Client.Controller;
using CafeRemote.Core;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Commands;
using CafeRemote.Core.Data;
using CafeRemote.Core.Net.Protocols;
using CafeRemote.RelayServer;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Controls.Remote;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Dorverix.CafeMessenger.Net;
using Dorverix.CafeMessenger.Remote;
using Dorverix.CafeMessenger.Remote.RunRemote;
using Xunit;
using static CafeMessenger.Tests.ServerRun;

namespace CafeMessenger.Tests.Remote
{
    /// <summary>
    /// Remote support, screen share and the update announcement as the messenger runs them: its
    /// CafeCommand against the messenger server stand-in, the remote engine stand-in behind
    /// RunRemoteServer/RunRemoteViewer, and CafeRemote.Client through RemoteManager and the relay stand-in.
    /// </summary>
    public class RemoteSupportTests
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        static RemoteSupportTests()
        {
            // Under the test host Application.StartupPath is the runner's folder: CafeRemote's log is
            // taken from the test output folder instead, its relay config from TestRelay's copy.
            CafeRemote.Core.Log.LogUtil.StartupPath = Folder;
            _ = TestRelay.Port;
            CoreUtils.RootPath = Folder.TrimEnd(Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
        }

        private static void PumpUntil(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void RemoteRequestReachesTheAskedUserAndTheAcceptanceBringsTheEngineRoomKeyBack()
        {
            using (ServerRun run = new ServerRun())
            {
                CafeCommand kim = run.LogIn("kim"), lee = run.LogIn("lee");
                var asked = new BlockingCollection<RemoteRequestNotifyEventArgs>();
                lee.RemoteRequestNotified += (s, e) => asked.Add(e);
                var answered = new BlockingCollection<RemoteReqResponseEventArgs>();
                kim.RemoteRequestCompleted += (s, e) => answered.Add(e);

                // RemoteActionHandler's request, and the helped user's acceptance (frmYesNo's Yes).
                kim.RemoteDesktopRequest(this, "LEE", RemoteReqType.Req, "KIM", "Kim Minsu", "Director", "Dorverix", "1000");
                RemoteRequestNotifyEventArgs request = Next(asked);
                Assert.Equal(RemoteReqType.Req, request.RequestType);
                Assert.Equal("KIM", request.UserId);
                Assert.Equal("Kim Minsu", request.UserName);
                string roomKey = null;
                RunRemoteServer.StartUpRunRemoteServer("LEE", request.UserId, key =>
                {
                    roomKey = key;
                    lee.SendRemoteRequestNotifyResponse(this, RemoteAgreeType.Agree, request.UserId, "LEE", key);
                });

                RemoteReqResponseEventArgs answer = Next(answered);
                Assert.Equal(RemoteAgreeType.Agree, answer.RemoteAgree);
                Assert.Equal("LEE", answer.ResponseUserId);
                Assert.False(string.IsNullOrEmpty(roomKey));
                Assert.Equal(roomKey, answer.RoomNo);
                RunRemoteViewer.StartUpRunRemoteViewer("KIM", answer.RoomNo);
                Assert.Equal((uint)RunRemoteCode.VIEWER_STATUS_REMOTING, RunRemoteViewer.GetViewerStatus());
            }
        }

        /// <summary>
        /// The program logged in as kim, as FormsTests logs it in; the action handlers joined to its
        /// command and form as at the program's start.
        /// </summary>
        private static void RunLoggedIn(MessengerData data, Action<Form, LoginControl> job)
        {
            var server = new MessengerServer(data);
            server.Start(0);
            try
            {
                using (SystemLoader loader = new SystemLoader(false))
                using (Form main = new Form())
                using (LoginControl login = new LoginControl())
                {
                    SystemLoader.SiteInfo.Server.SetCafe("127.0.0.1", server.Port.ToString());
                    main.Controls.Add(login);
                    IntPtr handle = main.Handle;
                    // DataManager joins each loader's command when it loads, as in the program.
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DataManager).TypeHandle);
                    loader.Start();
                    ActionManager.SetForm(main, new object[] { login });
                    // ActionManager joins its handlers to the command of the first loader only.
                    if (typeof(CafeCommand).GetField("ScreenShareReqNotified", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SystemLoader.CafeCommand) == null)
                        Handlers().OfType<RemoteActionHandler>().Single().Initialize();
                    job(main, login);
                    try
                    {
                        SystemLoader.CafeCommand.CommandClient.Close();
                    }
                    catch (TypeLoadException)
                    {
                        // The disconnect logs out, which closes the chat windows; under Mono their
                        // WPF host (WindowsFormsIntegration) cannot load.
                    }
                }
            }
            finally
            {
                server.Stop();
            }
        }

        private static IEnumerable<IActionHandler> Handlers()
        {
            return (IEnumerable<IActionHandler>)typeof(ActionManager).GetField("handlers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void ScreenShareToAUserOpensItsViewerWithTheSharedArea()
        {
            var relay = new RelayServer();
            relay.Start("127.0.0.1", TestRelay.Port);
            try
            {
                RunLoggedIn(MessengerData.Load(Path.Combine(Folder, MessengerServer.DATA_FILE)), (main, login) =>
                {
                    bool loggedIn = false;
                    EventHandler<LoginEventArgs> onLogin = (s, e) => loggedIn = true;
                    DataManager.LoginSuccess += onLogin;
                    login.ExtrenalLoginRequest("kim", "kim1234", LoginType.Default);
                    PumpUntil(() => loggedIn, 10);
                    DataManager.LoginSuccess -= onLogin;
                    Assert.True(loggedIn);

                    // The user menu's screen_share with kim chosen: kim is host and viewer.
                    ActionManager.ActionProc(main, new ActionEventArgs(main, null, "screen_share", new[] { MyInfo.Instance.GetUserInfo() }));
                    ScreenShareControl view = null;
                    Form area = null;
                    PumpUntil(() =>
                    {
                        view = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<ScreenShareControl>()).FirstOrDefault();
                        area = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmShareArea");
                        return view != null && view.DisplayImage != null;
                    }, 20);

                    Assert.NotNull(area);
                    Assert.NotNull(view);
                    Assert.NotNull(view.DisplayImage);
                    var shared = (Control)area.GetType().GetField("pnlTrnspArea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(area);
                    Assert.Equal(shared.Size, view.DisplayImage.Size);

                    view.FindForm().Close();
                    Handlers().OfType<RemoteActionHandler>().Single().Logout();
                    PumpUntil(() => area.IsDisposed, 5);
                    Assert.True(area.IsDisposed);
                });
            }
            finally
            {
                relay.Close();
            }
        }

        [Fact]
        public void NewVersionAnnouncedAtLoginReachesTheProgramInsteadOfTheLogin()
        {
            MessengerData data = MessengerData.Load(Path.Combine(Folder, MessengerServer.DATA_FILE));
            data.update["version"] = "6.0.1";
            data.update["checkSum"] = "9bc877e417405ede91f0369419ed40c0";
            RunLoggedIn(data, (main, login) =>
            {
                UpdateEventArgs update = null;
                bool loggedIn = false;
                EventHandler<UpdateEventArgs> onUpdate = (s, e) => update = e;
                EventHandler<LoginEventArgs> onLogin = (s, e) => loggedIn = true;
                DataManager.UpdateRequire += onUpdate;
                DataManager.LoginSuccess += onLogin;
                login.ExtrenalLoginRequest("kim", "kim1234", LoginType.Default);
                PumpUntil(() => update != null, 10);
                DataManager.UpdateRequire -= onUpdate;
                DataManager.LoginSuccess -= onLogin;

                Assert.NotNull(update);
                Assert.False(loggedIn);
                Assert.Equal("6.0.1", update.UpdateVersionInfo.version);
                Assert.Equal("9bc877e417405ede91f0369419ed40c0", update.UpdateVersionInfo.checkSum);
                Assert.Equal("http://127.0.0.1:8090/update", update.UpdateVersionInfo.updateUrl);
            });
        }

        [Fact]
        public void ShareImageKeepsEarlierBlocksUntilTheSharedScreenChangesSize()
        {
            using (var owner = new Control())
            {
                object client = RemoteManager.CreateScreenShareClient(owner);
                MethodInfo received = client.GetType().GetMethod("ClientDisplayDataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
                Action<int, int, int, Color> send = (width, height, x, color) =>
                {
                    using (var bmp = new Bitmap(50, 40))
                    {
                        using (var g = Graphics.FromImage(bmp))
                            g.Clear(color);
                        var block = new DisplayInfo { ScreenWidth = width, ScreenHeight = height, PositionX = x, PositionY = 0, BlockWidth = 50, BlockHeight = 40, Data = DataUtils.BitmapToByteArray(bmp) };
                        var header = new HeaderV1(null) { TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Notify, CommandCode = CommandCodes.DisplaySend, DataType = DataTypes.Bytes, Data = block.GetBytes() };
                        received.Invoke(client, new object[] { null, new DisplayDataEventArgs(header) });
                    }
                };

                send(100, 40, 0, Color.Red);
                send(100, 40, 50, Color.Lime);
                Assert.True((bool)RemoteManager.CallProperty(client, "IsChangeShareImage"));
                Bitmap image = (Bitmap)ExternalAssemblyUtil.CallMethod(client, "GetShareImage");
                Assert.False((bool)RemoteManager.CallProperty(client, "IsChangeShareImage"));
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(25, 20).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), image.GetPixel(75, 20).ToArgb());

                send(150, 40, 100, Color.Blue);
                image = (Bitmap)ExternalAssemblyUtil.CallMethod(client, "GetShareImage");
                Assert.Equal(new Size(150, 40), image.Size);
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(125, 20).ToArgb());
                Assert.Equal(0, image.GetPixel(25, 20).A);
            }
        }
    }
}
