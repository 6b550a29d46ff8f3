using System;
using System.Windows.Forms;
using System.Data;

namespace Gallatia.Windows.Forms
{
	/// <summary>
	/// 리포트 스타일에서 열 크기 지동 조절 시 Callback 이벤트를 처리함
	/// </summary>
	public class SmartMeasureColumnWidthArgs : EventArgs
	{
		private DataRow row;
		private SmartColumnHeader column;
		private int width;
		private int index;

		/// <summary>
		/// 행 DataRow를 반환합니다.
		/// </summary>
		public DataRow Row { get { return row; } }

		/// <summary>
		/// 현재 열에 대한 SmartColumnHeader 객체를 반환합니다.
		/// </summary>
		public SmartColumnHeader ColumnHeader { get { return column; } }

		/// <summary>
		/// 열의 너비를 설정합니다. 반드시 자식 컨트롤의 폭으로 Width를 측정해야 합니다.
		/// </summary>
		public int Width { internal get { return width; } set { width = value + 6; } }

		/// <summary>
		/// 현재 콜백이 호출된 열의 인덱스를 반환합니다.
		/// </summary>
		public int Index { get { return index;} }

		/// <summary>
		/// Width starts at 0 until a handler sets it.
		/// </summary>
		public SmartMeasureColumnWidthArgs(SmartColumnHeader column, DataRow row, int index)  : base()
		{
			this.column = column;
			this.row    = row;
			this.index  = index;
		}
	}
}
