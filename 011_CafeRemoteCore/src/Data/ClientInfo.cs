/*
 * Holds one remote client's identity, network address, user and optional remote password, along
 * with its room and client type, and renders these as a single string for output.
 */
using System.Text;
using CafeRemote.Core.CommonEnum;

namespace CafeRemote.Core.Data
{
    public class ClientInfo
    {
        public string MacAddress { get; set; }
        public string MachineName { get; set; }
        public string IpAddress { get; set; }

        public string UserId { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// An empty password counts the same as none, so both null and "" give false.
        /// </summary>
        public bool HasPassword { get { return !string.IsNullOrEmpty(RemotePassword); } }
        public string RemotePassword { get; set; }

        public RemoteRoomType RoomType { get; set; }

        public RemoteClientType ClientType { get; set; }

        /// <summary>
        /// Every string argument except pwd is turned from null into an empty string, so those
        /// properties are never null after this constructor; pwd is kept exactly as given.
        /// </summary>
        public ClientInfo(RemoteRoomType roomTy, RemoteClientType clientTy, string macAddr, string macNm, string ip, string pwd, string userId, string userNm)
        {
            RoomType = roomTy;
            ClientType = clientTy;

            MacAddress = (macAddr == null ? string.Empty : macAddr);
            MachineName = (macNm == null ? string.Empty : macNm);
            IpAddress = (ip == null ? string.Empty : ip);

            RemotePassword = pwd;

            UserId = (userId == null ? string.Empty : userId);
            UserName = (userNm == null ? string.Empty : userNm);
        }

        /// <summary>
        /// Leaves all strings null and both enums at their defaults.
        /// </summary>
        public ClientInfo() { }

        /// <summary>
        /// Fields are appended back to back with no separator, so the output reads like
        /// ClientType:&lt;value&gt;MacAddress:&lt;value&gt;. RoomType is not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ClientType:{0}", ClientType);
            sb.AppendFormat("MacAddress:{0}", MacAddress);
            sb.AppendFormat("MachineName:{0}", MachineName);
            sb.AppendFormat("IpAddress:{0}", IpAddress);

            sb.AppendFormat("RemotePassword:{0}", RemotePassword);

            sb.AppendFormat("UserId:{0}", UserId);
            sb.AppendFormat("UserName:{0}", UserName);

            return sb.ToString();
        }
    }
}
