using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;

	public class VoiceMailResponseEventArgs : CommandEventArgs
	{
		private object _owner;
		private string _id;
		private string _tel;
		private string _time;
		private VoiceMailType _msgTY;

		public object Owner 
		{
			get { return _owner; }
		}

		public string Id
		{
			get { return _id; }
		}

		public string Tel { get { return _tel; } }

		public string Time { get { return _time; } }

		public VoiceMailType MsgTY { get { return _msgTY; } }

		/// <summary>
		/// 서버에 보내지는 음성 쪽지 지우기에 대해 반환됨
		/// </summary>
		/// <param name="owner">p_index</param>
		/// <param name="id">컨트롤의 ID</param>
		/// <param name="tel">전화번호</param>
		/// <param name="time">in_time</param>
		/// <param name="msgTY">노티MSG/ 인사말MSG/ 녹음MSG/ 자료MSG</param>
		/// <param name="success">이벤트 성공여부</param>
		public VoiceMailResponseEventArgs(object owner, string id, string tel, string time, VoiceMailType msgTY, bool success)
		{
			_owner = owner;
			_id = id;
			_tel = tel;
			_time = time;
			_msgTY = msgTY;
			Success = success;
		}

		/// <summary>
		/// 클라이언트의 ListControl 에서 지우기 버튼이 눌러질 때
		/// </summary>
		/// <param name="owner">p_index</param>
		/// <param name="id">컨트롤의 ID</param>
		/// <param name="success">이벤트 성공여부</param>
		public VoiceMailResponseEventArgs(object owner, string id, bool success)
		{
			_owner = owner;
			_id = id;
			Success = success;
			// A null id throws here, and an id with fewer than three parts throws at the index
			// access below.
			string[] vals = _id.Split(new Char[]{'|'});
			_tel = vals[0];
			_time = vals[1];
			// Enum.Parse throws when the third part is not a VoiceMailType name or number;
			// matching is case-sensitive.
			_msgTY = (VoiceMailType)Enum.Parse(typeof(VoiceMailType), vals[2]);
		}
	}
}
