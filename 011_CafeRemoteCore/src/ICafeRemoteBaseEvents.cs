using System;

namespace CafeRemote.Core
{
    /// <summary>
    /// Events every CafeRemote end (controller, screen share host and viewer) raises.
    /// </summary>
    public interface ICafeRemoteBaseEvents
    {
        event EventHandler Disconnected;
        event EventHandler ConnectFailed;
        event EventHandler AccessCompleted;
        event EventHandler RemoteStarted;
        event EventHandler RemoteStopped;
    }
}
