using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.Linq;
using CafeRemote.Client.Controller;

namespace CafeMessenger.Tests.Remote
{
    /// <summary>
    /// The relay port of the tests: a free port, written into a copy of CafeRemote.Client.config that
    /// RemoteConfigInfo is pointed at (the shipped file's 7878 may be held by another program).
    /// </summary>
    internal static class TestRelay
    {
        public static readonly int Port = Configure();

        private static int Configure()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            XDocument config = XDocument.Load(Path.Combine(folder, "CafeRemote.Client.config"));
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "RELAY_SERVER_PORT").SetAttributeValue("value", port);
            string file = Path.Combine(folder, "CafeRemote.Client.Tests.config");
            config.Save(file);

            Type info = typeof(RemoteController).Assembly.GetType("CafeRemote.Client.Data.RemoteConfigInfo");
            info.GetProperty("CONFIG_FILE_NAME", BindingFlags.Public | BindingFlags.Static).SetValue(null, file);
            info.GetMethod("ReloadConfig", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
            return port;
        }
    }
}
