namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 통화정보 유형(종류)
    /// </summary>
    public enum CallType : byte
    {
        OutBound = 1,
        InBound,
        Missed,
        All,
        ALL = All,
        MISSED = Missed,
        MissedCall = Missed,
        RECEIVED = InBound,
        RECV = InBound,
        RecvCall = InBound,
        CallReceive = InBound,
        Incoming = InBound,
        SENT = OutBound,
        SEND = OutBound,
        SendCall = OutBound,
        CallSend = OutBound,
        Outgoing = OutBound,
        OutGoingCall = OutBound,
        Odering = 5,
        RecvSend = 6,
    }
}
