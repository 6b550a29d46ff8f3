/*
 * Shows an animated fax notice whose logo depends on the EFaxSubType passed to the constructor.
 * Three labels added by InitializeComponent back the Title, DateOrNumber and Message properties.
 * ResetControlLayout stacks them to the right of the logo as two single-line rows over a message
 * area that fills the remaining height. A click on the form or on its close button closes it, and
 * NotifyType only records the subtype for callers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.CafeMessenger
{
	/// <summary>
	/// 팩스 알림창
	/// </summary>
	internal class frmNotifyEFax : CustomNotifyForm
	{
		#region [ Fields ]
		private System.ComponentModel.IContainer components;
		#endregion
		#region [ Properties ]
		[System.ComponentModel.Browsable(false)]
		public string Title
		{
			get { return Labels[0].Text; }
			set { Labels[0].Text = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public string DateOrNumber
		{
			get { return Labels[1].Text; }
			set { Labels[1].Text = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public string Message
		{
			get { return Labels[2].Text; }
			set { Labels[2].Text = value; }
		}

		/// <summary>
		/// Set once by the constructor; the private setter keeps it fixed afterwards.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public EFaxSubType NotifyType
		{
			get;
			private set;
		}
		#endregion
		#region [ Constructor ]
		public frmNotifyEFax( EFaxSubType notifyType )
			: base("noti_background", string.Empty)
		{
			InitializeComponent();
			this.AnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANOE_VERTICAL_NEGATIVE | Dorverix.Windows.WM.AnimateFlag.ANOE_SINGLE_SLIDE;
			this.CloseAnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANC_FADE_HIDE | Dorverix.Windows.WM.AnimateFlag.ANJ_VERTICAL_POSITIVE;

			this.NotifyType = notifyType;

			// Only SendNotClass and Recevied choose a logo. Any other subtype assigns none here,
			// so the logo stays as the base constructor left it.
			switch( notifyType )
			{
				case EFaxSubType.SendNotClass:
					this.LogoImageName = "noti_fore_fax_fail";
					break;
				case EFaxSubType.Recevied:
					this.LogoImageName = "noti_fore_fax_recv";
					break;
			}

			ResetControlLayout();
		}
		#endregion
		#region Override
		protected override void ResetControlLayout()
		{
			base.ResetControlLayout();

			if( Labels == null )
				return;
			if( Labels.Count == 0 )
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
			// Example in silver mode on a 240 by 125 form: textX 95 gives rw = 240 - 100 = 140,
			// the rows sit at y 35 and 60, and rh = 125 - (85 + 5) = 35.
			int rw = CLIENT_WIDTH - (textX + lr);
			Font oo = Labels[0].Font;

			this.Labels[0].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[0].Location = new Point( textX, textY );
			this.Labels[0].Size = new Size( rw, lh );
			textY += lh;

			this.Labels[1].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[1].Location = new Point( textX, textY );
			this.Labels[1].Size = new Size( rw, lh );
			textY += lh;

			// Labels[2] fills the height left below the two rows, down to lr above the bottom
			// edge.
			int rh = CLIENT_HEIGHT - (textY + lr);
			this.Labels[2].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[2].Location = new Point(textX, textY);
			this.Labels[2].Size = new Size(rw, rh);
		}

		protected override void OnCloseButtonClick()
		{
			base.OnCloseButtonClick();
			this.Close();
		}

		/// <summary>
		/// base.OnClick runs first so the base class and any Click subscribers see the click before
		/// the form closes.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyMissedCall));
			this.SuspendLayout();
			// 
			// frmNotifyMissedCall
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Font = new Font("굴림", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129);

			this.Labels.AddRange(new InterLabel[] { 
				new InterLabel("title", "타이틀", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
				new InterLabel("dateornum", "", new Point(80, 50), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
				new InterLabel("message", "", new Point(80, 70), new Size(155, 50), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.TopLeft, true) 
			});

			this.Name = "frmNotifyMissedCall";
			this.ShowInTaskbar = false;
			this.Text = "frmNotifyMissedCall";

			this.UseAnimateEffect = true;
			this.Margin = new Padding( 3, 4, 3, 4 );
			this.ResumeLayout( false );
		}

		#endregion
	}
}
