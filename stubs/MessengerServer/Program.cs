// Stand-in for the messenger server (the maker's "UCA" server that CafeCommand talks to).
// It also runs the file server stand-in (FileServer.cs) on the data file's "fileServer" port.
// Start: mono MessengerServer.exe [port] [data file]
//   listens on 127.0.0.1 only; port 7000 and messenger-data.json (beside the exe) by default; what
//   users change (their groups, contacts, memos, aliases...) is kept in messenger-own-data.json beside it.
using System;
using System.IO;
using System.Threading;

namespace Dorverix.CafeMessenger.MessengerServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : MessengerServer.DEFAULT_PORT;
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE);

            MessengerData data = MessengerData.Load(dataFile);
            MessengerServer server = new MessengerServer(data);
            server.KeepOwnData(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataFile)), MessengerServer.OWN_DATA_FILE));
            server.Start(port);
            server.Files.Start((int)data.fileServer["port"]);
            Console.WriteLine("Messenger server stand-in on 127.0.0.1:{0} ({1}), file server on 127.0.0.1:{2} ({3})", server.Port, dataFile, server.Files.Port, server.Files.Folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
