using System;
using System.Drawing;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.Windows.Forms
{
	#region BorderPaintEventArgs

	/// <summary>
	/// 테두리를 그리기 위한 이벤트 정보를 저장하는 클래스입니다.
	/// </summary>
	public class BorderPaintEventArgs : EventArgs
	{
		#region Field

		/// <summary>
		/// All values are fixed at construction and are read-only afterward. Graphics belongs to
		/// the caller. In SkinControl it is the off-screen buffer reused on every paint, so
		/// handlers must not dispose it. ClipRectangle there is the whole client area, not only the
		/// invalidated part.
		/// </summary>
		private Graphics m_graphics;
		private Rectangle m_clipRectangel;
		private SkinBorder m_border;
		private SkinBorderRound m_round;
		private bool m_isFillBackground;

		#endregion


		#region Property

		/// <summary>
		/// 테투리를 그리기 위한 <see cref="Graphics"/>를 가져옵니다.
		/// </summary>
		public Graphics Graphics
		{
			get { return this.m_graphics; }
		}

		/// <summary>
		/// 테주리를 그려질 클리핑 영역을 가져옵니다.
		/// </summary>
		public Rectangle ClipRectangle
		{
			get { return this.m_clipRectangel; }
		}

		/// <summary>
		/// 그려질 <see cref="SkinBorder"/>를 가져옵니다.
		/// </summary>
		public SkinBorder Border
		{
			get { return this.m_border; }
		}

		/// <summary>
		/// 그려질 <see cref="SkinBorderRound"/>를 가져옵니다.
		/// </summary>
		public SkinBorderRound Round
		{
			get { return this.m_round; }
		}

		/// <summary>
		/// Control의 Background를 그려진 Graphics에 채우기 할지 여부를 나타내는 값을 가져옵니다.
		/// </summary>
		public bool IsFillBackground
		{
			get { return this.m_isFillBackground; }
		}

		#endregion


		#region Constructor

		/// <summary>
		/// <see cref="BorderPaintEventArgs"/>의 새 인스턴스를 초기화 합니다.
		/// </summary>
		/// <param name="graphics">테투리를 그리기 위한 <see cref="Graphics"/>입니다.</param>
		/// <param name="clipRectangle">테투리를 그려질 클리핑 영역입니다.</param>
		/// <param name="border">그려질 <see cref="SkinBorder"/>입니다.</param>
		/// <param name="round">그려질 <see cref="SkinBorderRound"/>입니다.</param>
		/// <param name="isFillBackground">Control의 Background를 그려진 Graphics에 채우기 할지 여부를 나타내는 값입니다.</param>
		public BorderPaintEventArgs(Graphics graphics, Rectangle clipRectangle, SkinBorder border, SkinBorderRound round, bool isFillBackground)
		{
			this.m_graphics = graphics;
			this.m_clipRectangel = clipRectangle;
			this.m_border = border;
			this.m_round = round;
			this.m_isFillBackground = isFillBackground;
		}

		#endregion
	}

	#endregion

}
