using System.Collections.Generic;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 기본 문구 데이터처리 명령 결과 인자
    /// </summary>
    public class UsefulSentenceEventArgs : CommandEventArgs
    {
        private List<UsefulSentenceInfo> _infos;

        /// <summary>
        /// 기본 문구 데이터 목록
        /// </summary>
        public List<UsefulSentenceInfo> Infos
        {
            get
            {
                return _infos;
            }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public UsefulSentenceEventArgs()
        {
            // The list is created here and the property has no setter, so Infos is never null;
            // callers fill it in place instead of replacing it.
            _infos = new List<UsefulSentenceInfo>();
        }
    }
}
