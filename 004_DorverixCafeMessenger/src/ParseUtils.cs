using System;

namespace Dorverix.CafeMessenger
{
    public class ParseUtils
    {
        public static string ParseToString(object src)
        {
            return ParseToString(src, String.Empty);
        }

        public static string ParseToString(object src, string defaultVal)
        {
            if (src == null) return defaultVal;
            return src.ToString();
        }

        public static byte ParseToByte(object src)
        {
            return ParseToByte(src, 0);
        }

        /// <summary>
        /// Null, unparsable or out-of-range input: TryParse writes 0 into defaultVal on failure, so
        /// the default is returned only for null.
        /// </summary>
        public static byte ParseToByte(object src, byte defaultVal)
        {
            if (src == null) return defaultVal;
            // For example, "300" does not fit a byte, so the result is 0, not defaultVal.
            Byte.TryParse(src.ToString(), out defaultVal);
            return defaultVal;
        }

        public static short ParseToInt16(object src)
        {
            return ParseToInt16(src, 0);
        }

        public static short ParseToInt16(object src, short defaultVal)
        {
            if (src == null) return defaultVal;
            Int16.TryParse(src.ToString(), out defaultVal);
            return defaultVal;
        }

        public static int ParseToInt32(object src)
        {
            return ParseToInt32(src, 0);
        }

        public static int ParseToInt32(object src, int defaultVal)
        {
            if (src == null) return defaultVal;
            Int32.TryParse(src.ToString(), out defaultVal);
            return defaultVal;
        }

        public static long ParseToInt64(object src)
        {
            return ParseToInt64(src, 0);
        }

        public static long ParseToInt64(object src, long defaultVal)
        {
            if (src == null) return defaultVal;
            Int64.TryParse(src.ToString(), out defaultVal);
            return defaultVal;
        }

        public static bool ParseToBool(object src)
        {
            return ParseToBool(src, false);
        }

        public static bool ParseToBool(object src, bool defaultVal)
        {
            if (src == null) return defaultVal;

            // Numbers are tried first: any positive integer is true, zero or negative is false,
            // e.g. "2" is true and "-1" is false.
            int val = 0;
            if(int.TryParse(src.ToString(), out val))
            {
                return val > 0;
            }
            else if (Boolean.TryParse(src.ToString(), out defaultVal))
            {
                return defaultVal;
            }
            else
            {
                return defaultVal;
            }
        }
    }
}
