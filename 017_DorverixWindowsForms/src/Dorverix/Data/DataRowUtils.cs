/*
 * Reads typed values out of ADO.NET DataRow columns with a caller-supplied fallback, and copies
 * matching columns between rows. Each getter returns the default when the row's table lacks the
 * named column or the cell is DBNull. Otherwise it casts the boxed cell straight to the target
 * type. DataRowIsActive is the gate for copying. Only GetInt32 also guards against a null or
 * detached row; the other getters dereference row.Table at once, so a null row throws
 * NullReferenceException there.
 */
using System;
using System.Data;

namespace Dorverix.Data
{
    public static class DataRowUtils
    {
        /// <summary>
        /// Returns false for a null row and for rows flagged Deleted or Detached, so callers can
        /// skip rows that were removed from a table or never added to one.
        /// </summary>
        public static bool DataRowIsActive(this DataRow row)
        {
            if (row == null)
            {
                return false;
            }
            if ((row.RowState & DataRowState.Deleted) == DataRowState.Deleted
                || (row.RowState & DataRowState.Detached) == DataRowState.Detached)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies cells by column name from srcRow into destRow and does nothing when the source is
        /// not active. Columns missing from the destination are skipped. DBNull source cells leave
        /// the destination's existing value in place rather than clearing it. A null destRow throws
        /// NullReferenceException as soon as the first column is visited.
        /// </summary>
        public static void DataRowCopy(this DataRow srcRow, ref DataRow destRow)
        {
            if (!DataRowIsActive(srcRow))
            {
                return;
            }
            foreach (DataColumn col in srcRow.Table.Columns)
            {
                string columnName = col.ColumnName;
                if (destRow.Table.Columns.Contains(columnName) &&
                    !srcRow.IsNull(columnName))
                {
                    destRow[columnName] = srcRow[columnName];
                }
            }
        }
        /// <summary>
        /// Returns defaultValue for a missing column or a DBNull cell. Otherwise the cell must
        /// already hold a string: the cast converts nothing, and a boxed int, for example, throws
        /// InvalidCastException.
        /// </summary>
        public static string GetString(this DataRow row, string column, string defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            string value = defaultValue;
            // For a detached row the read is wrapped in a BeginEdit/EndEdit pair; rows attached to
            // a table are read directly.
            if (row.RowState == DataRowState.Detached)
            {
                row.BeginEdit();
                value = row.IsNull(column) ? defaultValue : (string)row[column];
                row.EndEdit();
            }
            else
            {
                value = row.IsNull(column) ? defaultValue : (string)row[column];
            }
            return value;
        }

        /// <summary>
        /// Falls back to string.Empty, so a missing column and a DBNull cell both come back as "".
        /// </summary>
        public static string GetString(this DataRow row, string column)
        {
            return GetString(row, column, string.Empty);
        }

        /// <summary>
        /// Unlike GetString this is not an extension method, so it is called as
        /// DataRowUtils.GetBoolean(row, column, ...). The cell must hold a boxed bool.
        /// </summary>
        public static bool GetBoolean(DataRow row, string column, bool defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                return (bool)row[column];
            }
            return defaultValue;
        }

        public static bool GetBoolean(DataRow row, string column)
        {
            return GetBoolean(row, column, false);
        }

        /// <summary>
        /// Same pattern as the other getters; the cell must hold a boxed byte, so an Int32 value 3
        /// throws InvalidCastException instead of narrowing.
        /// </summary>
        public static byte GetByte(this DataRow row, string column, byte defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                return (byte)row[column];
            }
            return defaultValue;
        }

        public static byte GetByte(this DataRow row, string column)
        {
            return GetByte(row, column, 0);
        }

        public static short GetInt16(DataRow row, string column, short defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                // Unboxing needs the exact stored type: a column holding the Int32 value 5 throws
                // InvalidCastException here rather than yielding (short)5.
                return (short)row[column];
            }
            return defaultValue;
        }

        public static short GetInt16(DataRow row, string column)
        {
            return GetInt16(row, column, 0);
        }

        /// <summary>
        /// The only typed getter that accepts a null row and returns defaultValue for any detached
        /// row before looking at columns. A row made by NewRow but never added therefore always
        /// reads as the default here.
        /// </summary>
        public static int GetInt32(this DataRow row, string column, int defaultValue)
        {
            if (row == null)
            {
                return defaultValue;
            }
            if (row.RowState == DataRowState.Detached)
            {
                return defaultValue;
            }
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                // A bigint cell holding 7 is a boxed long and throws InvalidCastException rather
                // than converting to 7.
                return (int)row[column];
            }
            return defaultValue;
        }

        public static int GetInt32(this DataRow row, string column)
        {
            return GetInt32(row, column, 0);
        }

        public static long GetInt64(DataRow row, string column, long defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                return (long)row[column];
            }
            return defaultValue;
        }

        public static long GetInt64(DataRow row, string column)
        {
            return GetInt64(row, column, 0);
        }

        public static float GetSingle(DataRow row, string column, float defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                // Requires a boxed float; a double cell holding 1.5 throws InvalidCastException
                // rather than narrowing.
                return (float)row[column];
            }
            return defaultValue;
        }

        public static float GetSingle(DataRow row, string column)
        {
            return GetSingle(row, column, 0);
        }

        public static double GetDouble(DataRow row, string column, double defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                return (double)row[column];
            }
            return defaultValue;
        }

        public static double GetDouble(DataRow row, string column)
        {
            return GetDouble(row, column, 0);
        }

        /// <summary>
        /// Returns the boxed cell as is, with DBNull replaced by defaultValue. Callers see
        /// DBNull.Value only if they pass it as the default.
        /// </summary>
        public static object GetObject(DataRow row, string column, object defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
            {
                return defaultValue;
            }
            if (!row.IsNull(column))
            {
                return row[column];
            }
            return defaultValue;
        }
    }
}
