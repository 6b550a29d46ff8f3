using System;
using System.Configuration;
using System.IO;

using CafeRemote.Core.Log;

namespace CafeRemote.Core.Configure
{
    /// <summary>
    /// Static holder for one mapped exe configuration file shared by the whole process.
    /// </summary>
    public class AppConfigManager
    {
        private static Configuration _config = null;

        public static bool IsLoaded { get; private set; }
        public static string ConfigFileName { get; private set; }

        /// <summary>
        /// 환경설정 파일 이름을 기준으로 설정값을 로드하여 반환합니다.
        /// </summary>
        /// <param name="path"></param>
        public static void Load(string path)
        {
            // The file name is recorded even when the file is missing.
            ConfigFileName = path;

            if (File.Exists(ConfigFileName) == true)
            {
                ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                map.ExeConfigFilename = ConfigFileName;
                // Opens the given file as if it were an exe config, so appSettings come from that
                // file rather than the running program's own config.
                _config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

                IsLoaded = true;
            }
            else
            {
                LogUtil.Warning("[AppConfigManager.Reload] Can not find configure file : {0}", ConfigFileName);

                // A previously loaded _config is kept, so getters go on reading the old file after
                // a failed reload.
                IsLoaded = false;
            }
        }

        /// <summary>
        /// key에 해당하는 string 타입의 환경설정 값을 반환, 파일로딩이 실패한 경우 defaultVal을 반환합니다.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static string GetStringValue(string key, string defaultVal)
        {
            // Before a successful Load, every getter returns defaultVal without logging.
            if (_config == null) return defaultVal;

            string val = defaultVal;

            try
            {
                // A missing key makes the indexer return null, and .Value then throws; that is
                // logged and defaultVal is kept.
                val = _config.AppSettings.Settings[key].Value;
            }
            catch (Exception ex)
            {
                LogUtil.Error("[AppConfigManager.GetStringValue] GetValue Error : {0}", ex);
            }

            return (val != null ? val : defaultVal);
        }

        /// <summary>
        /// key에 해당하는 int 타입의 환경설정 값을 반환, 파일로딩이 실패한 경우 defaultVal을 반환합니다.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static int GetInt32Value(string key, int defaultVal)
        {
            if (_config == null) return defaultVal;

            int val = defaultVal;

            try
            {
                // A missing key or non-numeric text is logged and defaultVal is returned. For
                // example, "abc" gives defaultVal.
                val = int.Parse(_config.AppSettings.Settings[key].Value);
            }
            catch (Exception ex)
            {
                LogUtil.Error("[AppoConfigManager.GetInt32Value] Key:{1} GetValue Error : {0}", ex, key);
            }

            return val;
        }

        /// <summary>
        /// key에 해당하는 short 타입의 환경설정 값을 반환, 파일로딩이 실패한 경우 defaultVal을 반환합니다.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static short GetInt16Value(string key, short defaultVal)
        {
            if (_config == null) return defaultVal;

            short val = defaultVal;

            try
            {
                // Values outside -32768..32767 fail to parse and fall back to defaultVal.
                val = short.Parse(_config.AppSettings.Settings[key].Value);
            }
            catch (Exception ex)
            {
                LogUtil.Error("[AppoConfigManager.GetInt32Value] GetValue Error : {0}", ex);
            }

            return val;
        }

        /// <summary>
        /// key에 해당하는 bool 타입의 환경설정 값을 반환, 파일로딩이 실패한 경우 defaultVal을 반환합니다.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public static bool GetBooleanValue(string key, bool defaultVal)
        {
            if (_config == null) return defaultVal;

            bool val = defaultVal;

            try
            {
                // bool.Parse accepts only "True" or "False", ignoring case; "1" or "yes" fall back
                // to defaultVal.
                val = bool.Parse(_config.AppSettings.Settings[key].Value);
            }
            catch (Exception ex)
            {
                LogUtil.Error("[AppoConfigManager.GetBooleanValue] GetValue Error : {0}", ex);
            }

            return val;
        }

        /// <summary>
        /// 명령한 Key 값에 value로 설정하고 파일을 Save 합니다.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetValue(string key, string value)
        {
            // Throws if Load has not succeeded or the key is not already in appSettings. New keys
            // are never added here.
            _config.AppSettings.Settings[key].Value = value;

            // Writes the whole configuration back to the mapped file on every call.
            _config.Save();
        }
    }
}
