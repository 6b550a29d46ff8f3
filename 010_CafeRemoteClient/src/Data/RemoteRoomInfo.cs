/*
 * Room information for the client: extends RoomInfo with the agent machine's MAC address, machine
 * name and agent user, and adds internal methods that assign the inherited room fields.
 */
using CafeRemote.Core.Data;
using CafeRemote.Core.CommonEnum;

namespace CafeRemote.Client.Data
{
    public class RemoteRoomInfo : RoomInfo
    {
        public string MacAddress { get; set; }

        public string MachineName { get; set; }

        public string AgentUserId { get; set; }

        public string AgentUserName { get; set; }

        /// <summary>
        /// Each Set method writes one inherited property and is internal, so callers outside this
        /// assembly cannot use it.
        /// </summary>
        internal void SetRoomNo(string roomNo)
        {
            RoomNo = roomNo;
        }

        internal void SetRoomType(RemoteRoomType roomType)
        {
            RoomType = roomType;
        }

        internal void SetRoomPassword(string pwd)
        {
            RoomPassword = pwd;
        }

        internal void SetAgentAddress(string ip)
        {
            AgentAddress = ip;
        }

        internal void SetRequestDate(string reqDate)
        {
            RequestDate = reqDate;
        }
    }
}
