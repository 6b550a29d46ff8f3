using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Biz;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Chat;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Net;
using Xunit;
using Messenger = CafeMessenger.Tests.Settings.Messenger;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Chat
{
    /// <summary>
    /// A file sent into a chat room by lee (uploaded for the chat, then sent as a file chat, as
    /// ChattingControl.UploadFile does) reaches kim's messenger through ChatManager, shows in the
    /// chat history page's room and messages, and is saved from there (as ChatHistoryBoxControl
    /// does) through the program's file manager; kim's messenger sends it back into the room the
    /// same way. (The chat window's WPF view, which calls these, can't open under Mono.)
    /// </summary>
    public class ChatFileTests
    {
        [Fact]
        public void AFileSentIntoARoom_ReachesTheOtherMemberSavesWithTheSameBytesAndGoesBack()
        {
            FieldInfo chatManager = typeof(ChattingActionHandler).GetField("_chatManager", BindingFlags.NonPublic | BindingFlags.Static);
            chatManager.SetValue(null, null);
            using (Messenger messenger = new Messenger())
            {
                byte[] bytes = Enumerable.Range(0, 200000).Select(i => (byte)(i * 13)).ToArray();
                string file = Path.Combine(messenger.Root, "plan.bin");
                File.WriteAllBytes(file, bytes);
                messenger.LogIn("kim");

                CafeCommand lee = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
                NetworkClient client = new NetworkClient("UCA", new IpInfo("127.0.0.1", messenger.Server.Port));
                lee.SetClient(client);
                client.Start();
                FileCommand files = new FileCommand() { Name = "File Manager" };
                files.SetClient(client);
                NetworkManager network = new NetworkManager(new TinyServerInfo(), null);
                try
                {
                    bool loggedIn = false;
                    string roomId = null, stored = null;
                    lee.LoginSuccess += (s, e) => loggedIn = true;
                    lee.CreateChatRoomCompleted += (s, e) => roomId = e.RoomInfo.roomId;
                    lee.Login(lee, "lee", "lee1234", SystemLoader.Version.ToString(), LoginType.Default);
                    Until(() => loggedIn);
                    lee.CreateChatRoom(lee, new[] { "KIM" }, null);
                    Until(() => roomId != null);

                    UploadFileInfo upload = new UploadFileInfo(FileDestType.Chat);
                    upload.SetFileInfo(file);
                    files.UploadRequestCompleted += (s, e) =>
                    {
                        FileServerInfo server = e.Files.Single();
                        network.AddFileClient(server.UniqueID.ToString(), server, false);
                        NetworkClient fileClient = (NetworkClient)network.GetClient(NetServerType.File, server.UniqueID.ToString());
                        FileCommand command = new FileCommand() { Name = "File " + server.UniqueID };
                        command.SetClient(fileClient);
                        command.UploadCompleted += (c, ev) => stored = ev.ManagedFileName;
                        fileClient.Connected += (c, ev) => command.Upload(lee, upload);
                        fileClient.ConnectAsync();
                    };
                    files.UploadRequest(lee, upload, null);
                    Until(() => stored != null);
                    lee.SendChat(lee, new ChatData()
                    {
                        chatId = Guid.NewGuid().ToString(), chatterId = "LEE", roomId = roomId, chatType = 3, chatSequence = long.MaxValue - 1,
                        chatContent = new ChatFileData() { fileId = upload.FileID, fileName = upload.FileName, fileFullName = upload.FullName, fileSize = upload.Length, uniqueFileName = stored },
                    });

                    SQLiteChatDbService store = new SQLiteChatDbService("KIM", CoreUtils.RootPath);
                    // A read while kim's ChatManager writes the store finds it locked and gives null.
                    Until(() => store.SelectChatRoom(roomId)?.lastChatSequence == 1);

                    // The chat history page: the room in the list, its messages in the detail view.
                    ChatRoomHistoryListEventArgs history = null;
                    ChattingActionHandler.CallChatRoomHistoryList("ChatHistoryBoxControl", e => history = e, 0, 10, ChatHistoryTypes.Unknown, ChatHistorySortOrder.Newest,
                        DateTime.Now.AddMonths(-1), DateTime.Now.AddDays(1), 0, "");
                    Until(() => history != null);
                    HistoryChatRoomInfo room = Assert.Single(history.HistoryRoomList);
                    var pages = new System.Collections.Concurrent.ConcurrentQueue<ChatListEventArgs>();
                    ChattingActionHandler.CallChatList("ChatHistoryBoxControl", pages.Enqueue, room.RoomId, room.HistoryId, room.LastChatSequence, 10, ChatListDirection.Desc);
                    Until(() => pages.Count == 2);
                    Assert.All(pages, page => Assert.IsType<ChatFileData>(Assert.Single(page.ChatList).chatContent));
                    ChatFileData chatFile = (ChatFileData)pages.Last().ChatList[0].chatContent;

                    // Its file saved as chatDetailView_FileSaveClicked does.
                    string folder = Path.Combine(messenger.Root, "Download");
                    DownloadFileInfo dnFile = new DownloadFileInfo(FileDestType.FromChat)
                    {
                        FileID = chatFile.fileId, Length = chatFile.fileSize, ExpectedLength = chatFile.fileSize, FileName = chatFile.uniqueFileName,
                        LocalFileName = chatFile.fileName, LocalPath = folder, TransType = FileTransType.Binary, Index = 0, IsOverWrite = true,
                    };
                    bool saved = false;
                    dnFile.TransmitCompleted += (s, e) =>
                    {
                        chatFile.fileFullName = dnFile.FullName;
                        ChattingActionHandler.CallChatDataUpdate(pages.Last().ChatList[0]);
                        saved = true;
                    };
                    SystemLoader.FileManager.DownloadFromChat(dnFile, e => Assert.True(e.Success));
                    Until(() => saved);

                    // The chat's file is opened from the path the save keeps in the store.
                    string kept = (string)store.SelectChatListDesc(roomId, 1, 1, ChatListDirection.Before).Single().chatContent;
                    Assert.Equal(bytes, File.ReadAllBytes(Newtonsoft.Json.JsonConvert.DeserializeObject<ChatFileData>(kept).fileFullName));

                    // kim sends it back as ChattingControl.UploadFile does: uploaded for the chat,
                    // then sent under the name the file server stored it as.
                    var leesChats = new System.Collections.Concurrent.BlockingCollection<ChatData>();
                    lee.ChatNotify += (s, e) => leesChats.Add(e.Chat);
                    UploadFileInfo upFile = new UploadFileInfo(FileDestType.Chat);
                    upFile.SetFileInfo(Path.Combine(folder, "plan.bin"));
                    ChatData reply = new ChatData()
                    {
                        chatId = Guid.NewGuid().ToString(), chatterId = MyInfo.Instance.ID, roomId = roomId, chatType = 3, chatSequence = long.MaxValue - 1,
                        chatContent = new ChatFileData() { fileId = upFile.FileID, fileName = upFile.FileName, fileFullName = upFile.FullName, fileSize = upFile.Length, uniqueFileName = string.Empty },
                    };
                    upFile.TransmitCompleted += (s, e) =>
                    {
                        ((ChatFileData)reply.chatContent).uniqueFileName = e.ManagedFileName;
                        ChattingActionHandler.CallSendChat("ChattingControl.SendChatMessageText", reply);
                    };
                    SystemLoader.FileManager.UploadFromChat(upFile, e => Assert.True(e.Success));
                    ChatData received = null;
                    Until(() => leesChats.TryTake(out received));
                    ChatFileData sent = Newtonsoft.Json.JsonConvert.DeserializeObject<ChatFileData>(received.chatContent.ToString());
                    Assert.Equal(new object[] { "KIM", 3, "plan.bin" }, new object[] { received.chatterId, (int)received.chatType, sent.fileName });
                    Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(messenger.Server.Files.Folder, sent.uniqueFileName)));
                }
                finally
                {
                    network.Dispose();
                    lee.Close();
                    chatManager.SetValue(null, null);
                }
            }
        }
    }
}
