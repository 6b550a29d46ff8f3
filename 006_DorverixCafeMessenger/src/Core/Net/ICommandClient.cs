using System;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.Log;

namespace Dorverix.CafeMessenger.Core.Net
{
    /// <summary>
    /// A connection that sends commands and raises what it receives. NetworkClient is the one
    /// the messenger uses; CommandBase and NetworkManager listen to its events.
    /// </summary>
    public interface ICommandClient : IDisposable
    {
        event EventHandler Connected;
        event EventHandler Disconnected;
        event EventHandler<ErrorEventArgs> ConnectFailure;
        event EventHandler<CommandCoreEventArgs> CommandSended;
        event EventHandler<CommandErrorEventArgs> CommandSendFailure;
        event EventHandler<CommandCoreEventArgs> CommandReceived;

        string Name { get; }
        bool UseSsl { get; set; }
        ILog LogWriter { get; set; }
        bool IsConnected { get; }

        void Start();
        void SendCommand(Command command);
        void SendCommand(Command command, bool direct);
        void Close();
    }
}
