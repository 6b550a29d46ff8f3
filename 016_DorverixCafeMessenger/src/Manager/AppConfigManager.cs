/*
 * Reads string settings from the application's appSettings through one AppSettingsReader, created
 * on first use and then reused. A missing key, a null value or any lookup failure yields an empty
 * string, and failures are also logged as warnings.
 */
using System;
using System.Configuration;

namespace Dorverix.CafeMessenger.Manager
{
    class AppConfigManager
    {
        static System.Configuration.AppSettingsReader _reader;

        static AppSettingsReader ConfigReader 
        {
            get
            {
                if (_reader == null)
                {
                    _reader = new AppSettingsReader();
                }
                return _reader;
            }
        }

        public static string GetStringValue(string key)
        {
            
            try
            {
                if (ConfigReader == null)
                {
                    return string.Empty;
                }

                // AppSettingsReader.GetValue throws when the key is absent, so a missing key goes
                // to the catch below, is logged, and also returns an empty string.
                var value = ConfigReader.GetValue(key, typeof(string)) as string;

                return value == null ? string.Empty : value;
            }
            catch (Exception fx)
            {
                LogUtil.DLog.WARN("[AppConfigManager.GetStringValue] Config find faild : {0}", fx);
                return string.Empty;
            }
        }

    }
}
