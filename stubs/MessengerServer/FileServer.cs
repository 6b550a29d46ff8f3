// Stand-in for the file server (the maker's file transfer server that the messenger server names for
// each file): takes an upload, stores it under its own folder and serves it back on a download.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    /// <summary>
    /// Listens on 127.0.0.1. The messenger server tells it which file each transfer's UniqueId
    /// stands for; the client's connection then sends a FileUpload frame whose body is the file,
    /// or a FileDownload header that the file's bytes answer with no frame around them (part 006's
    /// SendFile and ReceiveFile). Either ends with the FileUpload or FileDownload reply
    /// ({"res","name","len","msg"}) that part 003's FileCommand waits for.
    /// </summary>
    public sealed class FileServer
    {
        public const uint FileUpload = 0x0A000002, FileDownload = 0x0A000004;

        private readonly Dictionary<long, string> _expected = new Dictionary<long, string>();
        private TcpListener _listener;

        public string Folder { get; private set; }

        public int Port { get; private set; }

        public FileServer(string folder)
        {
            Folder = Path.GetFullPath(folder);
        }

        /// <summary>
        /// Port 0 takes a free port; Port tells which.
        /// </summary>
        public void Start(int port)
        {
            Directory.CreateDirectory(Folder);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "FileServer.Accept" }.Start();
        }

        public void Stop()
        {
            if (_listener != null)
                _listener.Stop();
        }

        /// <summary>
        /// An upload is stored as "fId/name" (the client's FileID keeps two files of one name apart),
        /// or "fId_name" with "_" as separator (a user picture, which the client keeps by its name);
        /// that stored name is what the client later asks for.
        /// </summary>
        public string ExpectUpload(long id, string fileId, string name, string separator = "/")
        {
            string stored = fileId + separator + Path.GetFileName(name);
            lock (_expected)
                _expected[id] = stored;
            return stored;
        }

        /// <summary>
        /// False when the folder holds no file of that stored name.
        /// </summary>
        public bool ExpectDownload(long id, string name)
        {
            string file = PathOf(name);
            if (file == null || !File.Exists(file))
                return false;
            lock (_expected)
                _expected[id] = name;
            return true;
        }

        private string PathOf(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            string file = Path.GetFullPath(Path.Combine(Folder, name));
            return file.StartsWith(Folder + Path.DirectorySeparatorChar) ? file : null;
        }

        private string Take(long id)
        {
            lock (_expected)
            {
                string name;
                if (_expected.TryGetValue(id, out name))
                    _expected.Remove(id);
                return name;
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                MessengerServer.Session session = new MessengerServer.Session(client);
                new Thread(() => Serve(session)) { IsBackground = true, Name = "FileServer.Session" }.Start();
            }
        }

        /// <summary>
        /// A transfer the server was not told of, a download of a file it doesn't hold or another
        /// command closes the connection.
        /// </summary>
        private void Serve(MessengerServer.Session session)
        {
            try
            {
                CommandHeaderVer6 header;
                long length;
                while (session.ReadHeader(out header, out length))
                {
                    bool served = header.CommandCode == FileUpload ? Upload(session, header, length)
                        : header.CommandCode == FileDownload && Download(session, header);
                    if (!served)
                        break;
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                session.Close();
            }
        }

        private bool Upload(MessengerServer.Session session, CommandHeaderVer6 header, long length)
        {
            string name = Take(header.UniqueId);
            string file = PathOf(name);
            if (file != null)
                Directory.CreateDirectory(Path.GetDirectoryName(file));
            bool whole;
            using (Stream output = file == null ? Stream.Null : File.Create(file))
                whole = session.CopyTo(output, length);
            if (!whole)
            {
                if (file != null)
                    File.Delete(file);
                return false;
            }

            if (file == null)
                Reply(session, header, "sve1", new JObject(new JProperty("res", 1), new JProperty("msg", "No upload of this file was asked for.")));
            else
                Reply(session, header, "svok", new JObject(new JProperty("res", 0), new JProperty("name", name), new JProperty("len", length)));
            return true;
        }

        private bool Download(MessengerServer.Session session, CommandHeaderVer6 header)
        {
            string name = Take(header.UniqueId);
            string file = PathOf(name);
            if (file == null || !File.Exists(file))
                return false;
            long length;
            using (FileStream input = File.OpenRead(file))
            {
                length = input.Length;
                session.WriteRaw(input);
            }
            Reply(session, header, "svok", new JObject(new JProperty("res", 0), new JProperty("name", name), new JProperty("len", length)));
            return true;
        }

        private static void Reply(MessengerServer.Session session, CommandHeaderVer6 request, string resCode, JObject body)
        {
            MessengerServer.Send(session, request, CommandType.Server | CommandType.Response, resCode, CommandDataType.ByJson, body.ToString(Newtonsoft.Json.Formatting.None));
        }
    }
}
