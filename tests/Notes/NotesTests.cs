using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Net;
using Xunit;

namespace CafeMessenger.Tests.Notes
{
    /// <summary>
    /// The note, notice and SMS jobs through CafeCommand as frmWriteMessage,
    /// frmReadMessage, the unified box pages and the SMS forms call it, one client per user, with
    /// attachments through FileCommand as frmFileManager sends them, against the messenger and file
    /// server stand-ins on free 127.0.0.1 ports.
    /// </summary>
    public class NotesTests : ServerRun
    {
        private readonly NetworkManager _networkManager = new NetworkManager(new TinyServerInfo(), null);
        private readonly FileCommand _fileManagerCommand = new FileCommand() { Name = "File Manager" };
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "NotesTests-" + Guid.NewGuid().ToString("N"));

        public NotesTests()
        {
            Server.Files.Start(0);
            NetworkClient client = new NetworkClient("UCA", new IpInfo("127.0.0.1", Server.Port));
            _fileManagerCommand.SetClient(client);
            client.Start();
            Directory.CreateDirectory(_folder);
        }

        public override void Dispose()
        {
            _fileManagerCommand.Close();
            _networkManager.Dispose();
            base.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The notes a client is told of as a receiver (the views NotifyActionHandler alerts of).
        /// </summary>
        private static BlockingCollection<MessageListData> Received(CafeCommand client)
        {
            var notes = new BlockingCollection<MessageListData>();
            client.NotifyMessage += (s, e) =>
            {
                if (e.Data.messageType == MessageType.NomalMessage)
                    notes.Add(e.Data);
            };
            return notes;
        }

        /// <summary>
        /// frmWriteMessage's send: the first send gets the note's id; with files, the uploads name
        /// that id and a second send of it delivers the note.
        /// </summary>
        private long Send(CafeCommand sender, string receivers, string html, MessageClass msgClass, bool receipt, long refId = 0, params string[] files)
        {
            object form = new object();
            var sent = new BlockingCollection<MessageEventArgs>();
            sender.SendMessageCompleted += (s, e) =>
            {
                if (e.Owner == form)
                    sent.Add(e);
            };
            string fileNames = string.Join(",", files.Select(f => File.Exists(f) ? Path.GetFileName(f) + "|0" : f + "|1"));
            sender.SendMessage(form, receivers, refId, 0L, (byte)(refId == 0 ? MessageFileType.Send : MessageFileType.Forward), html, msgClass, receipt, fileNames);
            MessageEventArgs first = Next(sent);
            Assert.True(first.Success, first.ErrorMessage);
            if (files.Length == 0)
                return first.MessageID;

            foreach (string file in files.Where(File.Exists))
            {
                UploadFileInfo info = new UploadFileInfo(FileDestType.Message);
                info.SetFileInfo(file);
                FileEventArgs uploaded = Upload(new FileDestInfo(FileDestType.Message) { MessageID = first.MessageID }, info);
                Assert.True(uploaded.Success, uploaded.ErrorMessage);
            }
            sender.SendMessage(form, receivers, first.MessageID, html, msgClass, receipt, fileNames);
            Assert.Equal(first.MessageID, Next(sent).MessageID);
            return first.MessageID;
        }

        /// <summary>
        /// What frmFileManager does with the reply naming the file server: a client per file, the
        /// transfer started once it connects.
        /// </summary>
        private FileEventArgs Transfer(FileTransmitBase info, Action request, Action<FileCommand, Action<FileEventArgs>> start)
        {
            var done = new BlockingCollection<FileEventArgs>();
            EventHandler<FileResponseEventArgs> onServers = (s, e) =>
            {
                foreach (FileServerInfo svrInfo in e.Files.Where(f => f.UniqueID == info.UniqueId))
                {
                    _networkManager.AddFileClient(svrInfo.UniqueID.ToString(), svrInfo, false);
                    NetworkClient nc = (NetworkClient)_networkManager.GetClient(NetServerType.File, svrInfo.UniqueID.ToString());
                    FileCommand command = new FileCommand { Name = "File " + svrInfo.UniqueID };
                    command.SetClient(nc);
                    nc.Connected += (c, ev) => start(command, done.Add);
                    nc.ConnectAsync();
                }
            };
            _fileManagerCommand.UploadRequestCompleted += onServers;
            _fileManagerCommand.DownloadRequestCompleted += onServers;
            request();
            FileEventArgs result = Next(done);
            _fileManagerCommand.UploadRequestCompleted -= onServers;
            _fileManagerCommand.DownloadRequestCompleted -= onServers;
            return result;
        }

        private FileEventArgs Upload(FileDestInfo dest, UploadFileInfo info)
        {
            return Transfer(info, () => _fileManagerCommand.UploadRequest(this, dest, new[] { info }), (command, done) =>
            {
                command.UploadCompleted += (c, ev) => done(ev);
                command.UploadFailure += (c, ev) => done(ev);
                command.Upload(this, info);
            });
        }

        private byte[] Download(long msgId, TinyFileInfo file)
        {
            DownloadFileInfo info = new DownloadFileInfo(FileDestType.MessageFile)
            {
                FileName = file.Name, LocalPath = Path.Combine(_folder, "down"), LocalFileName = CoreUtils.GetAttachFileName(file.Name),
                Length = file.Length, ExpectedLength = file.Length, TransType = FileTransType.DownloadFromFileServer, IsOverWrite = true,
            };
            FileEventArgs downloaded = Transfer(info, () => _fileManagerCommand.DownloadRequest(this, new FileDestInfo(FileDestType.MessageFile) { MessageID = msgId }, new[] { info }),
                (command, done) =>
                {
                    command.DownloadCompleted += (c, ev) => done(ev);
                    command.DownloadFailure += (c, ev) => done(ev);
                    command.Download(this, info);
                });
            Assert.True(downloaded.Success, downloaded.ErrorMessage);
            return File.ReadAllBytes(Path.Combine(_folder, "down", info.LocalSavedName));
        }

        private static MessageInfoBase Detail(CafeCommand client, long msgId)
        {
            GetDetailMessageEventArgs detail = Call<GetDetailMessageEventArgs>(reply => client.GetDetailMessage(client, msgId, true, reply));
            Assert.True(detail.Success, detail.ErrorMessage);
            return detail.Info;
        }

        private static List<MessageListData> List(CafeCommand client, MessageType type, ReadMode readMode = ReadMode.All, int searchType = 0, string filter = "")
        {
            GetMessageListCompletedEventArgs list = Call<GetMessageListCompletedEventArgs>(reply => client.GetMessageList(client, reply,
                MessageClass.normal, type, readMode, DateTime.Now.AddDays(-7), DateTime.Now, 0, 20, searchType, filter));
            Assert.True(list.Success, list.ErrorMessage);
            return list.MessageDataList;
        }

        private static List<SMSListData> SmsList(CafeCommand client, int searchType = 0, string filter = "")
        {
            SMSListEventArgs list = Call<SMSListEventArgs>(reply => client.GetSMSList(client, reply, DateTime.Now.AddDays(-7), DateTime.Now, 0, 20, searchType, filter));
            Assert.True(list.Success, list.ErrorMessage);
            return list.SMSList;
        }

        private static void SendService(CafeCommand sender, SmsSendType type, string text, string time, params string[] numbers)
        {
            var done = On<MessageServiceEventArgs>(h => sender.SendMessageServiceCompleted += h);
            ShortMessageData data = new ShortMessageData() { fromNM = "Kim Minsu", fromNo = "1000", type = type, msg = text, time = time };
            data.to.AddRange(numbers.Select(n => new ShortMessageData.ReceiverData() { nm = "", no = n }));
            sender.SendMessageService(sender, data);
            Assert.True(Next(done).Success);
        }

        [Fact]
        public void ForwardedNote_KeepsTheAttachmentOfTheOriginal()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            var parkNotes = Received(park);
            string file = Path.Combine(_folder, "plan.txt");
            File.WriteAllText(file, "the plan");
            long original = Send(kim, "LEE", "<p>plan</p>", MessageClass.Message, false, 0, file);
            MessageInfoBase received = Detail(lee, original);

            Send(lee, "PARK", "<p>fyi</p>", MessageClass.Message, false, original, received.Files[0].Name);

            MessageListData forwarded = Next(parkNotes);
            Assert.Equal(received.Files[0].Name, forwarded.files.Single().name);
            Assert.Equal(8, forwarded.files.Single().size);
            Assert.Equal(Encoding.UTF8.GetBytes("the plan"), Download(forwarded.messageId, Detail(park, forwarded.messageId).Files[0]));
        }

