/*
 * Shows an animated download-complete notice whose title and hint text come from Localizer and
 * whose Message text the caller fills in. The constructor must run InitializeComponent first,
 * because that call adds the three labels that Title, Message and ResetControlLayout index.
 * ResetControlLayout then stacks those labels to the right of the logo, and the designer setup
 * turns on UseCloseTimer with a CloseTime of 5. A confirm click hands DownFileFullName to
 * ActionManager and then closes the form, so the caller should set that path before the notice is
 * shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.CafeMessenger
{
	/// <summary>
	/// 파일다운로드 알림창
	/// </summary>
	internal class frmNotifyDownload : CustomNotifyForm
	{
		#region [ Fields ]
		private System.ComponentModel.IContainer components;
		#endregion
		#region NotifyDownload Event
		public event EventHandler<Dorverix.CafeMessenger.Core.ErrorEventArgs> FileExcuteFailure;
		#endregion

		#region Properties
		[System.ComponentModel.Browsable(false)]
		public string Title
		{
			get { return Labels[0].Text; }
			set { Labels[0].Text = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public string Message
		{
			get { return Labels[2].Text; }
			set { Labels[2].Text = value; }
		}

		/// <summary>
		/// Holds the file path for the confirm action. Only OnConfirmClicked reads it, passing it
		/// as the last argument of the ActionEventArgs, and it stays null if the caller never sets
		/// it.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		internal string DownFileFullName
		{
			get;
			set;
		}
		#endregion

		#region [ Constructor ]
		public frmNotifyDownload()
			: base("noti_background", "noti_fore_download")
		{
			InitializeComponent();
			this.AnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANOE_VERTICAL_NEGATIVE | Dorverix.Windows.WM.AnimateFlag.ANOE_SINGLE_SLIDE;
			this.CloseAnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANC_FADE_HIDE | Dorverix.Windows.WM.AnimateFlag.ANJ_VERTICAL_POSITIVE;

			this.Title = Localizer.GetString("Sid.Frm_Noti_Down_Cap");
			this.Labels[1].Text = Localizer.GetString("Sid.Frm_Noti_Down_Info");

			// Runs once the labels exist, so the positions the designer gave them are replaced
			// before the form is shown.
			ResetControlLayout();
		}
		#endregion
		#region Override Methods
		protected override void ResetControlLayout()
		{
			base.ResetControlLayout();

			// Stops while there are no labels. Past these checks, indexes 0 to 2 must all exist.
			if (this.Labels == null)
				return;
			if (this.Labels.Count == 0)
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
			// Example for a 240 by 125 form in normal mode: rw = 240 - (80 + 5) = 155, the rows
			// sit at y 30 and 50, and Labels[2] gets rh = 125 - (70 + 5) = 50.
			int rw = CLIENT_WIDTH - (textX + lr);
			Font oo = this.Labels[0].Font;

			// All three labels take the name and style of Labels[0]'s original font, read once
			// into oo, with the size from UIUtils.GetFontSize().
			this.Labels[0].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[0].Location = new Point(textX, textY);
			this.Labels[0].Size = new Size(rw, lh);
			textY += lh;

			this.Labels[1].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[1].Location = new Point(textX, textY);
			this.Labels[1].Size = new Size(rw, lh);
			textY += lh;

			int rh = CLIENT_HEIGHT - (textY + lr);
			this.Labels[2].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[2].Location = new Point(textX, textY);
			this.Labels[2].Size = new Size(rw, rh);
		}

		/// <summary>
		/// Lets the base class react to the close button first, then closes the form without
		/// running the confirm action.
		/// </summary>
		protected override void OnCloseButtonClick()
		{
			base.OnCloseButtonClick();
			this.Close();
		}

		protected override void OnConfirmClicked()
		{
			// The path in DownFileFullName travels as the ActionEventArgs payload, and the form
			// closes only after ActionProc returns.
			UxBarItem element = new UxBarItem("control", "frmNotifyDownload", "proc_run");
			var e = new ActionEventArgs(this, null, element, this.DownFileFullName);
			ActionManager.ActionProc(this, e);

			this.Close();
		}
		#endregion
		#region [ Dispose ]
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region [ Windows Form Designer generated code ]
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyDownload));
			this.SuspendLayout();
			// 
			// frmNotifyDownload
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CloseTime = 5;
			this.Cursor = Cursors.Hand;
			this.Font = new Font("굴림", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129);

			this.Labels.AddRange(new InterLabel[] { 
				new InterLabel("title", "파일 다운로드 완료", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
				new InterLabel("number", "바로 열기 ☞ 화면 클릭!", new Point(80, 50), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), Color.DodgerBlue, ContentAlignment.MiddleLeft, false),
				new InterLabel("message", "", new Point(80, 70), new Size(155, 50), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.TopLeft, true) 
			});

			this.Name = "frmNotifyDownload";
			this.ShowInTaskbar = false;
			this.Text = "frmNotifyDownload";

			this.UseAnimateEffect = true;
			this.UseCloseTimer = true;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
