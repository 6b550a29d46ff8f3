/*
 * Shows an animated new-message notice built from a MessageListData. SetMessage stores the data
 * and fills the labels by message class. MessageId, SenderName and DateTime read straight from
 * that stored data, so they need SetMessage to have run first. ResetControlLayout keeps a title
 * row at the top, pins the close-info row to the bottom edge and gives the message row the space
 * between them. The close button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Data;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.CafeMessenger
{
	internal class frmNotifyMessage : CustomNotifyForm
	{
		#region [ Fields ]
		/// <summary>
		/// Null until SetMessage runs; the three read-only properties below dereference it without
		/// a check.
		/// </summary>
		MessageListData _msgData;
		private System.ComponentModel.IContainer components;
		#endregion
		#region [ Properties ]
		public long MessageId
		{
			get
			{
				return _msgData.messageId;
			}
		}

		public string SenderName
		{
			get
			{
				return _msgData.displayName;
			}
		}

		public string DateTime
		{
			get
			{
				return _msgData.date;
			}
		}

		/// <summary>
		/// Overrides the base property so the close-info text lives in Labels[2], the bottom row.
		/// </summary>
		protected override string CloseInfoLabel
		{
			get { return Labels[2].Text; }
			set { Labels[2].Text = value; }
		}
		#endregion
		#region [ Constructor ]
		public frmNotifyMessage()
			: base("noti_background", "noti_fore_message")
		{
			InitializeComponent();
			this.AnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANOE_VERTICAL_NEGATIVE | Dorverix.Windows.WM.AnimateFlag.ANOE_SINGLE_SLIDE;
			this.CloseAnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANC_FADE_HIDE | Dorverix.Windows.WM.AnimateFlag.ANJ_VERTICAL_POSITIVE;

			ResetControlLayout();
		}
		#endregion
		#region [ Public Methods ]
		/// <summary>
		/// For Normal messages, the title row is cleared and the sender's display name goes before
		/// the localized new-message text. Receipt messages get a bracketed caption and the receipt
		/// text instead. Any other class leaves Labels[0] and Labels[1] unchanged. Labels[2] is
		/// always rewritten with CloseTime followed by the close-info text.
		/// </summary>
		public void SetMessage( MessageListData msgData )
		{
			_msgData = msgData;

			if( _msgData.messageClass == MessageClass.Normal )
			{
				Labels[0].Text = "";
				Labels[1].Text = string.Format( "{0}{1}", _msgData.displayName, CustomNotifyForm.GetStr( "Sid.Frm_Noti_MSG_New" ));
			}
			else if( _msgData.messageClass == MessageClass.Receipt )
			{
				Labels[0].Text = string.Format( "[{0}]", CustomNotifyForm.GetStr( "Sid.Frm_Noti_Msg_Receipt_Cap" ));
				Labels[1].Text = string.Format( "{0}{1}", _msgData.displayName, CustomNotifyForm.GetStr( "Sid.Frm_Noti_MSG_Receipt" ));
			}

			// CloseTime is read at the moment SetMessage runs, so a later change to it is not
			// reflected in this text.
			Labels[2].Text = string.Format( "{0}{1}", CloseTime, CustomNotifyForm.GetStr( "Sid.Frm_Noti_CloseInfo" ));
		}
		#endregion
		#region [ Override Methods ]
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
			int rw = CLIENT_WIDTH - (textX + lr);
			Font oo = Labels[0].Font;

			this.Labels[0].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[0].Location = new Point( textX, textY );
			this.Labels[0].Size = new Size( rw, lh );
			textY += lh;

			// Reserves one lh at the bottom for Labels[2]. On a 125-high form in normal mode,
			// textY is 50, rh = 125 - (50 + 5 + 20) = 50, and Labels[2] sits at 125 - 25 = 100,
			// directly below the message row.
			int rh = CLIENT_HEIGHT - (textY + lr + lh);
			this.Labels[1].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[1].Location = new Point( textX, textY );
			this.Labels[1].Size = new Size( rw, rh );

			// textY is reset rather than advanced, so the close row stays anchored to the bottom
			// whatever value rh took.
			textY = CLIENT_HEIGHT - (lh + lr);
			this.Labels[2].Font = new Font(oo.Name, UIUtils.GetFontSize(), oo.Style);
			this.Labels[2].Location = new Point( textX, textY );
			this.Labels[2].Size = new Size( rw, lh );
		}

		protected override void OnCloseButtonClick()
		{
			base.OnCloseButtonClick();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyMessage));
			this.SuspendLayout();
			// 
			// frmNotifyMessage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Cursor = Cursors.Hand;
			this.Font = new Font("굴림", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129);

			this.Labels.AddRange(new InterLabel[] { 
				new InterLabel("group", "그룹 이름", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
				new InterLabel("message", "쪽지가 도착했습니다.", new Point(80, 50), new Size(155, 50), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, true),
				new InterLabel("close", "10초 후에 창이 닫힙니다.", new Point(80, 104), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), Color.RoyalBlue, ContentAlignment.MiddleRight, false) 
			});

			this.Name = "frmNotifyMessage";
			this.ShowInTaskbar = false;
			this.Text = "frmNotifyMessage";

			this.UseAnimateEffect = true;
			this.Margin = new Padding( 3, 4, 3, 4 );
			this.ResumeLayout( false );
		}
		#endregion
	}
}
