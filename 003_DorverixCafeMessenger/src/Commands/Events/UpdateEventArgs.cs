using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 업데이트 명령 이벤트 인자
    /// </summary>
    public class UpdateEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 업데이트 버전 정보
        /// </summary>
        public UpdateData UpdateVersionInfo
        {
            // Left null by the constructor and set internally afterward, so handlers should expect
            // null when no version data was filled.
            get;
            internal set;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="header">명령어 헤더</param>
        public UpdateEventArgs(Dorverix.CafeMessenger.Core.Commands.ICommandHeader header)
            : base(header)
        {
        }
    }
}
