using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CafeRemote.Client.Controller;
using CafeRemote.Client.Data;
using CafeRemote.Client.Manager;
using CafeRemote.Core;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Commands;
using CafeRemote.Core.Controls;
using CafeRemote.Core.Data;
using CafeRemote.Core.Log;
using CafeRemote.Core.Net;
using CafeRemote.Core.Net.Protocols;
using CafeRemote.RelayServer;
using CafeRemote.RelayServer.Net.Events;
using Dorverix.Net.Json;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;

namespace CafeMessenger.Tests.Remote
{
    public class RemoteTests
    {
        static RemoteTests()
        {
            // Under the test host Application.StartupPath is the runner's folder: the log is taken
            // from the test output folder instead, the relay config from TestRelay's copy.
            LogUtil.StartupPath = AppDomain.CurrentDomain.BaseDirectory;
            _ = TestRelay.Port;
        }

        /// <summary>
        /// The agent end of a remote-control room (the controlled PC, which the tree lacks), built
        /// on CafeRemote.Core's NetClientBase: it opens its room, and once the relay starts it, it
        /// sends its screen through DisplayShareManager.
        /// </summary>
        private class Agent : NetClientBase
        {
            public string SessionId, RoomNo;
            public readonly ManualResetEvent Accessed = new ManualResetEvent(false);
            public readonly DisplayShareManager Share = new DisplayShareManager();
            private Agent _display;

            public Agent()
            {
                var sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                sock.Connect("127.0.0.1", TestRelay.Port);
                SetSocket(sock);
                InitializeSocket();
                DataReceiveStart();
                Share.DisplayBlockChanged += (s, e) => SendData(new HeaderV1(this)
                {
                    TelegrameType = TelegramTypes.S_Agent | TelegramTypes.D_Request, CommandCode = CommandCodes.DisplaySend,
                    DataType = DataTypes.Bytes, Data = e.DisplayInfos.SelectMany(d => d.GetBytes()).ToArray()
                });
            }

            public void Send(CommandCodes code, params JsonObject[] values)
            {
                var json = new JsonObjectCollection();
                foreach (var v in values)
                    json.Add(v);
                var header = new HeaderV1(this) { TelegrameType = TelegramTypes.S_Agent | TelegramTypes.D_Request, CommandCode = code, ResponseCode = 1 };
                header.SetData(json, DataTypes.Json);
                SendData(header);
            }

            protected override void OnResponseReceived(DataReceivedEventArgs e)
            {
                if (e.ReceiveData.CommandCode == CommandCodes.AccessRequest)
                {
                    var json = DataUtils.JsonParser(e.ReceiveData.DataToString(), "Agent");
                    SessionId = json["ssId"].GetStringValue();
                    RoomNo = json["rNo"].GetStringValue();
                    Accessed.Set();
                }
            }

            protected override void OnNotificationReceived(DataReceivedEventArgs e)
            {
                if (e.ReceiveData.CommandCode == CommandCodes.RemoteStartReq)
                {
                    _display = new Agent();
                    _display.Send(CommandCodes.DisplaySessionAccess, new JsonStringValue("ssId", SessionId));
                    Share.StartDiplaySend();
                }
            }

            public override void Close()
            {
                Share.StopDiplaySend();
                if (_display != null)
                    _display.Close();
                base.Close();
            }
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(50);
            return condition();
        }

