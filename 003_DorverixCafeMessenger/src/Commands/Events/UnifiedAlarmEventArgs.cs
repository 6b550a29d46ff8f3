namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 통합 경보 데이터
    /// </summary>
    public class UnifiedAlarmEventArgs : System.EventArgs
    {
        /// <summary>
        /// 기관 코드
        /// </summary>
        public string SystemCode
        {
            // Setters are internal, so only this assembly fills an alarm; screens outside it can
            // only read the values.
            get;
            internal set;
        }

        /// <summary>
        /// 타이틀
        /// </summary>
        public string Title
        {
            get;
            internal set;
        }

        /// <summary>
        /// 본문
        /// </summary>
        public string Contents
        {
            get;
            internal set;
        }

        /// <summary>
        /// 통합 경보 시간
        /// </summary>
        public string Time
        {
            get;
            internal set;
        }

        /// <summary>
        /// 링크 텍스트
        /// </summary>
        public string LinkText
        {
            get;
            internal set;
        }

        /// <summary>
        /// 링크 URL
        /// </summary>
        public string LinkUrl
        {
            get;
            internal set;
        }

        /// <summary>
        /// 링크 유무
        /// </summary>
        public bool HasLink
        {
            get
            {
                // A link counts as present only when LinkUrl is non-empty; LinkText alone does not
                // make HasLink true, so null or "" both give false.
                return !string.IsNullOrEmpty(LinkUrl);
            }
        }
    }
}
