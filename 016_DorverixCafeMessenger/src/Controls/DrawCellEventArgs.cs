/*
 * Carries one data row and a column name to a cell-drawing handler, which can set Text to the
 * string it wants shown.
 */
using System;
using System.Data;

namespace Dorverix.CafeMessenger.Controls {

    sealed class DrawCellEventArgs : EventArgs {

        public DataRow Row { get; private set; }
        public string ColumnName { get; private set; }
        public string Text { get; set; }

        public DrawCellEventArgs(DataRow row, string colName) {
            this.Row = row;
            this.ColumnName = colName;
        }
    }
}
