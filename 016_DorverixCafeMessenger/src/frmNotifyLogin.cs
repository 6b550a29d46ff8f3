/*
 * Shows an animated login notice with two labels: a single-line group name row and a message area
 * below it that fills the rest of the form. InitializeComponent adds both labels before the
 * constructor lays them out, so GroupName and Message work only after construction. A click
 * anywhere on the form closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.CafeMessenger
{
	/// <summary>
	/// 로그인 알림창
	/// </summary>
	internal sealed class frmNotifyLogin : CustomNotifyForm
	{
		#region [ Fields ]
		private System.ComponentModel.IContainer components;
		#endregion
		#region [ Properties ]
		/// <summary>
		/// GroupName maps to Labels[0] and Message to Labels[1], the same indexes that
		/// ResetControlLayout positions.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string GroupName
		{
			get { return Labels[0].Text; }
			set { Labels[0].Text = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public string Message
		{
			get { return Labels[1].Text; }
			set { Labels[1].Text = value; }
		}



		#endregion
		#region [ Constructor ]
		public frmNotifyLogin()
			: base("noti_background", "noti_fore_login")
		{
			InitializeComponent();
			this.AnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANOE_VERTICAL_NEGATIVE | Dorverix.Windows.WM.AnimateFlag.ANOE_SINGLE_SLIDE;
			this.CloseAnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANC_FADE_HIDE | Dorverix.Windows.WM.AnimateFlag.ANJ_VERTICAL_POSITIVE;

			ResetControlLayout();
		}
		#endregion
		#region [ Override Methods ]
		protected override void ResetControlLayout()
		{
			base.ResetControlLayout();

			// Returns early while no labels exist. Beyond this check, both Labels[0] and Labels[1]
			// are read.
			if( this.Labels == null )
				return;
			if( this.Labels.Count == 0 )
				return;

			int CLIENT_WIDTH = this.Width;
			int CLIENT_HEIGHT = this.Height;

			//Logo(Image)
			//제목
			//---
			//내용
			//X, Y, Width, Height 순으로 구성됨.

			// 공통으로 쓰이는 변수...
			int lr = 5;						// Logo Right space
			int lh = UIUtils.IsSilverMode ? 25 : 20;				// Label Height

			int textX = UIUtils.IsSilverMode ? 95 : 80;	// Text X
			int textY = UIUtils.IsSilverMode ? 35 : 30;					// Text Y
			int rw = CLIENT_WIDTH - (textX + lr);
			Font oo = this.Labels[0].Font;

			this.Labels[0].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[0].Location = new Point(textX, textY);
			this.Labels[0].Size = new Size(rw, lh);
			textY += lh;

			// There is only one fixed row here, so the message starts one lh below the first
			// textY. On a 125-high form in normal mode, textY is 50 and rh = 125 - (50 + 5) = 70,
			// the same height the designer gives that label.
			int rh = CLIENT_HEIGHT - (textY + lr);
			this.Labels[1].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[1].Location = new Point(textX, textY);
			this.Labels[1].Size = new Size(rw, rh);
		}

		/// <summary>
		/// Close follows base.OnClick so the base handling runs before the form goes away.
		/// </summary>
		protected override void OnClick( EventArgs e )
		{
			base.OnClick( e );
			this.Close();
		}
		#endregion
		#region [ Dispose ]
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region [ Windows Form Designer generated code ]
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyLogin));
			this.SuspendLayout();
			// 
			// frmNotifyLogin
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Font = new Font("굴림", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129);

			this.Labels.AddRange(new InterLabel[] { 
				new InterLabel("group", "그룹 이름", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
				new InterLabel("message", "", new Point(80, 50), new Size(155, 70), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.TopLeft, true) 
			});

			this.Name = "frmNotifyLogin";
			this.ShowInTaskbar = false;
			this.Text = "frmNotify";

			this.UseAnimateEffect = true;
			this.ResumeLayout( false );
		}
		#endregion
	}
}
