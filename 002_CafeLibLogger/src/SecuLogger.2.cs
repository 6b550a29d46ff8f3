using Cafe.Lib.Logger.Info;
using System.Security.Cryptography;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// 암호화 로거
    /// </summary>
    internal class SecuLogger : AbLogger
    {
        public string LogCryptKey
        {
            get { return "CHANGEME"; }
        }

        /// <summary>
        /// Writing goes to a SecuLogWriter built from the same settings the base receives.
        /// </summary>
        public SecuLogger(LogSettingInfo info) : base(info, new SecuLogWriter(info))
        { }
    }

}
