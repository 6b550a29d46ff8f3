namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;
	using Data.DataTables;

	/// <summary>
	/// 음성 쪽지에 이벤트 정보
	/// 인사말, 자료, 음성쪽지 2와 같이 7단위의 아이디를 가진 코드만
	/// </summary>
	public class VoiceMailEventArgs : CommandEventArgs
	{
        private string _id;
        private string _tel;
        private string _time;
        private VoiceMailType _msgTY;

        private string _url;
        private string _contentTel;
        private VoiceMailConfirmMode _confirm;

        /// <summary>
        /// 형식: "電話番号" + "|"+ "時刻" + "|" + "メッジ ー 分類" + CafeMessenger.Client => 인사말, 자료에서 Mid 파일을 직접 다운로드 받기 위해 사용됨
        /// </summary>
        public string ID
        {
            get { return _id; }
        }

        public string Tel { get { return _tel; } }

        public string Time { get { return _time; } }

        public VoiceMailType MsgType { get { return _msgTY; } }

        public string Url { get { return _url; } }

        public string ContentTel { get { return _contentTel; } }

        public VoiceMailConfirmMode Confirm { get { return _confirm; } }
        /// <summary>
        /// long 음성녹음
        /// jaku 인사말, 자료
        /// </summary>
        public VoiceMailEventArgs(string id, string tel, string time, VoiceMailType msgTY, string url, string contentTel, VoiceMailConfirmMode confirm)
        {
            // ID is kept as given and is not split here; Tel, Time and MsgType come in as separate
            // arguments and need not match its parts.
            _id = id;
            _tel = tel;
            _time = time;
            _msgTY = msgTY;
            _url = url;
            _contentTel = contentTel;
            _confirm = confirm;
        }
	}
}
