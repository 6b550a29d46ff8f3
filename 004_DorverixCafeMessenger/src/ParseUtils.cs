/*
 * Converts any object to a string or primitive through the text of its ToString result, returning
 * a caller-chosen default when the input is null or that text does not parse. Each one-argument
 * overload delegates to its two-argument twin with a fixed default: an empty string, zero or
 * false.
 */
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
        /// Null, unparsable or out-of-range input gives defaultVal.
        /// </summary>
        public static byte ParseToByte(object src, byte defaultVal)
        {
            if (src == null) return defaultVal;
            // For example, "300" does not fit a byte, so the result is defaultVal.
            byte parsed;
            return Byte.TryParse(src.ToString(), out parsed) ? parsed : defaultVal;
        }

        public static short ParseToInt16(object src)
        {
            return ParseToInt16(src, 0);
        }

        public static short ParseToInt16(object src, short defaultVal)
        {
            if (src == null) return defaultVal;
            short parsed;
            // Text out of the short range, such as "70000", fails TryParse and gives defaultVal,
            // as do null and non-numeric text.
            return Int16.TryParse(src.ToString(), out parsed) ? parsed : defaultVal;
        }

        public static int ParseToInt32(object src)
        {
            return ParseToInt32(src, 0);
        }

        public static int ParseToInt32(object src, int defaultVal)
        {
            if (src == null) return defaultVal;
            int parsed;
            // TryParse uses the integer number style of the current culture, so surrounding
            // whitespace and a leading sign are accepted: " -5 " gives -5.
            return Int32.TryParse(src.ToString(), out parsed) ? parsed : defaultVal;
        }

        public static long ParseToInt64(object src)
        {
            return ParseToInt64(src, 0);
        }

        public static long ParseToInt64(object src, long defaultVal)
        {
            if (src == null) return defaultVal;
            long parsed;
            return Int64.TryParse(src.ToString(), out parsed) ? parsed : defaultVal;
        }

        public static bool ParseToBool(object src)
        {
            return ParseToBool(src, false);
        }

        /// <summary>
        /// Integer text is tried before "true"/"false" text, so a numeric string is never read as a
        /// Boolean word.
        /// </summary>
        public static bool ParseToBool(object src, bool defaultVal)
        {
            if (src == null) return defaultVal;

            int val = 0;
            bool parsed;
            if(int.TryParse(src.ToString(), out val))
            {
                // Only positive numbers are true: "2" gives true, while "0" and "-1" give false.
                // DataTableUtils.GetBoolean instead treats any nonzero value as true.
                return val > 0;
            }
            else if (Boolean.TryParse(src.ToString(), out parsed))
            {
                // Reached only for non-integer text that Boolean.TryParse accepts, which ignores
                // case, so "TRUE" gives true.
                return parsed;
            }
            else
            {
                return defaultVal;
            }
        }
    }
}
