namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;

	/// <summary>
	/// 전화에서 통보 혹은 클라이언트 노티로 오는 화면 공유 요청에 대한 이벤트 인자
	/// </summary>
	public class ScreenShareNotiEventArgs : CommandEventArgs
	{
		public string ChatRoomName { get; private set; }

		/// <summary>
		/// 참여자 타입 (reqty)
		/// </summary>
		public byte RequestType { get; private set; }
		public string RoomNo { get; private set; }
		public string RoomPwd { get; private set; }

		/// <summary>
		/// 화면 공유에 대한 대화방 정보 받기
		/// 0) ex - 이름(이름, 이름, 이름...) 의 형식, 오직 하나의 채팅 참여자를 받았을 경우
		/// 1) ex - 이름(응답할 사람의 이름)
		/// 2) ex - 이름(응답하지 않을 사람의 이름)
		/// </summary>
		/// <param name="chatRoomName">대화방 닉네임, 이것이 현재 화면공유의 식별자이고 서버로 보낼 값이다.</param>
		/// <param name="reqty">현재 대화방에서 참여자의 타입(NoneRequest, Requested, Refuse)</param>
        public ScreenShareNotiEventArgs(string chatRoomName, byte reqTy, string roomNo, string roomPwd)
            : base()
		{
            ChatRoomName = chatRoomName;
            // RequestType keeps the raw byte and is not mapped to an enum.
            RequestType = reqTy;
			RoomNo = roomNo;
			RoomPwd = roomPwd;
		}
	}
}
