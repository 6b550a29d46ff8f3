using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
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
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Dorverix.CafeMessenger.UnifiedBox;
using Xunit;

namespace CafeMessenger.Tests.Notes
{
    /// <summary>
    /// The program's side of a note: lee logged in through LoginControl as frmMain does, with the
    /// action handlers of ActionManager; kim's CafeCommand writes to lee.
    /// </summary>
    public class NoteProgramTests
    {
        private static bool PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Starts the handler on this loader's command unless its event already calls the handler.
        /// </summary>
        private static void JoinToThisCommand(Type handlerType, string eventName)
        {
            IActionHandler handler = ((System.Collections.Generic.IEnumerable<IActionHandler>)typeof(ActionManager).GetField("handlers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Single(h => h.GetType() == handlerType);
            Delegate subscribers = (Delegate)typeof(CafeCommand).GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SystemLoader.CafeCommand);
            if (subscribers == null || !subscribers.GetInvocationList().Any(d => d.Target == handler))
                handler.Initialize();
        }

        [Fact]
        public void NoteFromKim_OpensInTheReadWindowWithItsSender_SendsTheReceipt_AndIsListedInTheUnifiedBox()
        {
            MessengerServer server = new MessengerServer(MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
            server.Start(0);
            CafeCommand kim = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
            kim.SetClient(new NetworkClient("UCA", new IpInfo("127.0.0.1", server.Port)));
            kim.CommandClient.Start();
            var logins = new BlockingCollection<LoginEventArgs>();
            var receipts = new BlockingCollection<MessageListData>();
            kim.LoginSuccess += (s, e) => logins.Add(e);
            kim.NotifyMessage += (s, e) =>
            {
                if (e.Data.messageClass == MessageClass.Receipt)
                    receipts.Add(e.Data);
            };
            LoginEventArgs login;
            kim.Login(kim, "kim", "kim1234", "3.2.105", LoginType.Default);
            Assert.True(logins.TryTake(out login, 10000));

            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            FieldInfo chatManager = typeof(ChattingActionHandler).GetField("_chatManager", BindingFlags.NonPublic | BindingFlags.Static);
            chatManager.SetValue(null, null);
            bool loggedIn = false;
            EventHandler<LoginEventArgs> onLogin = (s, e) => loggedIn = true;
            try
            {
                using (SystemLoader loader = new SystemLoader(false))
                using (Form main = new Form())
                using (LoginControl lee = new LoginControl())
                {
                    SystemLoader.SiteInfo.Server.SetCafe("127.0.0.1", server.Port.ToString());
                    main.Controls.Add(lee);
                    IntPtr handle = main.Handle;
                    DataManager.LoginSuccess += onLogin;
                    loader.Start();
                    ActionManager.SetForm(main, new object[] { lee });
                    // ActionManager joins its handlers to the command of the first loader only.
                    JoinToThisCommand(typeof(NotifyActionHandler), "NotifyMessage");
                    JoinToThisCommand(typeof(MessengerActionHandler), "GetDetailMessageCompleted");
                    lee.ExtrenalLoginRequest("lee", "lee1234", LoginType.Default);
                    Assert.True(PumpUntil(() => loggedIn));

                    kim.SendMessage(kim, "LEE", 0L, "<p>see you at noon</p>", MessageClass.Message, true, "");

                    Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmReadMessage>().Any()), "no read window");
                    frmReadMessage read = Application.OpenForms.OfType<frmReadMessage>().First();
                    Assert.StartsWith("Kim Minsu", read.Text);
                    MessageListData receipt;
                    Assert.True(receipts.TryTake(out receipt, 10000), "no receipt");
                    Assert.Equal("Lee Jiwon", receipt.displayName);
                    read.Close();

                    ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "test", "unifiedbox"), "recvMsg"));

                    Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmUnifiedBox>().Any()), "no unified box");
                    frmUnifiedBox box = Application.OpenForms.OfType<frmUnifiedBox>().First();
                    // The box asks for the page's list while it is being made; a reply that comes
                    // before its window exists finds no window to show in, so the page is chosen
                    // again as the menu does.
                    box.SelectPage(UnifiedBoxPages.RecvMessage);
                    Control received = (Control)typeof(frmUnifiedBox).GetField("recvMessageBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    ListView list = (ListView)received.GetType().GetField("lstView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(received);
                    Assert.True(PumpUntil(() => list.Items.Count == 1), "not listed");
                    Assert.Equal(new[] { "Kim Minsu", "see you at noon" }, new[] { list.Items[0].SubItems[0].Text, list.Items[0].SubItems[1].Text });
                    box.Close();
                    SystemLoader.CafeCommand.CommandClient.Close();
                }
            }
            finally
            {
                chatManager.SetValue(null, null);
                DataManager.LoginSuccess -= onLogin;
                kim.Close();
                server.Stop();
            }
        }
    }
}
