using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 그룹 참가 이벤트 인자
    /// </summary>
    public class GroupJoinEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 이동해서 참여한 그룹의 id
        /// </summary>
        public int DestGroupId { get; set; }
        /// <summary>
        /// 이동해서 참여한 그룹 그룹 타입
        /// </summary>
        public GroupType DestGroupType { get; set; }

        /// <summary>
        /// 그룹 참여 요청에 실패한 목록
        /// </summary>
        public List<FailedGroupInfo> JoinFailedGroups { get; set; }

        /// <summary>
        /// 그룹 참여 이벤트 인자 생성자
        /// </summary>
        /// <param name="destId">이동된 그룹아이디</param>
        /// <param name="destGroupTY">이동된 그룹타입</param>
        /// <param name="joinFailedGrp">그룹참여에 실패한 그룹 정보</param>
        public GroupJoinEventArgs(int destId, GroupType destGroupTY, List<FailedGroupInfo> joinFailedGrp)
            : this()
        {
            // The chained default constructor does nothing, so JoinFailedGroups is exactly the
            // list passed in, possibly null, and is not copied.
            this.DestGroupId = destId;
            this.DestGroupType = destGroupTY;
            this.JoinFailedGroups = joinFailedGrp;
        }

        /// <summary>
        /// 그룹 참여 이벤트 인자 기본 생성자
        /// </summary>
        public GroupJoinEventArgs()
        {

        }

        /// <summary>
        /// 그룹 참여 요청에 실패한 그룹 정보
        /// </summary>
        public class FailedGroupInfo
        {
            /// <summary>
            /// 실패한 그룹의 그룹 아이디
            /// </summary>
            public int GroupId { get; set; }
            /// <summary>
            /// 실패한 그룹의 그룹 이름
            /// </summary>
            public string GroupName { get; set; }
            /// <summary>
            /// 실패 사유 메시지
            /// </summary>
            public string FailedMessage { get; set; }

            /// <summary>
            /// 그룹 참여 요청에 실패한 목록 인자 생성자
            /// </summary>
            /// <param name="gId">실패한 그룹 아이디</param>
            /// <param name="gNM">실패한 그룹 이름</param>
            /// <param name="failedMsg">실패 사유 메시지</param>
            public FailedGroupInfo(int gId, string gNM, string failedMsg)
                : this()
            {
                // The default constructor chained here does nothing, so these three assignments
                // are the whole setup; the parameterless form leaves GroupId 0 and both strings
                // null.
                this.GroupId = gId;
                this.GroupName = gNM;
                this.FailedMessage = failedMsg;
            }
            /// <summary>
            /// 그룹 참여 요청에 실패한 목록 인자 기본 생성자
            /// </summary>
            public FailedGroupInfo()
            {

            }
        }
    }
}
