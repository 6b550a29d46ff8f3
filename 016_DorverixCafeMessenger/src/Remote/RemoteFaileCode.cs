namespace Dorverix.CafeMessenger.Remote
{
    /// <summary>
    /// Reason of a remote-control failure notification (ResionCode).
    /// </summary>
    internal static class RemoteFaileCode
    {
        public const int ControlStartFail = 1;
        public const int ReachMaxSession = 2;
    }
}