        [Fact]
        public void ControllerListsTheAgentRoomJoinsItAndShowsTheAgentScreen()
        {
            var relay = new RelayServer();
            relay.Start("127.0.0.1", TestRelay.Port);
            Assert.True(WaitFor(() => relay.IsListening));

            Form owner = null;
            var ui = new Thread(() => { owner = new Form(); Application.Run(owner); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(WaitFor(() => owner != null && owner.IsHandleCreated));

            var agent = new Agent();
            agent.Share.MakeDisplayBipmapHandler = () =>
            {
                var bmp = new Bitmap(300, 200);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Blue);
                    g.FillRectangle(Brushes.Red, 200, 150, 100, 50);
                }
                return bmp;
            };
            var controller = new RemoteController(owner);
            try
            {
                agent.Send(CommandCodes.AccessRequest, new JsonNumericValue("rTy", 0), new JsonNumericValue("cTy", 1),
                           new JsonStringValue("uId", "kim"), new JsonStringValue("pwd", ""));
                Assert.True(agent.Accessed.WaitOne(5000));

                var accessed = new ManualResetEvent(false);
                bool started = false;
                controller.AccessCompleted += (s, e) => accessed.Set();
                controller.RemoteStarted += (s, e) => started = true;
                controller.Start();
                Assert.True(accessed.WaitOne(5000));

                RemoteRoomInfo room = controller.GetRoomList().Single();
                Assert.Equal("kim", room.RoomNo);
                Assert.Equal("kim", room.AgentUserId);
                Assert.Equal(CafeRemote.Core.CommonEnum.RemoteRoomType.RemoteControl, room.RoomType);

                controller.Join(room.RoomNo);
                Bitmap screen = null;
                Assert.True(WaitFor(() =>
                {
                    var frm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FrmController");
                    if (frm == null || !frm.IsHandleCreated)
                        return false;
                    screen = (Bitmap)frm.Invoke((Func<object>)(() =>
                    {
                        var view = Field<ViewControl>(Field<object>(frm, "ctrlControlView"), "viewCtrl");
                        return view.DisplayImage == null ? null : view.DisplayImage.Clone();
                    }));
                    return screen != null && screen.GetPixel(250, 175).ToArgb() == Color.Red.ToArgb();
                }));
                Assert.True(started);
                Assert.Equal(new Size(300, 200), screen.Size);
                Assert.Equal(Color.Blue.ToArgb(), screen.GetPixel(10, 10).ToArgb());
                Assert.Empty(controller.GetRoomList());
            }
            finally
            {
                controller.Close();
                agent.Close();
                relay.Close();
                owner.BeginInvoke((MethodInvoker)owner.Close);
                ui.Join(5000);
            }
        }

        [Fact]
        public void FramesRoundTripBackToBackAndACutFrameEndsTheRead()
        {
            var json = new JsonObjectCollection();
            json.Add(new JsonStringValue("rNo", "kim"));
            var first = new HeaderV1(null) { TelegrameType = TelegramTypes.RequestTelegram, CommandCode = CommandCodes.RemoteStartReq, ResponseCode = 1 };
            first.SetData(json, DataTypes.Json);
            var second = new HeaderV1(null)
            {
                TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Response, CommandCode = CommandCodes.AccessRequest,
                ResponseCode = (short)ResponseCodes.Fail
            };
            second.SetData((JsonObjectCollection)DataUtils.MakeJsonFailMsg("no room"), DataTypes.Json);
            var third = new HeaderV1(null) { TelegrameType = TelegramTypes.RequestTelegram, CommandCode = CommandCodes.ConnectionCheck, DataType = DataTypes.None };

            byte[] bytes = first.ToBytes().Concat(second.ToBytes()).Concat(third.ToBytes()).ToArray();
            Assert.Equal(HeaderV1.HEADER_LENGTH, third.ToBytes().Length);
            Assert.Equal(26, HeaderV1.HEADER_LENGTH);

            using (var reader = new BinaryReader(new MemoryStream(bytes)))
            {
                var read = new List<Header>();
                for (int i = 0; i < 3; i++)
                {
                    var header = new HeaderV1(null);
                    header.ReadData(reader, 4);
                    read.Add(header);
                }
                Assert.Equal(TelegramTypes.D_Request, read[0].TelegMode);
                Assert.Equal(TelegramTypes.S_Client, read[0].TransSystem);
                Assert.Equal(CommandCodes.RemoteStartReq, read[0].CommandCode);
                Assert.Equal("kim", DataUtils.JsonParser(read[0].DataToString(), "test")["rNo"].GetStringValue());
                Assert.Equal(first.UniqueCode, read[0].UniqueCode);

                var failed = new CommandEventArgs(read[1]);
                Assert.False(failed.Success);
                Assert.Equal("no room", failed.Message);

                Assert.Equal(CommandCodes.ConnectionCheck, read[2].CommandCode);
                Assert.False(read[2].HasData);
            }

            using (var reader = new BinaryReader(new MemoryStream(bytes, 0, first.ToBytes().Length - 1)))
                Assert.Throws<EndOfStreamException>(() => new HeaderV1(null).ReadData(reader, 1024));
        }

