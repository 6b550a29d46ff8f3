/*
 * Carries the remote room list as raw text taken from the header body. No parsing happens here,
 * and the text is handed on unchanged to whoever handles the event.
 */
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Net.Protocols;

namespace CafeRemote.Client.Commanders.Events
{
    /// <summary>
    /// 내부-원격포인트 목록 처리
    /// </summary>
    internal class GetRemoteRoomListEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 원격포인트 목록XML 데이터
        /// </summary>
        public string RemoteRoomListXmlData { get; private set; }

        public GetRemoteRoomListEventArgs(Header header)
            : base(header)
        {
            // On failure this property is never set and stays null.
            if (Success)
            {
                RemoteRoomListXmlData = header.DataToString();
            }
        }
    }
}
