/*
 * A themed strip that clears its canvas to BackColor and otherwise draws only what its skin border
 * provides. Its colors follow the main theme. The constructor applies the current theme, and each
 * theme-change notification applies it again: inactive border colors come from the skin palette,
 * while the active border colors and the background are fixed dark values for DarkNight and
 * palette colors for any other theme. AutoSize, ForeColor, Text and BorderRound are hidden from
 * the designer and ignore assignments, and changing Orientation stores the value without a
 * repaint.
 */
using System; 
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Dorverix.Windows.Forms.Skin;
namespace Dorverix.Windows.Forms { 
	public class SkinExpandBar : SkinControl {

		private Orientation _orientation = Orientation.Vertical;
		/// <summary>
		/// 가로-세로 방향을 설정
		/// </summary>
		[Description("컨트롤이 가로 방향인지 아니면 세로 방향인지를 나타내는 값을 가져오거나 설정합니다")]
		[DefaultValue(typeof(Orientation), "Vertical")]
		public Orientation Orientation { 
			get { return _orientation; }
			set {
				if(_orientation != value) {
					_orientation = value;
				}
			}
		}

		public SkinExpandBar() {
			SetMainTheme(SkinUtil.MainTheme);
		}

		#region Synchronized Props

		/// <summary>
		/// 사이즈는 고정.
		/// </summary>
		[Browsable(false)]
		public override bool AutoSize {
			get { return false; }
			set { }
		}

		[Browsable(false)]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { }
		}

		[Browsable(false)]
		public override string Text {
			// Text always reads as empty.
			get { return string.Empty; }
			set { }
		}

		[Browsable(false)]
		public override SkinBorderRound BorderRound {
			get { return base.BorderRound; }
			set { }
		}
		#endregion

		#region Synchronized Event

		protected override void OnMainThemeChanged(object sender, EventArgs e) {
			SetMainTheme(SkinUtil.MainTheme);
		}

		private void SetMainTheme(MainTheme theme) {
			Border.Top.InactiveColor = SkinUtil.SkinColors.InactiveBorder;
			Border.Right.InactiveColor = SkinUtil.SkinColors.InactiveBorder;
			Border.Bottom.InactiveColor = SkinUtil.SkinColors.InactiveBorder;
			Border.Left.InactiveColor = SkinUtil.SkinColors.InactiveBorder;
			// Any theme other than DarkNight, including values not listed, falls through to the
			// palette colors.
			switch(theme) {
				case MainTheme.DarkNight:
					Border.Top.ActiveColor = Color.FromArgb(81, 82, 109);
					Border.Right.ActiveColor = Color.FromArgb(81, 82, 109);
					Border.Bottom.ActiveColor = Color.FromArgb(81, 82, 109);
					Border.Left.ActiveColor = Color.FromArgb(81, 82, 109);
					BackColor = Color.FromArgb(48, 49, 67);
					break;
				case MainTheme.Default:
				default:
					Border.Top.ActiveColor = SkinUtil.SkinColors.ActiveBorder;
					Border.Right.ActiveColor = SkinUtil.SkinColors.ActiveBorder;
					Border.Bottom.ActiveColor = SkinUtil.SkinColors.ActiveBorder;
					Border.Left.ActiveColor = SkinUtil.SkinColors.ActiveBorder;
					BackColor = SkinUtil.SkinColors.Control;
					break;
			}
		}

		protected override void OnPaintCanvas(PaintEventArgs e) {
			base.OnPaintCanvas(e);
			// Clearing after the base call paints over anything the base drew on the canvas.
			e.Graphics.Clear(BackColor);
		}
		#endregion
	}
}
