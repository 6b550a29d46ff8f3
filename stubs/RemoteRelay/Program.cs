// Stand-in for the CafeRemote relay server (the maker's server that CafeRemote.Client connects to).
// Start: mono RemoteRelay.exe [port]   (listens on 127.0.0.1 only; port 7878 as in CafeRemote.Client.config)
using System;
using System.Threading;

namespace CafeRemote.RelayServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : RelayServer.DEFAULT_PORT;
            var relay = new RelayServer();
            relay.Start("127.0.0.1", port);
            Console.WriteLine("CafeRemote relay stand-in on 127.0.0.1:{0}", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
