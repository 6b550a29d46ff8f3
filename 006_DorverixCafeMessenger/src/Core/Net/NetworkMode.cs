namespace Dorverix.CafeMessenger.Core.Net
{
    /// <summary>
    /// How a NetworkCore works: None is never connected, Client connects to a remote host.
    /// </summary>
    public enum NetworkMode
    {
        None = 0,
        Client = 1,
    }
}
