namespace Dorverix.CafeMessenger.Remote
{
    /// <summary>
    /// Answer to a remote-control request (the int res of SendRemoteRequestNotifyResponse and the
    /// RemoteAgree of its reply).
    /// </summary>
    internal static class RemoteAgreeType
    {
        public const int Agree = 0;
        public const int Reject = 1;
        public const int Reject_ControlFailed = 2;
        public const int Reject_MaxSession = 3;
        public const int Reject_AlreadyStart = 4;
    }
}
