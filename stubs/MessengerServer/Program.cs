// Stand-in for the messenger server (the maker's "UCA" server that CafeCommand talks to).
// It also runs the file server stand-in (FileServer.cs) on the data file's "fileServer" port.
// Start: mono MessengerServer.exe [port] [data file]
//   listens on 127.0.0.1 only; port 7000 and messenger-data.json (beside the exe) by default; what
//   users change (their groups, contacts, memos, aliases...) is kept in messenger-own-data.json beside it.
// The groupware web stand-in (GroupwareWeb.cs) runs alone: mono MessengerServer.exe web [port] [data file]
//   (port 7080, the site's cafeWebPort, by default).
using System;
using System.IO;
using System.Threading;

namespace Dorverix.CafeMessenger.MessengerServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "web")
            {
                GroupwareWeb web = new GroupwareWeb(args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE));
                web.Start(args.Length > 1 ? int.Parse(args[1]) : GroupwareWeb.DEFAULT_PORT);
                Console.WriteLine("Groupware web stand-in on http://127.0.0.1:{0}/", web.Port);
                Thread.Sleep(Timeout.Infinite);
            }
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
