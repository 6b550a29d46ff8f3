namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;
    using System.Data;
	using Data.DataTables;

	/// <summary>
	/// All values are set once in the constructor; the table is passed through as given and is not
	/// disposed here.
	/// </summary>
	public class VoiceMailListEventArgs : CommandEventArgs
	{
		private DataTable _table;
		private VoiceMailType _voiceMailType;
		private VoiceMailConfirmMode _readMode;

		/// <summary>
		/// 요청할 때에 전송되었던 타입
		/// </summary>
		public VoiceMailType VoiceMailType
		{
			get { return _voiceMailType; }
		}

		/// <summary>
		/// 확인되었던 타입을 담고 있는지, 전체에 대한 타입을 담고 있는지
		/// </summary>
		public VoiceMailConfirmMode ReadMode
		{
			get { return _readMode; }
		}

		public DataTable Table
		{
			get { return _table; }
		}

		public VoiceMailListEventArgs(VoiceMailType voiceMailType, VoiceMailConfirmMode readMode, DataTable table)
		{
			_voiceMailType = voiceMailType;
			_readMode = readMode;
			_table = table;
		}
	}
}
