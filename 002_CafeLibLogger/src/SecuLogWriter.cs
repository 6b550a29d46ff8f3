/*
 * Its Write does nothing, so queued messages are only echoed to the console by the base loop.
 */
using Cafe.Lib.Logger.Info;

namespace Cafe.Lib.Logger
{
    internal class SecuLogWriter : AbLogWriter
    {

        public SecuLogWriter(LogSettingInfo settingInfo)
            : base(settingInfo)
        {
            this._settingInfo = settingInfo;
        }

        protected override void Write(LogMsg log)
        {

        }

    }
}
