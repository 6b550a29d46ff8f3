using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.MessengerServer;
using Xunit;

namespace CafeMessenger.Tests
{
    /// <summary>
    /// The messenger server stand-in on a free 127.0.0.1 port with the data file beside the tests,
    /// and CafeCommands on it as SystemLoader joins them (one client per user); stopped, with its
    /// clients closed, at Dispose. The waits take the server's events.
    /// </summary>
    public class ServerRun : IDisposable
    {
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        public readonly MessengerServer Server;
        private readonly List<CafeCommand> _clients = new List<CafeCommand>();

        public ServerRun()
        {
            Server = new MessengerServer(MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
            Server.Start(0);
        }

        public virtual void Dispose()
        {
            _clients.ForEach(c => c.Close());
            Server.Stop();
        }

        public CafeCommand Connect()
        {
            CafeCommand command = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
            NetworkClient client = new NetworkClient("UCA", new IpInfo("127.0.0.1", Server.Port));
            command.SetClient(client);
            client.Start();
            _clients.Add(command);
            Assert.True(client.IsConnected);
            return command;
        }

        /// <summary>
        /// Logs the user (password id + "1234") in; beforeLogin runs on the connected command first.
        /// </summary>
        public CafeCommand LogIn(string id, Action<CafeCommand> beforeLogin = null)
        {
            CafeCommand command = Connect();
            beforeLogin?.Invoke(command);
            Assert.True(Next<LoginEventArgs>(h => command.LoginSuccess += h, () => command.Login(this, id, id + "1234", "3.2.105", LoginType.Default)).Success);
            return command;
        }

        public static BlockingCollection<T> On<T>(Action<EventHandler<T>> subscribe)
        {
            var events = new BlockingCollection<T>();
            subscribe((s, e) => events.Add(e));
            return events;
        }

        public static T Next<T>(BlockingCollection<T> events)
        {
            T item;
            Assert.True(events.TryTake(out item, Wait), "no event from the server");
            return item;
        }

        /// <summary>
        /// Sends and waits for the first event of the handler it subscribes.
        /// </summary>
        public static T Next<T>(Action<EventHandler<T>> subscribe, Action send)
        {
            BlockingCollection<T> events = On(subscribe);
            send();
            return Next(events);
        }

        /// <summary>
        /// A request that answers through its callback.
        /// </summary>
        public static T Call<T>(Action<Action<T>> request)
        {
            var replies = new BlockingCollection<T>();
            request(replies.Add);
            return Next(replies);
        }
    }
}
