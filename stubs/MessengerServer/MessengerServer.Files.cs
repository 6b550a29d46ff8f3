// Stand-in for the messenger server's file requests: which file server takes or serves each file
// (the file server stand-in of FileServer.cs, at the data file's "fileServer" address).
using System;
using System.IO;

using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    public sealed partial class MessengerServer
    {
        // File command codes (003 CommandCode, group 0x0A).
        public const uint FileUploadRequest = 0x0A000001, FileDownloadRequest = 0x0A000003;
        // The destination (006 FileDestType) of the user's own picture.
        private const int DestPicture = 6;

        /// <summary>
        /// The file server that the replies to FileUploadRequest and FileDownloadRequest name
        /// (its folder and address are the data file's "fileServer"); its owner starts it.
        /// </summary>
        public FileServer Files { get; private set; }

        private void RegisterFiles()
        {
            Files = new FileServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)_data.fileServer["folder"]));
            Handlers[FileUploadRequest] = OnFileUploadRequest;
            Handlers[FileDownloadRequest] = OnFileDownloadRequest;
        }

        /// <summary>
        /// The file server takes each file of the request under its UniqueId; the reply names it
        /// per file ({"files":[{"id","ip","port","res","msg"}]}).
        /// </summary>
        private void OnFileUploadRequest(Session session, CommandHeaderVer6 request, string body)
        {
            JArray files = new JArray();
            JObject json = JObject.Parse(body);
            foreach (JObject file in json["files"])
            {
                if ((int?)json["dest"] == DestPicture && session.UserId != null)
                    SetPicture(session.UserId, Files.ExpectUpload((long)file["id"], (string)file["fId"], (string)file["name"], "_"), (long)file["tSize"]);
                else
                    NoteFileUploaded(json["destInfo"], file, Files.ExpectUpload((long)file["id"], (string)file["fId"], (string)file["name"]));
                files.Add(FileServerOf(file, null));
            }
            Reply(session, request, "svok", new JObject(new JProperty("files", files)));
        }

        /// <summary>
        /// A file asked for by its stored name; one the file server doesn't hold gets res 1 and
        /// fails the reply ("sve1").
        /// </summary>
        private void OnFileDownloadRequest(Session session, CommandHeaderVer6 request, string body)
        {
            JArray files = new JArray();
            bool held = true;
            foreach (JObject file in JObject.Parse(body)["files"])
            {
                bool found = Files.ExpectDownload((long)file["id"], (string)file["name"]);
                held &= found;
                files.Add(FileServerOf(file, found ? null : "The file is not on the file server."));
            }
            Reply(session, request, held ? "svok" : "sve1", new JObject(new JProperty("files", files)));
        }

        private JObject FileServerOf(JObject file, string error)
        {
            return new JObject(new JProperty("id", file["id"]), new JProperty("ip", _data.fileServer["ip"]), new JProperty("port", Files.Port),
                new JProperty("res", error == null ? 0 : 1), new JProperty("msg", error));
        }
    }
}
