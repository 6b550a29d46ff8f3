using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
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
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Dorverix.CafeMessenger.UnifiedBox;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;

namespace CafeMessenger.Tests.Notes
{
    /// <summary>
    /// The program's side of notes and IP-phone texts: lee logged in through LoginControl as frmMain
    /// does, with the action handlers of ActionManager; kim's CafeCommand writes to lee.
    /// </summary>
    public class NoteProgramTests
    {
        /// <summary>
        /// The next of the notes kim is sent that matches, pumping lee's window messages meanwhile.
        /// </summary>
        private static MessageListData Next(BlockingCollection<MessageListData> notes, Func<MessageListData, bool> match)
        {
            MessageListData note = null;
            bool found = false;
            Assert.True(PumpUntil(() => found = found || notes.TryTake(out note) && match(note)), "kim got no such note");
            return note;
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

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The list of a unified box page.
        /// </summary>
        private static ListView List(frmUnifiedBox box, string page)
        {
            object control = Field<object>(box, page);
            FieldInfo list = null;
            for (Type type = control.GetType(); list == null; type = type.BaseType)
                list = type.GetField("lstView", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            return (ListView)list.GetValue(control);
        }

        /// <summary>
        /// Runs the job with kim logged in through a CafeCommand (with the notes kim is sent) and
        /// lee through LoginControl with the program's action handlers.
        /// </summary>
        private static void AsLee(Action<Form, CafeCommand, BlockingCollection<MessageListData>> job, Action<MessengerData> configure = null)
        {
            MessengerData data = MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE));
            configure?.Invoke(data);
            MessengerServer server = new MessengerServer(data);
            server.Start(0);
            server.Files.Start(0);
            CafeCommand kim = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
            kim.SetClient(new NetworkClient("UCA", new IpInfo("127.0.0.1", server.Port)));
            kim.CommandClient.Start();
            var logins = new BlockingCollection<LoginEventArgs>();
            var notes = new BlockingCollection<MessageListData>();
            kim.LoginSuccess += (s, e) => logins.Add(e);
            kim.NotifyMessage += (s, e) => notes.Add(e.Data);
            LoginEventArgs login;
            kim.Login(kim, "kim", "kim1234", "3.2.105", LoginType.Default);
            Assert.True(logins.TryTake(out login, 10000));

            try
            {
                LoggedIn(server.Port, "lee", main =>
                {
                    try
                    {
                        job(main, kim, notes);
                    }
                    finally
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToArray())
                            form.Close();
                    }
                }, () =>
                {
                    // ActionManager joins its handlers to the command of the first loader only.
                    JoinToThisCommand(typeof(NotifyActionHandler), "NotifyMessage");
                    JoinToThisCommand(typeof(MessengerActionHandler), "GetDetailMessageCompleted");
                });
            }
            finally
            {
                kim.Close();
                server.Stop();
            }
        }

        [Fact]
        public void NoteFromKim_OpensInTheReadWindowWithItsSender_SendsTheReceipt_AndIsListedInTheUnifiedBox()
        {
            AsLee((main, kim, notes) =>
            {
                kim.SendMessage(kim, "LEE", 0L, "<p>see you at noon</p>", MessageClass.Message, true, "");

                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmReadMessage>().Any()), "no read window");
                frmReadMessage read = Application.OpenForms.OfType<frmReadMessage>().First();
                Assert.StartsWith("Kim Minsu", read.Text);
                MessageListData receipt = Next(notes, n => n.messageClass == MessageClass.Receipt);
                Assert.Equal("Lee Jiwon", receipt.displayName);
                read.Close();

                ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "test", "unifiedbox"), "recvMsg"));

                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmUnifiedBox>().Any()), "no unified box");
                ListView list = List(Application.OpenForms.OfType<frmUnifiedBox>().First(), "recvMessageBox");
                Assert.True(PumpUntil(() => list.Items.Count == 1), "not listed");
                Assert.Equal(new[] { "Kim Minsu", "see you at noon" }, new[] { list.Items[0].SubItems[0].Text, list.Items[0].SubItems[1].Text });
            });
        }

        /// <summary>
        /// Runs a toolbar action of lee's read window of kim's note and gives the write window it opens.
        /// </summary>
        private static frmWriteMessage FromReadWindow(string action)
        {
            Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmReadMessage>().Any()), "no read window");
            frmReadMessage read = Application.OpenForms.OfType<frmReadMessage>().First();
            typeof(frmReadMessage).GetMethod("InternalActionProc", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(read, new object[] { read, new ActionEventArgs(read, null, new UxBarItem("control", "", action), null) });
            Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmWriteMessage>().Any()), "no write window");
            return Application.OpenForms.OfType<frmWriteMessage>().First();
        }

        [Fact]
        public void ReplyAll_GoesToTheSenderAndTheOtherReceivers()
        {
            AsLee((main, kim, notes) =>
            {
                kim.SendMessage(kim, "LEE,PARK", 0L, "<p>plan</p>", MessageClass.Message, false, "");
                // lee reads it first: the read window names both receivers once it has listed them.
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmReadMessage>().Any(f => Field<MessageControl>(f, "msgControl").UserNames.EndsWith("외 1명"))), "no receivers");
                MessageControl to = Field<MessageControl>(FromReadWindow("msg_reply_all"), "msgControl");
                Assert.True(PumpUntil(() => to.UserNames.EndsWith("외 1명") && to.GetUserIdList().OrderBy(id => id).SequenceEqual(new[] { "KIM", "PARK" })), string.Join(",", to.GetUserIdList()));
                // Removing them all empties the names line.
                Field<MessageControlUserHandler>(to, "_userHandler").UserRemoveAll();
                Assert.Equal("", Field<Label>(to, "lblUserNames").Text);
            });
        }

        [Fact]
        public void Forward_KeepsTheOriginalsHeaderAboveItsBody()
        {
            AsLee((main, kim, notes) =>
            {
                kim.SendMessage(kim, "LEE", 0L, "<p>see the plan</p>", MessageClass.Message, false, "");
                string text = Field<MessageControl>(FromReadWindow("msg_forward"), "msgControl").MessageText;
                Assert.Matches(@"Original message -----\s+From: Kim Minsu.*\s+To: Lee Jiwon.*\s+Date: .*\s+see the plan", text);
            });
        }

        [Fact]
        public void UnreadNote_ReadInTheUnifiedBox_LowersTheUnreadCount()
        {
            AsLee((main, kim, notes) =>
            {
                SystemLoader.Environment.Notify.AlertMessageAction = AlertMessageAction.Notify;
                kim.SendMessage(kim, "LEE", 0L, "<p>unread</p>", MessageClass.Message, false, "");
                bool counted = PumpUntil(() => DataManager.CountInfoManager.GetCount("missedMessage") == 1);
                SystemLoader.Environment.Notify.AlertMessageAction = AlertMessageAction.Popup;
                Assert.True(counted, "not counted");

                ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "test", "unifiedbox"), "recvMsg"));
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmUnifiedBox>().Any()), "no unified box");
                ListView list = List(Application.OpenForms.OfType<frmUnifiedBox>().First(), "recvMessageBox");
                Assert.True(PumpUntil(() => list.Items.Count == 1), "not listed");
                // A click focuses the row, then selects it.
                list.Items[0].Focused = true;
                list.Items[0].Selected = true;
                Assert.True(PumpUntil(() => DataManager.CountInfoManager.GetCount("missedMessage") == 0), "still counted");
            });
        }

        [Fact]
        public void FilesOfOneSaveAll_GetIdsOfTheirOwn()
        {
            // frmFileManager keeps each transfer by this id; a save-all makes its files within a millisecond or so.
            long[] ids = Enumerable.Range(0, 50).Select(i => new DownloadFileInfo(FileDestType.MessageFile).UniqueId).ToArray();
            Assert.Equal(ids.Length, ids.Distinct().Count());
        }

        [Fact]
        public void NoteFromKim_WithTheAlertSetToNotify_ShowsAToast_WhichOpensTheNote()
        {
            AsLee((main, kim, notes) =>
            {
                SystemLoader.Environment.Notify.AlertMessageAction = AlertMessageAction.Notify;
                kim.SendMessage(kim, "LEE", 0L, "<p>call me back</p>", MessageClass.Message, false, "");

                bool toasted = PumpUntil(() => Application.OpenForms.OfType<frmNotifyMessage>().Any());
                SystemLoader.Environment.Notify.AlertMessageAction = AlertMessageAction.Popup;
                Assert.True(toasted, "no toast");
                Assert.Empty(Application.OpenForms.OfType<frmReadMessage>());
                frmNotifyMessage toast = Application.OpenForms.OfType<frmNotifyMessage>().First();
                typeof(CustomNotifyForm).GetMethod("OnConfirmClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toast, null);

                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmReadMessage>().Any()), "the toast opened no note");
                Assert.StartsWith("Kim Minsu", Application.OpenForms.OfType<frmReadMessage>().First().Text);
            });
        }

        [Fact]
        public void IpPhoneTexts_TheMenuOffersBothPages_TheReceivedPageListsTheTextToLeesDesk_TheSentPageLeesOwn()
        {
            AsLee((main, kim, notes) =>
            {
                var sent = new BlockingCollection<MessageServiceEventArgs>();
                kim.SendMessageServiceCompleted += (s, e) => sent.Add(e);
                ShortMessageData toLee = new ShortMessageData() { fromNM = "Kim Minsu", fromNo = "1000", type = SmsSendType.Reserved, msg = "visitor at the desk" };
                toLee.to.Add(new ShortMessageData.ReceiverData() { nm = "", no = "1001" });
                kim.SendMessageService(kim, toLee);
                Assert.True(sent.Take().Success);
                // lee's own text to kim's desk, as frmWriteIPTMessage sends it.
                ShortMessageData toKim = new ShortMessageData() { fromNM = "Lee Jiwon", fromNo = "1001", type = SmsSendType.Reserved, msg = "on my way" };
                toKim.to.Add(new ShortMessageData.ReceiverData() { nm = "Kim Minsu", no = "1000" });
                SystemLoader.CafeCommand.SendMessageService(main, toKim);
                Assert.Equal("on my way", Next(notes, n => true).title);

                // The history button of frmWriteIPTMessage opens the received texts.
                ActionManager.ActionProc(main, new ActionEventArgs(main, main, new UxBarItem("control", "", "unifiedbox"), "IPTRecvMessage"));
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmUnifiedBox>().Any()), "no unified box");
                frmUnifiedBox box = Application.OpenForms.OfType<frmUnifiedBox>().First();
                ListView received = List(box, "recvIptSMSHistoryBox"), sentList = List(box, "sendIptSMSHistoryBox");
                Assert.True(PumpUntil(() => received.Items.Count == 1), "no received text");
                Assert.Equal(new[] { "Kim Minsu", "visitor at the desk" }, new[] { received.Items[0].SubItems[0].Text, received.Items[0].SubItems[1].Text });
                // Its search finds the text by the sender's name it lists.
                UnifiedBoxSearchBar search = Field<UnifiedBoxControlBase>(box, "recvIptSMSHistoryBox").searchBar;
                search.SearchText = "Kim";
                search.Search_Click(null, EventArgs.Empty);
                Assert.True(PumpUntil(() => received.Items.Count == 1), "not found by its sender");

                Control menu = Field<Control>(box, "menu");
                Click(menu.Controls.OfType<Label>().Single(l => Equals(l.Tag, UnifiedBoxPages.IPTSendMessage)));
                Assert.True(PumpUntil(() => sentList.Items.Count == 1), "no sent text");
                Assert.Equal(new[] { "Kim Minsu", "on my way" }, new[] { sentList.Items[0].SubItems[0].Text, sentList.Items[0].SubItems[1].Text });
                Assert.Equal(new[] { "To", "Sent" }, new[] { sentList.Columns[0].Text, sentList.Columns[2].Text });
                Assert.Single(received.Items);
            });
        }

        [Fact]
        public void UnifiedBox_ShowsTheListThatCameBeforeItsWindowWasShown()
        {
            AsLee((main, kim, notes) =>
            {
                kim.SendMessage(kim, "LEE", 0L, "<p>early</p>", MessageClass.Message, false, "");
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmReadMessage>().Any()), "no read window");

                using (frmUnifiedBox box = new frmUnifiedBox(UnifiedBoxPages.RecvMessage, null))
                {
                    // The page has asked for its list; the reply comes while the box is not shown yet.
                    System.Threading.Thread.Sleep(1000);
                    box.Show();
                    ListView list = List(box, "recvMessageBox");
                    Assert.True(PumpUntil(() => list.Items.Count == 1), "the list was lost");
                }
            });
        }

        [Fact]
        public void ReceivedNotesPage_SearchesByTheSenderTyped()
        {
            AsLee((main, kim, notes) =>
            {
                kim.SendMessage(kim, "LEE", 0L, "<p>plan</p>", MessageClass.Message, false, "");
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmReadMessage>().Any()), "no read window");
                using (Form host = new Form())
                {
                    RecvSMSHistoryBoxControl page = new RecvSMSHistoryBoxControl() { Dock = DockStyle.Fill };
                    host.Controls.Add(page);
                    host.Show();
                    ListView list = Field<ListView>(page, "lstView");
                    page.searchBar.SearchText = "Kim";
                    page.searchBar.Search_Click(null, EventArgs.Empty);
                    Assert.True(PumpUntil(() => list.Items.Count == 1 && page.searchBar.BtnAllDel.Enabled), "not found by its sender");
                    page.searchBar.SearchText = "Park";
                    page.searchBar.Search_Click(null, EventArgs.Empty);
                    Assert.True(PumpUntil(() => !page.searchBar.BtnAllDel.Enabled), "found by another sender");
                    Assert.Empty(list.Items);
                }
            });
        }

        [Fact]
        public void ErrorReport_GoesToItsReceiverWithItsFile_WithoutAWindow()
        {
            string report = Path.Combine(Path.GetTempPath(), "error-" + Guid.NewGuid().ToString("N") + ".log");
            File.WriteAllText(report, "stack trace");
            try
            {
                AsLee((main, kim, notes) =>
                {
                    ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "send_err_msg"),
                        new object[] { new[] { "KIM" }, "the messenger stopped", new[] { report } }));

                    MessageListData note = Next(notes, n => true);
                    Assert.Equal(new object[] { "Lee Jiwon", "the messenger stopped", Path.GetFileName(report) },
                        new object[] { note.displayName, note.title, note.files.Select(f => Path.GetFileName(f.name)).Single() });
                    Assert.DoesNotContain(Application.OpenForms.OfType<frmWriteMessage>(), f => f.Visible);
                });
            }
            finally
            {
                File.Delete(report);
            }
        }

        [Fact]
        public void AFileAttachedTwiceToANote_IsToldAlreadyAttached_AndListedOnce()
        {
            string file = Path.Combine(Path.GetTempPath(), "plan-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "the plan");
            try
            {
                AsLee((main, kim, notes) =>
                {
                    frmWriteMessage write = new frmWriteMessage();
                    write.Show();
                    MessageControl msg = Field<MessageControl>(write, "msgControl");
                    var asked = AnsweringMessageBoxes(DialogResult.OK, () =>
                    {
                        msg.LocalFileAdd(new[] { file });
                        msg.LocalFileAdd(new[] { file });
                    });
                    Assert.Equal(1, msg.FileCount);
                    Assert.Equal(new[] { Localizer.GetString("Sid.Frm_WMsg_Warn_AlreadyAttach") + "\r\n" + Path.GetFileName(file) }, asked);
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Answers the program's message boxes (the DevExpress stand-in's dialog) with the answer,
        /// keeping their texts, while the job runs.
        /// </summary>
        private static System.Collections.Generic.List<string> AnsweringMessageBoxes(DialogResult answer, Action job)
        {
            var texts = new System.Collections.Generic.List<string>();
            using (Timer timer = new Timer() { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (DevExpress.XtraEditors.XtraMessageBoxForm box in Application.OpenForms.OfType<DevExpress.XtraEditors.XtraMessageBoxForm>().ToArray())
                    {
                        texts.Add(box.Controls[0].Controls.OfType<Label>().Single().Text);
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                job();
            }
            return texts;
        }

        /// <summary>
        /// The SMS history page of lee's unified box (the page the SMS group of its menu offers).
        /// </summary>
        private static ListView SmsHistory()
        {
            frmUnifiedBox box = new frmUnifiedBox(UnifiedBoxPages.SMSSendMessage, null);
            box.Show();
            return List(box, "sendSMSHistoryBox");
        }

        [Fact]
        public void SmsToATypedNumber_IsSentFromTheSmsWindow_AndShowsInTheSmsHistory()
        {
            AsLee((main, kim, notes) =>
            {
                var asked = AnsweringMessageBoxes(DialogResult.No, () =>
                {
                    // The send-SMS action of the menus (which offer it with the Sms authority only).
                    ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "write_sms"), null));
                    Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmWriteShortMessageReceiver>().Any()), "no SMS window");
                    frmWriteShortMessage sms = Application.OpenForms.OfType<frmWriteShortMessage>().Single();
                    Field<TelNumberListBox>(Application.OpenForms.OfType<frmWriteShortMessageReceiver>().Single(), "lstReceiver").ItemAdd("010-1234-5678");
                    Field<TextBox>(sms, "txtMessage").Text = "running late";
                    Click(Field<Button>(sms, "btnOK"));
                    // Asked whether to send more, No closes the window.
                    Assert.True(PumpUntil(() => sms.IsDisposed), "not sent");
                });
                Assert.Single(asked);

                ListView history = SmsHistory();
                Assert.True(PumpUntil(() => history.Items.Count == 1), "not in the SMS history");
                Assert.Equal(new[] { "01012345678", "running late", "01012345678" }, history.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(i => i.Text));
            });
        }

        [Fact]
        public void IpPhoneTextWindow_StaysOpen_WhenTheSmsWindowSends()
        {
            AsLee((main, kim, notes) =>
            {
                ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "write_msg_broad"), null));
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmWriteIPTMessage>().Any()), "no IP-phone text window");
                frmWriteIPTMessage ipt = Application.OpenForms.OfType<frmWriteIPTMessage>().Single();
                var asked = AnsweringMessageBoxes(DialogResult.No, () =>
                {
                    ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "write_sms"), null));
                    Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmWriteShortMessageReceiver>().Any()), "no SMS window");
                    frmWriteShortMessage sms = Application.OpenForms.OfType<frmWriteShortMessage>().Single();
                    Field<TelNumberListBox>(Application.OpenForms.OfType<frmWriteShortMessageReceiver>().Single(), "lstReceiver").ItemAdd("010-1234-5678");
                    Field<TextBox>(sms, "txtMessage").Text = "running late";
                    Click(Field<Button>(sms, "btnOK"));
                    Assert.True(PumpUntil(() => sms.IsDisposed), "not sent");
                });
                // Only the SMS window told of its send; the IP-phone text window keeps its text.
                Assert.Single(asked);
                Assert.False(ipt.IsDisposed);
            });
        }

        [Fact]
        public void SmsWindow_StaysOpen_WhenTheIpPhoneTextWindowSends()
        {
            AsLee((main, kim, notes) =>
            {
                ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "write_sms"), null));
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmWriteShortMessage>().Any()), "no SMS window");
                frmWriteShortMessage sms = Application.OpenForms.OfType<frmWriteShortMessage>().Single();
                var asked = AnsweringMessageBoxes(DialogResult.No, () =>
                {
                    ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "write_msg_broad"), null));
                    Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmWriteIPTMessage>().Any()), "no IP-phone text window");
                    frmWriteIPTMessage ipt = Application.OpenForms.OfType<frmWriteIPTMessage>().Single();
                    ipt.UserAdd(new[] { "KIM" });
                    Assert.True(PumpUntil(() => Field<SelfBindingUserListBox>(ipt, "lstUser").UserCount == 1), "kim not added");
                    Field<TextBox>(ipt, "txtMessage").Text = "visitor at the desk";
                    Click(Field<Control>(ipt, "btnOK"));
                    Assert.True(PumpUntil(() => ipt.IsDisposed), "not sent");
                });
                // Only the IP-phone text window told of its send; the SMS window keeps its text.
                Assert.Single(asked);
                Assert.False(sms.IsDisposed);
            });
        }

        [Fact]
        public void BusinessCard_IsSentByMmsAsAnImage_AndShowsInTheSmsHistory()
        {
            AsLee((main, kim, notes) =>
            {
                // The business card action of the menus (which offer it with the Sms authority only).
                ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "namecard"), null));
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmNameCard>().Any()), "no business card window");
                frmNameCard card = Application.OpenForms.OfType<frmNameCard>().Single();
                Assert.False(card.IsSmsMode);
                card.FromName = "Lee Jiwon";
                card.MobileNumber = "010-1000-0002";
                card.ToNumber = "010-2222-3333";
                var asked = AnsweringMessageBoxes(DialogResult.No, () =>
                {
                    Click(Field<Button>(card, "btnSend"));
                    // Told it was sent and asked whether to send another, No closes the window.
                    Assert.True(PumpUntil(() => card.IsDisposed), "not sent");
                });
                Assert.Equal(new[] { Localizer.GetString("Sid.Frm_NCard_Success_Msg") }, asked);

                ListView history = SmsHistory();
                Assert.True(PumpUntil(() => history.Items.Count == 1), "not in the SMS history");
                string[] texts = history.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text).ToArray();
                Assert.Equal("010-2222-3333", texts[2]);
                // The card as the shape editor draws it, an image of the card, which lies whole in the editor.
                Assert.StartsWith("<![CDATA[", texts[1]);
                using (Bitmap drawn = new Bitmap(new MemoryStream(Convert.FromBase64String(texts[1].Substring(9, texts[1].Length - 12)))))
                    Assert.DoesNotContain(Enumerable.Range(0, drawn.Width * drawn.Height).Select(i => drawn.GetPixel(i % drawn.Width, i / drawn.Width)), pixel => pixel.A < 255);
            }, data => data.authority["nameCard"] = 3);
        }

        [Fact]
        public void BusinessCard_EditedInTheDataFolder_OpensWithTheEdit()
        {
            string root = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N"));
            string startup = CoreUtils.RootPath;
            try
            {
                AsLee((main, kim, notes) =>
                {
                    CoreUtils.RootPath = root;
                    Func<frmNameCard> open = () =>
                    {
                        ActionManager.ActionProc(main, new ActionEventArgs(main, null, new UxBarItem("control", "", "namecard"), null));
                        Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmNameCard>().Any()), "no business card window");
                        return Application.OpenForms.OfType<frmNameCard>().Single();
                    };
                    Func<frmNameCard, Dorverix.Windows.Forms.VisualShape.ShapeContainer> editor = card => Field<Dorverix.Windows.Forms.VisualShape.ShapeContainer>(Field<NameCardMMSControl>(card, "mmsControl"), "nameCardEditor");
                    frmNameCard first = open();
                    editor(first).Controls.Add(new Dorverix.Windows.Forms.VisualShape.TextShape() { Name = "floor" });
                    first.Close();
                    Assert.True(PumpUntil(() => first.IsDisposed), "not closed");
                    frmNameCard second = open();
                    Assert.Contains("floor", editor(second).Controls.Cast<Dorverix.Windows.Forms.VisualShape.IShape>().Select(c => c.Name));
                    second.Close();
                }, data => data.authority["nameCard"] = 3);
            }
            finally
            {
                CoreUtils.RootPath = startup;
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }

        [Fact]
        public void BlankPicture_OfAUserWithoutOne_IsShippedAndReadable()
        {
            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string path = PictureManager.PhotoNonePath;
            Assert.True(File.Exists(path));
            Assert.Equal(Dorverix.CafeMessenger.Properties.Resources.PhotoNone, File.ReadAllBytes(path));
            Bitmap source;
            using (Bitmap picture = ImagePaint.GetDorverixPicture(path, 40, 40, Color.White, false, out source))
                Assert.NotNull(picture);
        }
    }
}
