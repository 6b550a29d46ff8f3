using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
	using Core.Commands;


    /// <summary>
    /// Carries login results, update version and checksum, plus optional data to hand over after
    /// login.
    /// </summary>
    public class LoginEventArgs : CommandEventArgs
	{
        private readonly string _version;
        private readonly string _checksumCode;

        /// <summary>
        /// 업데이트 파일의 버전 정보를 가져온다.
        /// </summary>
        public string Version { get { return _version; } }

        /// <summary>
        /// 16진수 형태의 업데이트 파일의 체크섬 코드
        /// </summary>
        /// 
        public string UpdateChecksumCode { get { return _checksumCode; } }

        /// <summary>
        /// Gets the type of data that is contained in Data property.
        /// </summary>
        public CommandDataType DataType { private set; get; }

        /// <summary>
        /// 로그인 이후에 반환될 "쪽지/주민번호 본문 조회" 등과 같은 데이터에 대한 정보이다.
        /// </summary>
        public object Data { private set; get; }

        public LoginEventArgs() : base()
        {
            this.DataType = CommandDataType.None;
            // Data is a placeholder object, not null, when no data is supplied, so a null check
            // does not detect "no data".
            this.Data = new object();
        }

        public LoginEventArgs(CommandDataType dataType, object data)
            : this()
        {
            this.DataType = dataType;
            this.Data = data;
        }

        /// <summary>
        /// This overload leaves the checksum null; use the three-argument overload whenever update
        /// data is reported.
        /// </summary>
        [Obsolete("업데이트시 업데이트 파일의 Checksum 정보가 추가됨으로 사용안함 [jdoe] 2013.02.25 ")]
        public LoginEventArgs(string errorMsg, string version) : base()
		{
			this.ErrorMessage = errorMsg;
			_version = version;
		}

        public LoginEventArgs(string errorMsg, string version, string checksumCode) : base()
        {
            this.ErrorMessage = errorMsg;
            _version = version;
            _checksumCode = checksumCode;
        }
	}
}
