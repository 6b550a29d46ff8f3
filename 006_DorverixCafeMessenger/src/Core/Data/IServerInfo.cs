namespace Dorverix.CafeMessenger.Core.Data
{
    /// <summary>
    /// Where the messenger server listens.
    /// </summary>
    public interface IServerInfo
    {
        IpInfo CafeServer { get; }
    }
}
