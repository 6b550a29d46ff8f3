/*
 * Packs the local clock time, to the millisecond, and a per-millisecond counter into a 64-bit id,
 * and unpacks such an id back into a DateTime. NewGUID runs GetUniqueId under a lock and keeps the
 * result in CurGUID. DecodingGUID strips the counter bits, then reads the time fields in reverse
 * order.
 */
namespace Dorverix.CafeMessenger
{
    using System;

    public class TimeBaseGUID
    {
        public static long CurGUID { get; private set; }
        /// <summary>
        /// Every read makes a new id, so two reads give different values.
        /// </summary>
        public static long NewGUID { get { CurGUID = GetUniqueId(); return CurGUID; } }
        private static DateTime _time = DateTime.Now;
        private static int subId;
        private static object _uniqueLocker = new object();

        #region 获取unique id

        /// <summary>
        ///获取64位唯一Key
        /// </summary>
        private static long GetUniqueId()
        {
            // The lock keeps the millisecond comparison and the subId update together, so concurrent
            // callers never get the same value.
            lock (_uniqueLocker)
            {
                long guid = 0;
                var time = DateTime.Now;
                // A second call in the same millisecond gets subId 2, and a call in a new
                // millisecond restarts at 1.
                if (time.Ticks / TimeSpan.TicksPerMillisecond == _time.Ticks / TimeSpan.TicksPerMillisecond)
                {
                    subId++;
                }
                else
                {
                    subId = 1;
                }

                // The counter fills 19 bits, so at 0x80000 the time moves 50 years ahead and the
                // year field differs from this millisecond's ids.
                if (subId >= 0x80000)
                {
                    time = time.AddYears(50);
                    subId = 1;
                }
                // From high to low bits: years since 2000, month, day minus one, hour, minute,
                // second, millisecond, counter.
                guid = time.Year - 2000;
                guid = (guid << 4) + time.Month;
                guid = (guid << 5) + (time.Day - 1);
                guid = (guid << 5) + time.Hour;
                guid = (guid << 6) + time.Minute;
                guid = (guid << 6) + time.Second;
                guid = (guid << 10) + time.Millisecond;
                guid = (guid << 19) + subId;
                // Keeping the shifted time makes the next call see a new millisecond and reset
                // subId.
                _time = time;
                return guid;
            }
        }

        public static DateTime DecodingGUID (long guid)
        {
            guid = (guid >> 19);
            var milsec = (int)(guid & 0x03FF);
            guid = (guid >> 10);
            int sec = (int)(guid & 0x3F);
            guid = (guid >> 6);
            int min = (int)(guid & 0x3F);
            guid = (guid >> 6);
            int hour = (int)(guid & 0x1F);
            guid = (guid >> 5);
            int day = (int)(guid & 0x1F) + 1;
            guid = (guid >> 5);
            int month = (int)(guid & 0x0F);
            guid = (guid >> 4);
            int year = (int)(guid & 0xFF);
            year = year + 2000;
            var dateTime = DateTime.MinValue;
            try
            {
                // Out-of-range fields, or a date DateTime rejects, return DateTime.MinValue.
                if (((month >= 1 && month <= 12) && (day >= 1 && day <= 32) && (hour >= 0 && hour <= 24) && (min >= 0 && min <= 60) && (sec >= 0 && sec <= 60) && (milsec >= 0 && milsec <= 999)))
                {
                    dateTime = new DateTime(year, month, day, hour, min, sec, milsec);
                }
            }
            catch (Exception)
            {
            }
            return dateTime;
        }

        #endregion
    }
}
