using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Xunit;
using CoreError = Dorverix.CafeMessenger.Core.ErrorEventArgs;

namespace CafeMessenger.Tests.Core
{
    /// <summary>
    /// A NetworkClient under a CommandBase, as CafeCommand uses it, against a listener on
    /// 127.0.0.1 that reads and writes frames with the V6 header code of part 006.
    /// </summary>
    public class NetworkClientTests : IDisposable
    {
        private const uint LoginCode = 0x01000001;
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly NetworkClient _client;
        private readonly TestCommand _command = new TestCommand();

        private class TestCommand : CommandBase
        {
            public readonly BlockingCollection<Tuple<ICommandHeader, string, object>> Received = new BlockingCollection<Tuple<ICommandHeader, string, object>>();
            public bool Handle = true;

            protected override void CommandReceived(InternalCommandEventArgs e)
            {
                e.Handled = Handle;
                Received.Add(Tuple.Create(e.Header, e.Data, e.Tag));
            }

            public Command Send(object owner, string json)
            {
                ICommandHeader header = new CommandHeaderVer6
                {
                    CommandType = CommandType.Request,
                    CommandCode = LoginCode,
                    CommandDataType = CommandDataType.ByJson,
                    UniqueId = CommandHeaderVer6.GetUniqueID(),
                    ResponseCode = "0000",
                    Locale = "ko_kr",
                };
                Command command = new Command(owner, header, json);
                SendCommand(command);
                return command;
            }

            private class Parser : Base
            {
                public Parser(CommandBase manager) : base(manager) { }

                protected override void ReceiveCommand(InternalCommandEventArgs e) { }
            }

            public void Parse(string xml, System.Data.DataTable table)
            {
                new Parser(this).XmlToDataTableWithObject(XmlReader.Create(new StringReader(xml)), table, "list", "row", new Dictionary<string, Delegate>(), null);
            }
        }

        public NetworkClientTests()
        {
            _listener.Start();
            _client = new NetworkClient("Cafe:", new IpInfo("127.0.0.1", ((IPEndPoint)_listener.LocalEndpoint).Port));
            _command.SetClient(_client);
        }

        public void Dispose()
        {
            _client.Dispose();
            _listener.Stop();
        }

