/*
 * Snapshot of a transfer's progress. Percent is derived from TotalLength and TransmitLength, and
 * every other value is whatever the creator sets. FileTransmitBase fills only the total, the
 * transmitted count and the elapsed time.
 */
using System;

namespace Dorverix.CafeMessenger.Core.Net
{
    public class ProgressInfo
    {
        private long _len;
        private long _transLen;
        private long _transmitLen;
        private long _speed;
        private TimeSpan _elapsedTime;
        private TimeSpan _remainTime;
        public long TotalLength
        {
            get { return _len; }
            set { _len = value; }
        }

        public long TransmitLength
        {
            get { return _transmitLen; }
            set { _transmitLen = value; }
        }

        public int Percent
        {
            get
            {
                // Returns 0 when nothing has been sent or the total is 0, which also avoids
                // dividing by zero. Integer division truncates: 512 of 2048 bytes gives 25, and
                // 2047 of 2048 gives 99.
                if(TransmitLength == 0)
                {
                    return 0;
                }

                long p = 0;
                if (TotalLength == 0) return 0;

                p = (TransmitLength*100) / TotalLength;
                return (int)p;
            }
        }

        public long Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public TimeSpan ElapsedTime
        {
            get { return _elapsedTime; }
            set { _elapsedTime = value; }
        }

        public TimeSpan RemainTime
        {
            get { return _remainTime; }
            set { _remainTime = value; }
        }

        public override string ToString()
        {
            string str = String.Format("Persent: {0}%  Speed:{1}  Trnas: {2}",Percent, Speed, TransmitLength);
            return str;
        }
    }
}
