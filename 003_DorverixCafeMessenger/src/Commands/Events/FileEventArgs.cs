/*
 * Describes a file transfer result with a unique id, a length, an error code and the local name to
 * use for a downloaded file.
 */
namespace Dorverix.CafeMessenger.Commands.Events
{
using Core.Commands;
using Core.Net;

	public class FileEventArgs : CommandEventArgs
	{
		private long m_uniqueId = 0;
		private FileErrorCode m_errorCode = FileErrorCode.Success;
		private long m_len = 0;

        public long UniqueID
        {
            get { return m_uniqueId; }
            set { m_uniqueId = value; }
        }

        public FileErrorCode ErrorCode
        {
            get { return m_errorCode; }
            set { m_errorCode = value; }
        }
        
		/// <summary>
		/// Computed from ErrorCode rather than stored, so it is true exactly when ErrorCode is
		/// FileErrorCode.Success.
		/// </summary>
		public bool Success
		{ 
			get  { return m_errorCode == FileErrorCode.Success; } 
		}

		/// <summary>
		/// Returns an empty string while ErrorCode is Success, even if a message was set. It also
		/// turns a null base message into an empty string, so readers never get null.
		/// </summary>
		public new string ErrorMessage
		{ 
			get 
			{
				if(m_errorCode == FileErrorCode.Success)
					return string.Empty;

				if(base.ErrorMessage == null)
					return string.Empty;	
					
				return base.ErrorMessage; 
			} 
			set 
			{ 
				base.ErrorMessage = value; 
			} 
		}

		public long Length
		{ 
			get { return m_len; } 
			set { m_len = value; } 
		}

        /// <summary>
        /// 파일 다운로드 시 생성되는 파일의 이름을 정한다.
        /// </summary>
        public string ManagedFileName
        {
            get;
            set;
        }
	}
}
