using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
	#region AnimateSkinForm

	/// <summary>
	/// <see cref="SkinForm"/>에 Animate Effect를 추가한 Form입니다.
	/// </summary>
	public class AnimateSkinForm : SkinForm
	{
		#region Field

		/// <summary>
		/// The slide only runs in OnLoad, and only when UseAnimateEffect is true and DestLocation
		/// is not (0, 0).
		/// </summary>
		private WM.AnimateFlag m_animateFlag = WM.AnimateFlag.AW_SLIDE | WM.AnimateFlag.AW_HOR_POSITIVE;
		private bool m_useAnimateEffect = false;
		private int m_animateTime = 200;
		private Point m_destLocation = new Point(0, 0);

		#endregion

		#region Property

		/// <summary>
		/// <seealso cref="WM.AnimateFlag"/>를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(WM.AnimateFlag), "AW_SLIDE | AW_HOR_POSITIVE")]
		public WM.AnimateFlag AnimateFlag
		{
			get { return this.m_animateFlag; }
			set { this.m_animateFlag = value; }
		}

		/// <summary>
		/// Animate Effect를 사용할 지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("Animate Effect를 사용할 지 여부를 가져오거나 설정합니다.")]
		public bool UseAnimateEffect
		{
			get { return this.m_useAnimateEffect; }
			set { this.m_useAnimateEffect = value; }
		}

		/// <summary>
		/// Animate Effect 시간을 가져오거나 설정합니다.
		/// 단위 밀리초
		/// 기본값 200
		/// </summary>
		[DefaultValue(200)]
		[Description("Animate Effect 시간을 가져오거나 설정합니다. 단위 밀리초, 기본값 200")]
		public int AnimateTime
		{
			get { return this.m_animateTime; }
			set { this.m_animateTime = value; }
		}

		/// <summary>
		/// Animate Effect 대상 위치를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(Point), "(0, 0)")]
		[Description("Animate Effect 대상 위치를 가져오거나 설정합니다.")]
		public Point DestLocation
		{
			get { return this.m_destLocation; }
			set { this.m_destLocation = value; }
		}

		#endregion

		#region Override Method
		/// <summary>
		/// Location is set before AnimateWindow reveals the form, so the slide ends at
		/// DestLocation. Point.IsEmpty is true only for (0, 0), so a DestLocation of (0, 0) turns
		/// the effect off even when UseAnimateEffect is true.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Animate Effect가 활성화 상태면
			if (this.m_useAnimateEffect && !this.m_destLocation.IsEmpty)
			{
				// 위치 설정 후 Animate Effect 시작
				this.Location = this.m_destLocation;
				// The flag enum is passed as its raw integer value, and AnimateTime is passed in
				// milliseconds.
				Win32.AnimateWindow(this.Handle, this.m_animateTime, (int)this.m_animateFlag);
			}
		}

		#endregion
	}

	#endregion
}
