using System;
using System.Data;

namespace Dorverix.CafeMessenger
{
    public class DataTableUtils
    {
        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        public static void SetInt64(DataRow row, DataColumn column, string value)
        {
            // Writes by column name, so the column must belong to the row's table under the same
            // name.
            row[column.ColumnName] = GetInt64(column, value);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static void SetInt64(DataRow row, DataColumn column, string value, bool isDefaultIsNull)
        {
            row[column.ColumnName] = GetInt64(column, value, isDefaultIsNull);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        public static void SetInt32(DataRow row, DataColumn column, string value)
        {
            row[column.ColumnName] = GetInt32(column, value);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static void SetInt32(DataRow row, DataColumn column, string value, bool isDefaultIsNull)
        {
            row[column.ColumnName] = GetInt32(column, value, isDefaultIsNull);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        public static void SetInt16(DataRow row, DataColumn column, string value)
        {
            row[column.ColumnName] = GetInt16(column, value);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static void SetInt16(DataRow row, DataColumn column, string value, bool isDefaultIsNull)
        {
            row[column.ColumnName] = GetInt16(column, value, isDefaultIsNull);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        public static void SetByte(DataRow row, DataColumn column, string value)
        {
            row[column.ColumnName] = GetByte(column, value);
        }
        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static void SetByte(DataRow row, DataColumn column, string value, bool isDefaultIsNull)
        {
            row[column.ColumnName] = GetByte(column, value, isDefaultIsNull);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        public static void SetBoolean(DataRow row, DataColumn column, string value)
        {
            row[column.ColumnName] = GetBoolean(column, value);
        }

        /// <summary>
        /// Column에 해당하는 타입으로 문자열을 변환하여 설정한다.
        /// </summary>
        /// <param name="row">입력할 DataRow</param>
        /// <param name="column">입력될 DataColumn</param>
        /// <param name="value">입력할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static void SetBoolean(DataRow row, DataColumn column, string value, bool isDefaultIsNull)
        {
            row[column.ColumnName] = GetBoolean(column, value, isDefaultIsNull);
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        /// <returns></returns>
        public static Int64 GetInt64(DataColumn column, string value, bool isDefaultIsNull)
        {
            // Null, empty or unparsable text gives 0 when isDefaultIsNull is true, otherwise the
            // column default, which must already hold an Int64 or the cast throws.
            if (string.IsNullOrEmpty(value))
            {
                if (isDefaultIsNull) return 0;
                else return (Int64)column.DefaultValue;
            }
            else
            {
                Int64 ret;
                if (Int64.TryParse(value, out ret)) return ret;
                else
                {
                    if (isDefaultIsNull) return 0;
                    else return (Int64)column.DefaultValue;
                }
            }
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <returns></returns>
        public static Int64 GetInt64(DataColumn column, string value)
        {
            // A column with no default holds DBNull, so the fallback becomes 0 instead of an
            // invalid cast.
            return GetInt64(column, value, Convert.IsDBNull(column.DefaultValue));
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        /// <returns></returns>
        public static Int32 GetInt32(DataColumn column, string value, bool isDefaultIsNull)
        {
            // The column default must already be boxed as Int32; a default of another numeric type
            // throws on unboxing.
            if (string.IsNullOrEmpty(value))
            {
                if (isDefaultIsNull) return 0;
                else return (Int32)column.DefaultValue;
            }
            else
            {
                Int32 ret;
                if (Int32.TryParse(value, out ret)) return ret;
                else
                {
                    if (isDefaultIsNull) return 0;
                    else return (Int32)column.DefaultValue;
                }
            }
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <returns></returns>
        public static Int32 GetInt32(DataColumn column, string value)
        {
            return GetInt32(column, value, Convert.IsDBNull(column.DefaultValue));
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static Int16 GetInt16(DataColumn column, string value, bool isDefaultIsNull)
        {
            // Same rules as the Int64 form, with the default boxed as Int16.
            if (string.IsNullOrEmpty(value))
            {
                if (isDefaultIsNull) return 0;
                else return (Int16)column.DefaultValue;
            }
            else
            {
                Int16 ret;
                if (Int16.TryParse(value, out ret)) return ret;
                else
                {
                    if (isDefaultIsNull) return 0;
                    else return (Int16)column.DefaultValue;
                }
            }
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        public static Int16 GetInt16(DataColumn column, string value)
        {
            return GetInt16(column, value, Convert.IsDBNull(column.DefaultValue));
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static Byte GetByte(DataColumn column, string value, bool isDefaultIsNull)
        {
            // Same rules as the Int64 form; out-of-range text such as "256" falls back like
            // unparsable text.
            if (string.IsNullOrEmpty(value))
            {
                if (isDefaultIsNull) return 0;
                else return (Byte)column.DefaultValue;
            }
            else
            {
                Byte ret;
                if (Byte.TryParse(value, out ret)) return ret;
                else
                {
                    if (isDefaultIsNull) return 0;
                    else return (Byte)column.DefaultValue;
                }
            }
        }

        /// <summary>
        /// 해당 문자열에 해당하는 정수 반환. defaultValue가 null 일 경우 0
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <returns></returns>
        public static Byte GetByte(DataColumn column, string value)
        {
            return GetByte(column, value, Convert.IsDBNull(column.DefaultValue));
        }

        /// <summary>
        /// 해당 문자열이 true인지 반환. defaultValue가 null 일 경우 false
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        /// <param name="isDefaultIsNull">defaultValue가 null일 경우 설정할 값</param>
        public static bool GetBoolean(DataColumn column, string value, bool isDefaultIsNull)
        {
            // Empty text gives false or the column default, which must be boxed as bool.
            if (string.IsNullOrEmpty(value))
            {
                if (isDefaultIsNull) return false;
                else return (bool)column.DefaultValue;
            }
            else
            {
                int intBool;
                bool bStrBool;
                // Any non-zero integer is true here, including negatives, unlike ParseToBool where
                // only positives are true.
                if (int.TryParse(value, out intBool)) return (intBool != 0);
                else if (bool.TryParse(value, out bStrBool)) return bStrBool;
                else
                {
                    if (isDefaultIsNull) return false;
                    else return (bool)column.DefaultValue;
                }
            }
        }

        /// <summary>
        /// 해당 문자열이 true인지 반환. defaultValue가 null 일 경우 false
        /// </summary>
        /// <param name="column">반환할 정수에 해당하는 DataColumn</param>
        /// <param name="value">변환할 값</param>
        public static bool GetBoolean(DataColumn column, string value)
        {
            return GetBoolean(column, value, Convert.IsDBNull(column.DefaultValue));
        }

        /// <summary>
        /// Looks the row up in the table by primary key; refRow gets the stored row or null.
        /// </summary>
        public static bool IsContainDataRow(DataTable table, DataRow row, ref DataRow refRow)
        {
            bool isResult = false;

            DataColumn[] keys = table.PrimaryKey;
            // Without a primary key no match can be found, and refRow is left as it was.
            if (keys.Length == 0) return false;

            if (keys.Length == 1)
            {
                // A single-column key is passed as one value; a compound key needs an array in key
                // column order.
                isResult = table.Rows.Contains(row[keys[0].ColumnName]);
                refRow = isResult ? table.Rows.Find(row[keys[0].ColumnName]) : null;
            }
            else
            {
                object[] keyValues = new object[keys.Length];
                int index = 0;
                foreach(DataColumn key in keys)
                {
                    // Key values are taken from the row by column name, so the row may come from
                    // another table with the same key column names.
                    keyValues[index++] = row[key.ColumnName];
                }
                isResult = table.Rows.Contains(keyValues);
                refRow = isResult ? table.Rows.Find(keyValues) : null;
            }

            return isResult;
        }
    }
}
