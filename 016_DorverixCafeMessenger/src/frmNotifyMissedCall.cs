/*
 * Shows an animated missed-call notice with group name, phone number and message labels.
 * InitializeComponent adds the labels, and the ResetControlLayout call in the constructor then
 * repositions them by index. The on-screen order is therefore Labels[0], Labels[1], Labels[2] from
 * top to bottom, whatever coordinates the designer set. Clicking the form or its close button
 * closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.CafeMessenger
{
	/// <summary>
	/// 부재중전화알림창
	/// </summary>
	internal class frmNotifyMissedCall : CustomNotifyForm
	{
		#region [ Fields ]
		private System.ComponentModel.IContainer components;
		#endregion
		#region [ Properties ]
		[System.ComponentModel.Browsable(false)]
		public string GroupName
		{
			get { return this.Labels[0].Text; }
			set { this.Labels[0].Text = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public string Message
		{
			get { return this.Labels[2].Text; }
			set { this.Labels[2].Text = value; }
		}

		/// <summary>
		/// PhoneNumber maps to Labels[1], which the layout puts in the second single-line row,
		/// between GroupName and Message.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string PhoneNumber
		{
			get { return this.Labels[1].Text; }
			set { this.Labels[1].Text = value; }
		}
		#endregion
		#region [ Constructor ]
		public frmNotifyMissedCall()
			: base("noti_background", "noti_fore_missedcall")
		{
			InitializeComponent();
			this.AnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANOE_VERTICAL_NEGATIVE | Dorverix.Windows.WM.AnimateFlag.ANOE_SINGLE_SLIDE;
			this.CloseAnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANC_FADE_HIDE | Dorverix.Windows.WM.AnimateFlag.ANJ_VERTICAL_POSITIVE;

			ResetControlLayout();
		}
		#endregion
		#region Override
		protected override void ResetControlLayout()
		{
			base.ResetControlLayout();

			// Returns while there are no labels. Beyond this check, the method reads indexes 0 to
			// 2.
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
			int rw = CLIENT_WIDTH - (textX + lr);
			// oo holds the first label's font before it is replaced, so all three new fonts share
			// its name and style at the size from UIUtils.GetFontSize().
			Font oo = this.Labels[0].Font;

			this.Labels[0].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[0].Location = new Point( textX, textY );
			this.Labels[0].Size = new Size( rw, lh );
			textY += lh;

			this.Labels[1].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[1].Location = new Point( textX, textY );
			this.Labels[1].Size = new Size( rw, lh );
			textY += lh;

			// Message fills what is left. On a 240 by 125 form in normal mode, rw = 155, the rows
			// sit at 30 and 50, and rh = 125 - (70 + 5) = 50.
			int rh = CLIENT_HEIGHT - (textY + lr);
			this.Labels[2].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[2].Location = new Point( textX, textY );
			this.Labels[2].Size = new Size( rw, rh );
		}

		protected override void OnCloseButtonClick()
		{
			base.OnCloseButtonClick();
			this.Close();
		}

		/// <summary>
		/// base.OnClick runs before Close so the base handling and Click subscribers see the click
		/// first.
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
			// Releases components only on an explicit dispose, then lets the base form release its
			// own resources last.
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
			this.Cursor = Cursors.Hand;

			this.Labels.AddRange(new InterLabel[] { 
				new InterLabel("group", "그룹 이름", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
				new InterLabel("number", "", new Point(80, 70), new Size(155, 50), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
				new InterLabel("message", "", new Point(80, 50), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.TopLeft, true) 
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
