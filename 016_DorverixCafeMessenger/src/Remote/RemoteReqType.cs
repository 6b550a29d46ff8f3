namespace Dorverix.CafeMessenger.Remote
{
    /// <summary>
    /// Kind of a remote-control request (the byte reqTy of RemoteDesktopRequest and the
    /// RequestType of its notification).
    /// </summary>
    internal static class RemoteReqType
    {
        public const byte Req = 1;
        public const byte Cancel = 2;
    }
}
