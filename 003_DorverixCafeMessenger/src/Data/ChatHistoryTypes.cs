using System;

namespace Dorverix.CafeMessenger.Data
{
	/// <summary>
	/// 채팅기록조회 시 채팅방 타입
	/// </summary>
	public enum ChatHistoryTypes : byte
	{
		/// <summary>
		/// All is 0, so a default-initialised value selects every room kind.
		/// </summary>
		All = 0x00, //전체
		Single = 0x01, //1:1채팅방
		Multi = 0x02, //멀티채팅방
		Group = 0x03, //그룹채팅방
		Unknown = 0xff,
	}	
}
