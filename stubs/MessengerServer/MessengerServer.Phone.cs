// Stand-in for the messenger server's link to the PBX: the client's telephone and call-history
// commands go to the PBX stand-in (Pbx.cs), whose notices go to the users' clients.
using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    public sealed partial class MessengerServer
    {
        /// <summary>
        /// The PBX the server commands.
        /// </summary>
        public Pbx Pbx { get; private set; }

        private void RegisterPhone()
        {
            Pbx = new Pbx(_data, PushToUser);
            foreach (uint code in Pbx.Commands.Keys)
                Handlers[code] = OnPhone;
            Handlers[Pbx.GetCallPickupList] = (session, request, body) =>
                Send(session, request, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByXml, Pbx.PickupList(session.UserId));
        }

        /// <summary>
        /// The PBX's reply, or "sve1" with the reason it refuses.
        /// </summary>
        private void OnPhone(Session session, CommandHeaderVer6 request, string body)
        {
            JObject reply;
            try
            {
                reply = Pbx.Run(request.CommandCode, session.UserId, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
            }
            catch (Pbx.Refusal refusal)
            {
                Reply(session, request, "sve1", new JObject(new JProperty("msg", refusal.Message)));
                return;
            }
            Reply(session, request, "svok", reply);
        }

        /// <summary>
        /// A notice to the client of the user, when logged in; with no user, to every logged-in client.
        /// </summary>
        private void PushToUser(string userId, uint code, JObject body)
        {
            if (userId == null)
                Broadcast(null, code, body);
            else
                Notify(new[] { userId }, code, body);
        }
    }
}
