/*
 * Reads the target room number from a remote-control request response. The JSON body is parsed for
 * its rNo field only when the base reports success and response data is present.
 */
using CafeRemote.Core;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Net.Protocols;
using Dorverix.Net.Json;

namespace CafeRemote.Client.Commanders.Events
{
    /// <summary>
    /// 원격제어요청
    /// </summary>
    public class RemoteControlRequestEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 대상 룸번호
        /// </summary>
        public string RoomNo { get; private set; }

        public RemoteControlRequestEventArgs(Header header)
            : base(header)
        {
            if (Success)
            {
                // This test uses the base's HasResponseData rather than header.HasData, which the
                // sibling classes use. When it is false, when the command failed, or when the
                // parser returns null, RoomNo stays null.
                if (HasResponseData)
                {
                    JsonObjectCollection jsonObjs = DataUtils.JsonParser(header.DataToString(), "InternalRemoteControlRequestResponsed");
                    if (jsonObjs != null)
                    {
                        RoomNo = jsonObjs["rNo"].GetStringValue();
                    }
                }
            }
        }
    }
}
