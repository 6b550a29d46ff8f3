using System;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// Find out where the mouse pointer is over the <see cref="SmartListBox"/> control.
    /// </summary>
    public class SmartListBoxHitTestInfo
    {
        private DataRow _row;

        private int _rowIndex = -1;
        private int _columnIndex = -1;

        private bool _isColumnHeader;
        private bool _isCheckBox;
        private bool _isColumnOver;
        private bool _isRowIndexOver;

        public DataRow Row
        {
            get { return _row; }

            // Only code inside this assembly fills in the result.
            internal set { _row = value; }
        }

        public int RowIndex
        {
            get { return _rowIndex; }

            internal set { _rowIndex = value; }
        }

        public int ColumnIndex
        {
            get { return _columnIndex; }

            internal set { _columnIndex = value; }
        }

        public bool IsColumnHeader
        {
            get { return _isColumnHeader; }

            internal set { _isColumnHeader = value; }
        }

        public bool IsCheckBox
        {
            get { return _isCheckBox; }

            internal set { _isCheckBox = value; }
        }

        public bool IsColumnOver
        {
            get { return _isColumnOver; }

            internal set { _isColumnOver = value; }
        }

        internal bool IsRowIndexOver
        {
            get { return _isRowIndexOver; }

            set { _isRowIndexOver = value; }
        }

        /// <summary>
        /// Used together with IsRowIndexOver and not included in ToString.
        /// </summary>
        internal int OverRowIndex { get; set; }

        internal SmartListBoxHitTestInfo()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartListBoxHitTestInfo"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="colIndex">Index of the col.</param>
        /// <param name="isColumnHeader">if set to <c>true</c> [is column header].</param>
        /// <param name="isCheckBox">if set to <c>true</c> [is check box].</param>
        /// <param name="isColumnOver">if set to <c>true</c> [is mouse over a column header].</param>
        public SmartListBoxHitTestInfo(DataRow row, int rowIndex, int colIndex, bool isColumnHeader, bool isCheckBox, bool isColumnOver)
        {
            _row = row;
            _rowIndex = rowIndex;
            _columnIndex = colIndex;
            _isColumnHeader = isColumnHeader;
            _isCheckBox = isCheckBox;
            _isColumnOver = isColumnOver;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("(");

            builder.Append("RowIndex: " + RowIndex);
            builder.Append(", ColumnIndex: " + ColumnIndex);
            builder.Append(", IsColumnHeader: " + IsColumnHeader);
            builder.Append(", IsCheckBox: " + IsCheckBox);
            builder.Append(", IsColumnOver: " + IsColumnOver);

            builder.Append(")");

            return builder.ToString();
        }
    }
}
