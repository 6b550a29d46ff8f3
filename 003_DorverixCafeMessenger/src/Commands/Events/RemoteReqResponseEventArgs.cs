namespace Dorverix.CafeMessenger.Commands.Events
{

    /// <summary>
    /// 리모트 참가 요청 응답 이벤트 인자
    /// </summary>
    public class RemoteReqResponseEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 리모트 참가 요청 응답 대원아이디
        /// </summary>
        public string ResponseUserId
        {
            get;
            private set;
        }

        /// <summary>
        /// 참가 요청 결과 방번호
        /// </summary>
        public string RoomNo
        {
            get;
            private set;
        }

        /// <summary>
        /// 리모트 참가 요청 응답
        /// 1 : 승인
        /// 2 : 거부
        /// </summary>
        public int RemoteAgree
        {
            get;
            private set;
        }

        /// <summary>
        /// 리모트 참가 요청 응답 이벤트 처리 생성자 
        /// </summary>
        /// <param name="remoteAgree">요청 응답</param>
        /// <param name="resUsrid">응답 대원아이디</param>
        /// <param name="roomNo">방번호</param>
        public RemoteReqResponseEventArgs(int remoteAgree, string resUsrid, string roomNo)
        {
            // RemoteAgree is documented as 1 for approve and 2 for reject; any other value is
            // stored as given without a check.
            this.RemoteAgree = remoteAgree;
            this.ResponseUserId = resUsrid;
            this.RoomNo = roomNo;
        }
    }



    /// <summary>
    /// 리모트 요청 통보 이벤트 인자
    /// </summary>
    public class RemoteRequestNotifyEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 요청 타입
        /// </summary>
        public byte RequestType
        {
            get;
            set;
        }

        /// <summary>
        /// 사용자 아이디
        /// </summary>
        public string UserId
        {
            get;
            private set;
        }

        /// <summary>
        /// 사용자 이름
        /// </summary>
        public string UserName
        {
            get;
            private set;
        }

        /// <summary>
        /// 사용자 직위
        /// </summary>
        public string UserPoz
        {
            get;
            private set;
        }

        /// <summary>
        /// 그룹이름
        /// </summary>
        public string GroupName
        {
            get;
            private set;
        }

        /// <summary>
        /// 전화 번호
        /// </summary>
        public string Tel
        {
            get;
            private set;
        }


        /// <summary>
        /// 리모트 요청 통보 이벤트 처리 생성자
        /// </summary>
        /// <param name="reqTy">요청 타입</param>
        /// <param name="userId">사용자 아이디</param>
        /// <param name="userNm">사용자 이름</param>
        /// <param name="userPoz">사용자 직위</param>
        /// <param name="groupNm">그룹이름</param>
        /// <param name="tel">전화 번호</param>
        public RemoteRequestNotifyEventArgs(byte reqTy, string userId, string userNm, string userPoz, string groupNm, string tel)
        {
            // All six values are kept as passed; null or empty strings are not replaced, so
            // display code must handle them.
            this.UserId = userId;
            this.UserName = userNm;
            this.UserPoz = userPoz;
            this.GroupName = groupNm;
            this.Tel = tel;
            // RequestType keeps a public setter while the other fields are private-set, so it is
            // the only value a handler can change after construction.
            this.RequestType = reqTy;
        }
    }

    /// <summary>
    /// 리모트 요청 실패 이벤트 인자
    /// </summary>
    public class RemoteRequestFailEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 사유코드
        /// 1 : 수락자 RoomCode null 셋팅 실패
        /// 2 : 수락자가 이미 다른 그룹 통화 중
        /// 3 : 방번호 생성 실패
        /// </summary>
        public int ResionCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 요청자 아이디
        /// </summary>
        public string ResUserId
        {
            get;
            private set;
        }

        /// <summary>
        /// 실패 대원 아이디
        /// </summary>
        public string FailUserId
        {
            get;
            set;
        }

        /// <summary>
        /// 리모트 요청 실패 이벤트 처리 생성자
        /// </summary>
        /// <param name="resCode">사유코드</param>
        /// <param name="resUserId">요청자 아이디</param>
        /// <param name="failUserId">실패 대원 아이디</param>
        public RemoteRequestFailEventArgs(int resCode, string resUserId, string failUserId)
        {
            // ResionCode follows the listed reasons 1 to 3; the property name is used as it stands
            // by callers and must not be renamed alone.
            this.ResionCode = resCode;
            this.ResUserId = resUserId;
            // FailUserId stays publicly settable, unlike ResionCode and ResUserId, so it may
            // differ from the constructor argument by the time a handler reads it.
            this.FailUserId = failUserId;
        }
    }
}
