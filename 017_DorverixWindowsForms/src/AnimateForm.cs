/*
 * A form that can play an open and a close effect by passing its window handle, AnimateTime and a
 * flag set to Win32.AnimateWindow, and that closes when Escape is pressed. The opening effect
 * plays only if UseAnimateEffect is on and DestLocation is nonzero; the closing effect needs only
 * UseAnimateEffect.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.Windows.Forms
{
	public class AnimateForm : Form
	{
		/// <summary>
		/// These initial values match the DefaultValue attributes on AnimateFlag and
		/// CloseAnimateFlag.
		/// </summary>
		WM.AnimateFlag _animateFlag = WM.AnimateFlag.AW_SLIDE | WM.AnimateFlag.AW_HOR_POSITIVE;
		WM.AnimateFlag _closeAnimateFlag = WM.AnimateFlag.AW_SLIDE | WM.AnimateFlag.AW_HOR_NEGATIVE;
		int _animateTime = 200;
		bool _useAnimateEffect;
		Point _destLocation = new Point(0, 0);

		/// <summary>
		/// Animate Effect 종류를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(WM.AnimateFlag), "AW_SLIDE | AW_HOR_POSITIVE")]
		public WM.AnimateFlag AnimateFlag
		{
			get { return _animateFlag; }
			set { _animateFlag = value; }
		}
		/// <summary>
		/// Animate Effect 종류를 가져오거나 설정합니다.

		/// </summary>
		[DefaultValue(typeof(WM.AnimateFlag), "AW_SLIDE | AW_HOR_NEGATIVE")]
		public WM.AnimateFlag CloseAnimateFlag
		{
			get { return _closeAnimateFlag; }
			set { _closeAnimateFlag = value; }
		}
		/// <summary>
		/// Animate Effect를 사용할 지 여부를 가져오거나 설정합니다.

		/// </summary>
		[Description("Animate Effect를 사용할 지 여부를 가져오거나 설정합니다.")]
		public bool UseAnimateEffect
		{
			get { return _useAnimateEffect; }
			set { _useAnimateEffect = value; }
		}
		/// <summary>
		/// Animate Effect 시간을 가져오거나 설정합니다.
		/// 단위 밀리초, 기본값 200
		/// </summary>
		[Description("Animate Effect 시간을 가져오거나 설정합니다. 단위 밀리초, 기본값 200")]
		[DefaultValue(200)]
		public int AnimateTime
		{
			get { return _animateTime; }
			set { _animateTime = value; }
		}
		/// <summary>
		/// Animate Effect 대상 위치를 가져오거나 설정합니다.
		/// </summary>
		[Description("Animate Effect 대상 위치를 가져오거나 설정합니다.")]
		[DefaultValue(typeof(Point), "(0, 0)")]
		public Point DestLocation
		{
			get { return _destLocation; }
			set { _destLocation = value; }
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Point.IsEmpty is true only for (0, 0), so a form with DestLocation left at the
			// origin opens without the effect.
			if (_useAnimateEffect && !_destLocation.IsEmpty)
			{
				// The form is moved to DestLocation before the effect, so the effect plays at that
				// position.
				this.Location = _destLocation;
				Win32.AnimateWindow(this.Handle, _animateTime, (int)_animateFlag);
			}
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			if (_useAnimateEffect)
			{
				Win32.AnimateWindow(this.Handle, _animateTime, (int)_closeAnimateFlag);
			}
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The Escape check runs first, but the key still goes on to the base handler
			// afterwards.
			InternalProcessEscapeKey(ref msg, keyData);
			return base.ProcessCmdKey(ref msg, keyData);
		}
		protected virtual void InternalProcessEscapeKey(ref Message msg, Keys keyData)
		{
			// This is an exact match, so Shift+Escape or Ctrl+Escape does not close the form.
			if (keyData == Keys.Escape)
			{
				this.Close();
			}
		}
	}
}
