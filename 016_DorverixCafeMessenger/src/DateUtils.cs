/*
 * Formats a DateTime with the fixed 24-hour pattern year-month-day hour:minute:second used for
 * chat timestamps.
 */
using System;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 변환을 위한 util Class
    /// </summary>
    public class DateUtils
    {
        public const string DATE_TIME_CHAT_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public static string DateToChatTimeString(DateTime date)
        {
            return date.ToString(DATE_TIME_CHAT_FORMAT);
        }
    }
}