        private static byte[] ReadExact(Stream stream, int size)
        {
            byte[] buffer = new byte[size];
            for (int read = 0; read < size; )
            {
                int n = stream.Read(buffer, read, size - read);
                if (n == 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        private static CommandHeaderVer6 ReadFrame(Stream stream, out string body)
        {
            byte[] prefix = ReadExact(stream, 9);
            long length = BitConverter.ToInt64(prefix, 0);
            var header = new CommandHeaderVer6();
            header.SetData(ReadExact(stream, prefix[8]));
            body = Encoding.UTF8.GetString(ReadExact(stream, (int)(length - prefix[8])));
            return header;
        }

        private static void WriteReply(Stream stream, CommandHeaderVer6 request, string resCode, string body)
        {
            var reply = new CommandHeaderVer6
            {
                UniqueId = request.UniqueId,
                CommandType = CommandType.Server | CommandType.Response,
                CommandCode = request.CommandCode,
                ResponseCode = resCode,
                CommandDataType = CommandDataType.ByJson,
            };
            byte[] data = Encoding.UTF8.GetBytes(body);
            byte[] head = reply.GetBytes(data.Length);
            stream.Write(head, 0, head.Length);
            stream.Write(data, 0, data.Length);
        }

        private TcpClient StartAndAccept()
        {
            var accept = _listener.AcceptTcpClientAsync();
            _client.Start();
            Assert.True(_client.IsConnected);
            Assert.True(accept.Wait(Wait));
            return accept.Result;
        }

        private Tuple<ICommandHeader, string, object> NextReceived()
        {
            Tuple<ICommandHeader, string, object> item;
            Assert.True(_command.Received.TryTake(out item, Wait));
            return item;
        }

        [Fact]
        public void ReplyWithTheSameIdIsMatchedToItsRequestAndRaisedWithItsBody()
        {
            var infos = new BlockingCollection<CommandInfoEventArgs>();
            _command.CommandReceivedInfo += (s, e) => infos.Add(e);
            object owner = new object();

            using (TcpClient server = StartAndAccept())
            {
                Stream stream = server.GetStream();
                Command sent = _command.Send(owner, "{\"loginId\":\"user01\",\"pwd\":\"secret\"}");

                string body;
                CommandHeaderVer6 request = ReadFrame(stream, out body);
                Assert.Equal("{\"loginId\":\"user01\",\"pwd\":\"secret\"}", body);
                Assert.Equal(sent.UniqueID, request.UniqueId);
                Assert.Equal(LoginCode, request.CommandCode);
                Assert.Equal(CommandType.Request, request.CommandType);
                Assert.Equal(CommandDataType.ByJson, request.CommandDataType);
                Assert.Equal("ko_kr", request.Locale);

                WriteReply(stream, request, "svok", "{\"userId\":\"user01\"}");

                var received = NextReceived();
                Assert.Equal(sent.UniqueID, received.Item1.UniqueId);
                Assert.True(received.Item1.ResponseSuccess);
                Assert.Equal("{\"userId\":\"user01\"}", received.Item2);
                Assert.Same(owner, received.Item3);

                CommandInfoEventArgs info;
                Assert.True(infos.TryTake(out info, Wait));
                Assert.Same(sent.Header, info.SendHeader);
            }
        }

        [Fact]
        public void ReplyEndingInAnErrorCodeIsRaisedAsFailed()
        {
            using (TcpClient server = StartAndAccept())
            {
                Stream stream = server.GetStream();
                object owner = new object();
                _command.Send(owner, "{\"loginId\":\"user01\",\"pwd\":\"wrong\"}");

                string body;
                WriteReply(stream, ReadFrame(stream, out body), "sver", "{\"msg\":\"invalid password\"}");

                var received = NextReceived();
                Assert.False(received.Item1.ResponseSuccess);
                Assert.Equal("{\"msg\":\"invalid password\"}", received.Item2);
                Assert.Same(owner, received.Item3);
            }
        }

        [Fact]
        public void ReplyArrivingInPiecesIsRaisedWhole()
        {
            using (TcpClient server = StartAndAccept())
            {
                Stream stream = server.GetStream();
                object owner = new object();
                _command.Send(owner, "{}");
                string body;
                CommandHeaderVer6 request = ReadFrame(stream, out body);

                var reply = new MemoryStream();
                WriteReply(reply, request, "svok", "{\"userId\":\"user01\"}");
                byte[] bytes = reply.ToArray();
                stream.Write(bytes, 0, 4);
                Thread.Sleep(300);
                stream.Write(bytes, 4, bytes.Length - 4);

                var received = NextReceived();
                Assert.Same(owner, received.Item3);
                Assert.Equal("{\"userId\":\"user01\"}", received.Item2);
            }
        }

        [Fact]
        public void PendingRequestIsDroppedOnlyOnceAReplyIsHandled()
        {
            using (TcpClient server = StartAndAccept())
            {
                Stream stream = server.GetStream();
                object owner = new object();
                _command.Send(owner, "{}");
                string body;
                CommandHeaderVer6 request = ReadFrame(stream, out body);

                _command.Handle = false;
                WriteReply(stream, request, "svok", "{}");
                Assert.Same(owner, NextReceived().Item3);

                _command.Handle = true;
                WriteReply(stream, request, "svok", "{}");
                Assert.Same(owner, NextReceived().Item3);

                WriteReply(stream, request, "svok", "{}");
                Assert.Null(NextReceived().Item3);
            }
        }

        [Fact]
        public void XmlToDataTableWithObject_StepsOverAFieldWithANestedElement()
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("a");
            table.Columns.Add("b");

            Task parse = Task.Run(() => _command.Parse("<list><row><a><x>1</x></a><b>2</b></row><row><a>3</a><b>4</b></row></list>", table));

            Assert.True(parse.Wait(Wait), "the parse never ends");
            Assert.Equal(new object[] { "2", "4" }, new object[] { table.Rows[0]["b"], table.Rows[1]["b"] });
        }

        [Fact]
        public void DroppedConnectionIsReportedAsDisconnected()
        {
            var disconnected = new ManualResetEventSlim();
            _client.Disconnected += (s, e) => disconnected.Set();

            TcpClient server = StartAndAccept();
            server.Close();

            Assert.True(disconnected.Wait(Wait));
            Assert.False(_client.IsConnected);
        }

        [Fact]
        public void RefusedConnectIsReportedAsConnectFailure()
        {
            _listener.Stop();
            var failures = new BlockingCollection<CoreError>();
            ((ICommandClient)_client).ConnectFailure += (s, e) => failures.Add(e);

            _client.Start();

            CoreError error;
            Assert.True(failures.TryTake(out error, Wait));
            Assert.True(error.HasError);
            Assert.Equal("The server refused the connection.", error.Message);
            Assert.False(_client.IsConnected);
        }
    }
}
