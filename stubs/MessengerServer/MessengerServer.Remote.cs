// Stand-in for the messenger server's remote group: a remote-support request goes to the chosen
// user's client, that client's answer back to the asker as the reply to its request; a control
// failure goes to the user it names, and a screen share request to the users it names.
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    public sealed partial class MessengerServer
    {
        // Remote command codes (003 CommandCode, group 0x22).
        public const uint RemoteReq = 0x22000001, RemoteCtrlFail = 0x22000002, ScreenShareReq = 0x22000003;

        // 016 RemoteReqType.Cancel and RemoteAgreeType.Reject_ControlFailed.
        private const int RemoteCancel = 2, RemoteRejectControlFailed = 2;

        /// <summary>
        /// The requests waiting for their answer, by asker and asked user: the asker's session and
        /// request, which the answer replies to.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, Tuple<Session, CommandHeaderVer6>> _remoteRequests = new Dictionary<Tuple<string, string>, Tuple<Session, CommandHeaderVer6>>();

        private void RegisterRemote()
        {
            Handlers[RemoteReq] = OnRemoteReq;
            Handlers[RemoteCtrlFail] = (session, request, body) =>
                Notify(new[] { (string)JObject.Parse(body)["resID"] }, RemoteCtrlFail, JObject.Parse(body));
            Handlers[ScreenShareReq] = OnScreenShareReq;
        }

        /// <summary>
        /// A request {uID, reqTy, myID, myNM, poz, gNM, tel} goes to uID's client (a cancel too);
        /// the asked client's answer {res, reqID, myID, roomNo} is the reply to reqID's request.
        /// A request to a user who is not logged in is answered at once as a failure to start.
        /// </summary>
        private void OnRemoteReq(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            Tuple<Session, CommandHeaderVer6> asker;
            if ((request.CommandType & CommandType.Response) == CommandType.Response)
            {
                lock (_remoteRequests)
                {
                    Tuple<string, string> key = Tuple.Create((string)json["reqID"], session.UserId);
                    if (_remoteRequests.TryGetValue(key, out asker))
                        _remoteRequests.Remove(key);
                }
                if (asker != null)
                    Send(asker.Item1, asker.Item2, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByJson, body);
                return;
            }

            string userId = (string)json["uID"];
            lock (_remoteRequests)
            {
                if ((int)json["reqTy"] == RemoteCancel)
                    _remoteRequests.Remove(Tuple.Create(session.UserId, userId));
                else if (StatusOf(userId) != StatusLogout)
                    _remoteRequests[Tuple.Create(session.UserId, userId)] = Tuple.Create(session, request);
                else
                {
                    Reply(session, request, "sve1", new JObject(new JProperty("res", RemoteRejectControlFailed), new JProperty("myID", userId),
                        new JProperty("msg", "The user is not logged in.")));
                    return;
                }
            }
            Notify(new[] { userId }, RemoteReq, json);
        }

        /// <summary>
        /// {uIDs, chatRoomNo, reqTy, roomNo, roomPwd}: the users of uIDs are told the relay room to
        /// join; the sender gets the reply.
        /// </summary>
        private void OnScreenShareReq(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            Reply(session, request, "svok", null);
            Notify(((string)json["uIDs"]).Split(','), ScreenShareReq, json);
        }
    }
}
