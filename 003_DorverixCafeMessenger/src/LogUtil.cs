/*
 * Builds one file logger the first time DLog is read, passing the application's startup folder,
 * and returns that same instance on every later read.
 */
namespace Dorverix.CafeMessenger
{
	using System.Windows.Forms;
	using Cafe.Lib.Logger;
	using Cafe.Lib.Logger.Enums;
	using Cafe.Lib.Logger.Info;

	internal class LogUtil
	{
		private static ILogger _dLog;
		internal static ILogger DLog
		{
			get
			{
				if (_dLog == null)
				{
					LogSettingInfo info = new LogSettingInfo(LoggerType.File, Application.StartupPath, "Log", "ClientCore");
					_dLog = LogManager.GetLogger(info);
				}

				return _dLog;
			}
		}
	}
}
