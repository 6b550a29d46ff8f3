using CafeRemote.Core.CommonEnum;

namespace CafeRemote.Core.Data
{
    /// <summary>
    /// A relay room as the room list reports it.
    /// </summary>
    public class RoomInfo
    {
        public string RoomNo { get; protected set; }
        public string RoomPassword { get; protected set; }
        public string AgentAddress { get; protected set; }
        public string RequestDate { get; protected set; }
        public RemoteRoomType RoomType { get; protected set; }
    }
}
