/*
 * A borderless splash form, sized to its background image, that shows one tip image and closes
 * itself after ViewTime seconds, or at once when clicked. OnLoad loads the tip chosen by Tips and
 * TipIndex into picTip and starts a close timer. When that timer fires, either a second timer
 * fades the form out over ten 100 ms steps or the form closes directly. Every close path goes
 * through InternalClose, which stops and disposes both timers and sets DialogResult to OK.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
	/// <summary>
	/// Splash 처럼 처리하고 Form 
	/// </summary>
	internal class frmSplash : System.Windows.Forms.Form
	{
		#region [ Constructor ]
		/// <summary>
		/// Default display time, in seconds.
		/// </summary>
		private const int DefaultViewTime = 1;

		private System.Windows.Forms.Timer _closeTimer;
		private System.Windows.Forms.Timer _animateTimer;

		/// <summary>
		/// ViewTime Property 설정과 생성자.
		/// </summary>
		/// <param name="parentLocation"></param>
		internal frmSplash(Point parentLocation)
		{
			InitializeComponent();

			// The form takes the background image's size when that image exists; otherwise the
			// designer size stays.
			this.BackgroundImage = ResManager.GetControlImage("splash_tip_background", false);
			if (this.BackgroundImage != null)
				this.Size = this.BackgroundImage.Size;

			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		}
		#endregion

		#region [ Solid Property ]
		/// <summary>
		/// 화면에 Splash 상태로 보여지는 시간.
		/// </summary>
		public int ViewTime
		{
			get { return _viewTime; }
			set
			{
				// Values outside 1 to 10 seconds are ignored and the previous value is kept.
				if (value < 1) return; // 1보다는 크거나 같아야 함.
				if (value > 10) return; // 10보다는 작거나 같아야 함.

				if (_viewTime != value)
				{
					_viewTime = value;
					OnViewTimeChanged();
				}
			}
		}
		private int _viewTime = DefaultViewTime;

		public bool UseFadeOut
		{
			get { return _useFadeOut; }
			set
			{
				if (_useFadeOut != value) _useFadeOut = value;
			}
		}
		private bool _useFadeOut = true;
		#endregion

		#region [ Tip ]
		/// <summary>
		/// The list is created on first access, so Tips never returns null.
		/// </summary>
		public List<string> Tips
		{
			get
			{
				if (_tips == null)
					_tips = new List<string>();

				return _tips;
			}
		}
		private List<string> _tips;

		public int TipIndex
		{
			get { return _tipIndex; }
			set
			{
				if (value < 0) return;
				// TipIndex can only be set after Tips is filled; out-of-range values, including
				// any value while Tips is empty, are ignored.
				if (value > Tips.Count - 1) return;

				if (_tipIndex != value)
				{
					_tipIndex = value;
					TipIndexChanged();
				}
			}
		}
		private int _tipIndex;
		
		private string TipName
		{
			get
			{				
				if (Tips.Count == 0) return string.Empty;

				return Tips[this.TipIndex];
			}
		}
		
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Tips and TipIndex must be set before the form loads, because the tip image is read
			// only here.
			if (Tips != null && Tips.Count > 0)
			{
				string tipFileName = TipName;
				this.picTip.Image = ResManager.GetControlImage(tipFileName, false);
			}

			// The close timer is created at load and takes ViewTime at that moment, so later
			// ViewTime changes do not retime it.
			_closeTimer = new Timer();
			_closeTimer.Interval = this.ViewTime * 1000; // 초->밀리초 환산

			_closeTimer.Tick += (sender, te) =>
				{
					_closeTimer.Stop();

					if (this.UseFadeOut)
					{
						_animateTimer = new Timer();
						_animateTimer.Interval = 100;
						_animateTimer.Tick += (sender2, te2) =>
							{
								_animateCnt++;

								// Opacity steps down from 0.9 by 0.1 per tick to 0.0, so the fade
								// lasts about one second before the form closes.
								this.Opacity = ((10 - _animateCnt) * 0.1);

								if (_animateCnt == 10)
								{
									_animateTimer.Stop();
									this.InternalClose();
								}
							};
						_animateTimer.Start();
					}
					else
					{
						this.InternalClose();
					}
					
				};
			_closeTimer.Start();
		}

		#region [ EventProc ]
		/// <summary>
		/// 화면에 Splash 상태로 보여지는 시간이 변했을 때
		/// </summary>
		private void OnViewTimeChanged()
		{
		
		}


		/// <summary>
		/// 팁의 인덱스가 변경되었을 때.
		/// </summary>
		private void TipIndexChanged()
		{
			int index = _tipIndex;

			if (Tips.Count == 0) return;

			// 팁의 이름
			string tipName = Tips[index];
			System.Drawing.Bitmap bitmap = ResManager.GetControlImage(tipName, false);
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			this.InternalClose();
		}
		#endregion

		private void InternalClose()
		{
			// Time이 설정되어 있었더라도 Manual 하게 Close 되었다면 Timer를 중지하도록 한다.
			if (_closeTimer != null)
			{
				_closeTimer.Stop();
				_closeTimer.Dispose();
				_closeTimer = null;
			}

			if (_animateTimer != null)
			{
				_animateTimer.Stop();
				_animateTimer.Dispose();
				_animateTimer = null;
			}

			// OK is returned whether the splash timed out or was clicked, so a ShowDialog caller
			// cannot tell the two apart.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#region [ Dispose ]
		/// <summary>
		/// Counts fade steps; it is never reset, so the fade runs at most once per form instance.
		/// </summary>
		int _animateCnt = 0;

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		/// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}			
			base.Dispose(disposing);
		}

		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
		/// </summary>
		private void InitializeComponent()
		{
            this.picTip = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picTip)).BeginInit();
            this.SuspendLayout();
            // 
            // picTip
            // 
            this.picTip.Location = new System.Drawing.Point(27, 136);
            this.picTip.Name = "picTip";
            this.picTip.Size = new System.Drawing.Size(270, 33);
            this.picTip.TabIndex = 0;
            this.picTip.TabStop = false;
            // 
            // frmSplash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.picTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmSplash";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "frmSplash";
            ((System.ComponentModel.ISupportInitialize)(this.picTip)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region [ Controls ]
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.PictureBox picTip;		
		#endregion
	}
}
