using System;
using System.Collections.Generic;

namespace Dorverix
{
    /// <summary>
    /// 업데이트 정보. 메신저가 넘기는 한 줄의 인자 "Svr>서버|Ver>버전|chk>체크섬|exe>메신저 경로|upd>메신저 인자"를
    /// 나눈다. 항목은 '|'로, 키와 값은 첫 '>'로 나뉜다. 선택 항목: auto>false (자동 진행 안 함), bg>true (백그라운드 진행).
    /// </summary>
    internal class UpdateInfo
    {
        private readonly Dictionary<string, string> _args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public UpdateInfo(string joinedArgs)
        {
            foreach (string item in (joinedArgs ?? string.Empty).Split('|'))
            {
                int sep = item.IndexOf('>');
                if (sep > 0)
                    _args[item.Substring(0, sep)] = item.Substring(sep + 1);
            }

            ClientArg = GetValue("upd");
            // Nothing that starts the updater passes "auto", so it runs on by itself unless told otherwise.
            IsAutoUpdate = !string.Equals(GetValue("auto"), "false", StringComparison.OrdinalIgnoreCase);
        }

        public string ServerUrl { get { return GetValue("Svr"); } }

        public string UpdVersion { get { return GetValue("Ver"); } }

        public string UpdateChecksumCode { get { return GetValue("chk"); } }

        public string UpdateApplication { get { return GetValue("exe"); } }

        public bool IsBackgroundProc { get { return string.Equals(GetValue("bg"), "true", StringComparison.OrdinalIgnoreCase); } }

        /// <summary>
        /// 업데이트 후 메신저를 다시 실행할 때 넘기는 인자
        /// </summary>
        public string ClientArg { get; set; }

        public bool IsAutoUpdate { get; set; }

        private string GetValue(string key)
        {
            string value;
            return _args.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
