/*
 * Carries the session id for a sub-connection access request, taken from the JSON field ssId when
 * the header has data. The base success flag is not checked before parsing.
 */
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Net.Protocols;
using Dorverix.Net.Json;

namespace CafeRemote.Client.Commanders.Events
{
    /// <summary>
    /// 내부-보조접속요청 처리
    /// </summary>
    public class SubConnAccessEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 세션아이디
        /// </summary>
        public string SessionId { get; private set; }

        public SubConnAccessEventArgs(Header header)
            : base(header)
        {
            // SessionId stays null when there is no data or the parser returns null, so callers
            // must handle a missing id.
            if (header.HasData)
            {
                JsonObjectCollection jsonObjs = Core.DataUtils.JsonParser(header.DataToString(), "AccessRequestEventArgs");
                if (jsonObjs != null)
                {
                    SessionId = jsonObjs["ssId"].GetStringValue();
                }
            }
        }
    }
}