        [Fact]
        public void Notice_ReachesEachReceiverAsANotice_AndWaitsForThoseLoggedOut()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            var leeNotes = Received(lee);
            var parkNotes = Received(park);

            long msgId = Send(kim, "LEE,PARK,CHOI,JUNG", "<p>office closed friday</p>", MessageClass.Ntc, false);

            foreach (MessageListData notice in new[] { Next(leeNotes), Next(parkNotes) })
                Assert.Equal(new object[] { msgId, MessageClass.Notify }, new object[] { notice.messageId, notice.messageClass });
            CafeCommand jung = LogIn("jung");
            MessageListData waiting = List(jung, MessageType.Receive).Single();
            Assert.Equal(new object[] { msgId, MessageClass.Notice, 0 }, new object[] { waiting.messageId, waiting.messageClass, waiting.isRead });
        }

        [Fact]
        public void NoteBoxes_ListSearchAndDeleteForEachSideOnItsOwn()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            long lunch = Send(kim, "LEE", "<p>lunch at noon</p>", MessageClass.Message, false);
            long report = Send(kim, "LEE,PARK", "<p>report due</p>", MessageClass.Message, false);
            Send(park, "LEE", "<p>hello</p>", MessageClass.Message, false);
            lee.SetReadMesage(lee, report);

            Assert.Equal(3, List(lee, MessageType.Receive).Count);
            Assert.Equal(new[] { report }, List(lee, MessageType.Receive, searchType: 3, filter: "report").Select(m => m.messageId));
            Assert.Equal(new[] { report, lunch }, List(lee, MessageType.Receive, searchType: 1, filter: "Kim").Select(m => m.messageId));
            Assert.Equal(2, List(lee, MessageType.Receive, ReadMode.NoneRead).Count);
            List<MessageListData> sent = List(kim, MessageType.Send);
            Assert.Equal(new[] { report, lunch }, sent.Select(m => m.messageId));
            Assert.Equal(new object[] { "Lee Jiwon, Park Seoyeon", 2 }, new object[] { sent[0].displayName, sent[0].isRead });
            Assert.Equal(new[] { report }, List(kim, MessageType.Send, searchType: 2, filter: "Park").Select(m => m.messageId));

            MessageDeleteEventArgs deleted = Call<MessageDeleteEventArgs>(reply => lee.DeleteMessage(lee, reply, MessageClass.normal, MessageType.recieve, DeleteType.specific,
                DateTime.Now.AddDays(-7), DateTime.Now, report + ","));
            Assert.Equal(new[] { report }, deleted.Items);
            Assert.DoesNotContain(report, List(lee, MessageType.Receive).Select(m => m.messageId));
            Assert.Equal(2, List(kim, MessageType.Send).Count);
            Assert.Single(List(park, MessageType.Receive));

            Call<MessageDeleteEventArgs>(reply => kim.DeleteMessage(kim, reply, MessageClass.BasicInfo, MessageType.Send, DeleteType.Send_All, DateTime.Now.AddDays(-7), DateTime.Now, ""));
            Assert.Empty(List(kim, MessageType.Send));
            Assert.Equal(2, List(lee, MessageType.Receive).Count);
        }

        [Fact]
        public void SmsAndMmsToTypedNumbers_ShowInTheSmsHistory_AndAreSearchedAndDeleted()
        {
            CafeCommand kim = LogIn("kim");
            SendService(kim, SmsSendType.SMS, "running late", null, "01012345678");
            SendService(kim, SmsSendType.MMS, "<![CDATA[card]]>", null, "0109876-5432", "01055556666");

            List<SMSListData> history = SmsList(kim);
            Assert.Equal(new[] { "01055556666", "0109876-5432", "01012345678" }, history.Select(s => s.number));
            SMSListData sms = history.Last();
            Assert.Equal(new object[] { "01012345678", "running late" }, new object[] { sms.name, sms.msg });
            Assert.Equal(new[] { "0109876-5432" }, SmsList(kim, 5, "98765").Select(s => s.number));
            Assert.Empty(SmsList(LogIn("lee")));

            SMSDeleteEventArgs deleted = Call<SMSDeleteEventArgs>(reply => kim.DeleteSMS(kim, reply, DeleteType.Selected, DateTime.Now.AddDays(-7), DateTime.Now, sms.msgID.ToString()));
            Assert.Equal(new[] { sms.msgID }, deleted.Items);
            Assert.Equal(2, SmsList(kim).Count);
            Call<SMSDeleteEventArgs>(reply => kim.DeleteSMS(kim, reply, DeleteType.All, DateTime.Now.AddDays(-7), DateTime.Now, ""));
            Assert.Empty(SmsList(kim));
        }

        [Fact]
        public void NoteToAMistypedId_FailsWithTheServersReason()
        {
            CafeCommand kim = LogIn("kim");
            var sent = On<MessageEventArgs>(h => kim.SendMessageCompleted += h);

            kim.SendMessage(kim, "LEE,LEEE", 0, 0L, 0, "<p>hi</p>", MessageClass.Message, false, "");

            MessageEventArgs failed = Next(sent);
            Assert.False(failed.Success);
            Assert.Contains("LEEE", failed.ErrorMessage);
            Assert.Same(kim, failed.Owner);
        }
    }
}
