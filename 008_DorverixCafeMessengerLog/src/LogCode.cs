/*
 * Numeric result codes for log events, plus a second set of names that reuse the same values.
 */
namespace Dorverix.CafeMessenger.Log
{
    public enum LogCode
    {
        Error = -1,
        UnKnown = 0,

        CreateSocket = 10,

        /// <summary>
        /// Success codes run 100 to 103 and failures 200 to 205; receive failure is 204 rather than
        /// 203, because 203 is the send timeout.
        /// </summary>
        ConnectSuccess = 100,
        ConnectFailure = 200,

        DisconnectSuccess = 101,
        DisconnectFailure = 201,

        DataSendSuccess = 102,
        DataSendFailure = 202,
        DataSendTimeout = 203,

        DataReceiveSuccess = 103,
        DataReceiveFailure = 204,
        DataReceiveTimeout = 205,

        SocketPermissionError = 220,

        FilePermissionError = 221,

        ReceiveThreadStart = 300,

        SendThreadStart = 301,

        ReceiveThreadStop = 302,

        SendThreadStop = 303,

        JsonParseError = 401,

        // The names the network core writes, for the same codes as above.
        None = UnKnown,
        /// <summary>
        /// Each of these names shares its value with a member above, so turning such a value back
        /// into a name may give either spelling.
        /// </summary>
        Info_CreateSocket = CreateSocket,
        Event_Connected = ConnectSuccess,
        Event_ConnectFailure = ConnectFailure,
        Event_Disconnected = DisconnectSuccess,
        Event_CommandSended = DataSendSuccess,
        Event_CommandSendFailure = DataSendFailure,
        Event_CommandReceived = DataReceiveSuccess,
        Event_ReceiveFailure = DataReceiveFailure
    }
}
