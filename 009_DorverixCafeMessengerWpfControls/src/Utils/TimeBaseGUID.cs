/*
 * Makes 64-bit ids that pack the local date and time down to the millisecond, plus a counter
 * within that millisecond. DecodingGUID can turn an id back into its timestamp. GetUniqueId and
 * GetSubId share the static time and subId under one lock, so ids from concurrent callers come
 * from one sequence.
 */
using System;
namespace Dorverix.CafeMessenger.WpfControls.Utils {
    public class TimeBaseGUID {
        private static int subId = 0;
        private static long bz = 0;
        public static long CurGUID {
            get { return TimeBaseGUID.bz; }
            private set { TimeBaseGUID.bz = value; }
        }

        /// <summary>
        /// Every read creates a new id and stores it, and CurGUID then returns that id, or 0 if
        /// none has been made yet.
        /// </summary>
        public static long NewGUID {
            get {
                CurGUID = GetUniqueId();
                return CurGUID;
            }
        }

        static DateTime time = DateTime.Now;
        static object _subIdLocker = new object();

        /// <summary>
        /// The counter rises while calls land in the same millisecond as time, and it caps at
        /// 0x7FFFF to fit 19 bits. A new millisecond moves time forward and restarts the counter at
        /// 1.
        /// </summary>
        private static int GetSubId() {
            DateTime now;
            lock (_subIdLocker) {
                now = DateTime.Now;
                if (subId + 1 < 0x80000 && //0x80000 -> 1000000000000000000 / 2 ^ 19 -> max subid = 2 ^ 19 - 1 
                    now.Year == time.Year &&
                    now.Month == time.Month &&
                    now.Day == time.Day &&
                    now.Hour == time.Hour &&
                    now.Minute == time.Minute &&
                    now.Second == time.Second &&
                    now.Millisecond == time.Millisecond) {
                    subId++;
                } else {
                    time = now;
                    subId = 1;
                }
            }
            return subId;
        }

        private static long GetUniqueId() {
            lock (_subIdLocker) {
                long newId = 0;
                int sub = GetSubId();
                // It reads time, not DateTime.Now, so the timestamp is the one that GetSubId
                // matched or set. Monitor locks are reentrant, so the nested lock does not
                // deadlock.
                DateTime now = time;
                // Layout from the top: year-2000, month in 4 bits, day-1 in 5, hour 5, minute 6,
                // second 6, ms 10, sub 19. For example, 2001-01-01 00:00:00.000 with sub 1 gives
                // 17<<51 plus 1, which is 38280596832649217.
                newId = now.Year - 2000;
                newId <<= 4;
                newId += now.Month;
                newId <<= 5;
                newId += now.Day - 1;
                newId <<= 5;
                newId += now.Hour;
                newId <<= 6;
                newId += now.Minute;
                newId <<= 6;
                newId += now.Second;
                newId <<= 10;
                newId += now.Millisecond;
                newId <<= 19;
                newId += sub;

                return newId;
            }
        }

        /// <summary>
        /// Reverses GetUniqueId's shifts and masks and throws away the sub id. Fields out of range,
        /// or a date DateTime rejects (such as Feb 30 or hour 24), make it return
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime DecodingGUID(long guid) {
            int subId = (int)guid & 0x07FFFF;
            guid >>= 19;
            int milSec = (int)guid & 0x03FF;
            guid >>= 10;
            int sec = (int)guid & 0x3F;
            guid >>= 6;
            int min = (int)guid & 0x3F;
            guid >>= 6;
            int hour = (int)guid & 0x1F;
            guid >>= 5;
            int day = (int)guid & 0x1F;
            day++;
            guid >>= 5;
            int month = (int)guid & 0x0F;
            guid >>= 4;
            int year = (int)guid & 0xFF;
            year += 2000;

            DateTime dt = DateTime.MinValue;
            try {
                if (month >= 1 && month <= 12 &&
                    day >= 1 && day <= 32 &&
                    hour >= 0 && hour <= 24 &&
                    min >= 0 && min <= 60 &&
                    sec >= 0 && sec <= 60 &&
                    milSec >= 0 && milSec <= 999) {
                    dt = new DateTime(year, month, day, hour, min, sec, milSec);
                }
            } catch {
            }
            return dt;
        }
    }
}