        [Fact]
        public void DisplayBlocksKeepTheirLayoutAndComposeTheScreen()
        {
            var blocks = new[] { Color.Red, Color.Lime }.Select((color, i) =>
            {
                using (var bmp = new Bitmap(50, 40))
                {
                    using (var g = Graphics.FromImage(bmp))
                        g.Clear(color);
                    return new DisplayInfo { ScreenWidth = 100, ScreenHeight = 40, PositionX = i * 50, PositionY = 0, BlockWidth = 50, BlockHeight = 40, Data = DataUtils.BitmapToByteArray(bmp) };
                }
            }).ToArray();
            var header = new HeaderV1(null)
            {
                TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Notify, CommandCode = CommandCodes.DisplaySend,
                DataType = DataTypes.Bytes, Data = blocks.SelectMany(b => b.GetBytes()).ToArray()
            };

            var received = new DisplayDataEventArgs(header).DisplayInfoList;
            Assert.Equal(2, received.Count);
            Assert.Equal(blocks[1].Data, received[1].Data);
            Assert.Equal(new[] { 100, 40, 50, 0, 50, 40 },
                         new[] { received[1].ScreenWidth, received[1].ScreenHeight, received[1].PositionX, received[1].PositionY, received[1].BlockWidth, received[1].BlockHeight });

            var view = new ViewControl();
            view.SetDisplayBlock(received.ToArray());
            Assert.Equal(new Size(100, 40), view.DisplayImage.Size);
            Assert.Equal(Color.Red.ToArgb(), view.DisplayImage.GetPixel(25, 20).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), view.DisplayImage.GetPixel(75, 20).ToArgb());
        }

        // The viewer window is resized while the network thread replaces the display image for
        // a new screen size: the resize reads no disposed image.
        [Fact]
        public void ViewResizesWhileTheSharedScreenChangesSize()
        {
            Func<int, DisplayInfo[]> screen = width =>
            {
                using (var bmp = new Bitmap(8, 8))
                    return new[] { new DisplayInfo { ScreenWidth = width, ScreenHeight = 30, PositionX = 0, PositionY = 0, BlockWidth = 8, BlockHeight = 8, Data = DataUtils.BitmapToByteArray(bmp) } };
            };
            DisplayInfo[] small = screen(40), large = screen(80);
            using (var view = new ViewControl())
            {
                var network = new Thread(() => { for (int i = 0; i < 2000; i++) view.SetDisplayBlock(i % 2 == 0 ? small : large); });
                network.Start();
                for (int i = 0; network.IsAlive; i++)
                    view.Size = new Size(300 + i % 2, 200);
            }
        }

        [Fact]
        public void ShareManagerSendsTheWholeScreenThenOnlyChangedBlocks()
        {
            var frames = new Queue<Color>(new[] { Color.White, Color.White, Color.Black });
            var sent = new List<DisplayInfo[]>();
            var manager = new DisplayShareManager { CaptureInterval = 20 };
            manager.MakeDisplayBipmapHandler = () =>
            {
                var bmp = new Bitmap(200, 150);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    lock (frames)
                        g.FillRectangle(new SolidBrush(frames.Count > 0 ? frames.Dequeue() : Color.Black), 150, 140, 10, 10);
                }
                return bmp;
            };
            manager.DisplayBlockChanged += (s, e) => { lock (sent) sent.Add(e.DisplayInfos); };
            manager.StartDiplaySend();
            Assert.True(WaitFor(() => { lock (frames) return frames.Count == 0; }));
            Thread.Sleep(200);
            manager.StopDiplaySend();

            lock (sent)
            {
                Assert.Equal(2, sent.Count);
                Assert.Equal(4, sent[0].Length);
                Assert.Equal(200 * 150, sent[0].Sum(b => b.BlockWidth * b.BlockHeight));
                var changed = Assert.Single(sent[1]);
                Assert.Equal(new[] { 128, 128, 72, 22 }, new[] { changed.PositionX, changed.PositionY, changed.BlockWidth, changed.BlockHeight });
            }
        }
    }
}
