/*
 * Builds the access-request event data from a protocol header. When the base reports success and
 * the header carries data, the JSON body is parsed, and its ssId and rNo fields are copied into
 * read-only properties.
 */
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Net.Protocols;
using Dorverix.Net.Json;

namespace CafeRemote.Client.Commanders.Events
{
    /// <summary>
    /// 내부-원격포인트접속허용요청 처리
    /// </summary>
    public class AccessRequestEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 세션아이디
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// 요청 방 번호
        /// </summary>
        public string RoomNo { get; private set; }

        public AccessRequestEventArgs(Header header)
            : base(header)
        {
            // Both properties stay null when the base marks the command as failed, when the header
            // has no data, or when the parser returns null. Handlers should check for null before
            // using them.
            if (Success)
            {
                if (header.HasData)
                {
                    JsonObjectCollection jsonObjs = Core.DataUtils.JsonParser(header.DataToString(), "AccessRequestEventArgs");
                    if (jsonObjs != null)
                    {
                        SessionId = jsonObjs["ssId"].GetStringValue();
                        RoomNo = jsonObjs["rNo"].GetStringValue();
                    }
                }
            }
        }
    }
}
