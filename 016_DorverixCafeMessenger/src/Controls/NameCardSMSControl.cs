/*
 * A fixed-size panel over a background image holding a multiline message box, an info label and an
 * init button. It relays the text box's TextChanged and the button's Click as its own
 * MessageTextChanged and InitClicked events, with itself as the sender. Its Text and Info
 * properties read and write the text box and the label directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gallatia.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
	/// NameCardSMSControl에 대한 요약 설명입니다.
	/// </summary>
	internal class NameCardSMSControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblSmsInfo;
		private System.Windows.Forms.TextBox txtSMS;
		private DevExpress.XtraEditors.SimpleButton btnInit;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NameCardSMSControl()
		{
			// 폼 디자이너에 이 호출이 필요합니다.
			InitializeComponent();

			// The image is loaded by key after InitializeComponent, and layout None draws it at
			// its natural size from the top-left corner.
			this.BackgroundImage = ResManager.GetBackgroundImage("namecard_sms");

			this.txtSMS.TextChanged += new EventHandler(this.OnMessageTextChanged);
			this.btnInit.Click += new EventHandler(this.OnInit_Click);
		}
		/// <summary>
		/// The designer's 242x390 assignment goes through the hiding Size below and replaces this
		/// default.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size(242, 318); }
		}
		/// <summary>
		/// Hides Control.Size. Reads and writes through this type pass through to the real size.
		/// </summary>
		public new Size Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
			}
		}
		/// <summary>
		/// Declared without new, this hides Control.Text, so through this type Text means the
		/// message box contents, not the control's own text.
		/// </summary>
		public string Text
		{
			get { return txtSMS.Text; }
			set { txtSMS.Text = value; }
		}
		public string Info
		{
			get { return lblSmsInfo.Text; }
			set { lblSmsInfo.Text = value; }
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The message box gets the control's family, size and unit but always in bold, while
			// the button takes the font unchanged.
			this.txtSMS.Font = new Font(this.Font.Name, this.Font.Size, FontStyle.Bold, this.Font.Unit);
			this.btnInit.Appearance.Font = this.Font;
		}

		private void OnMessageTextChanged(object sender, EventArgs e)
		{
			// Subscribers receive this control as sender, not the inner text box.
			if (MessageTextChanged != null)
			{
				MessageTextChanged(this, e);
			}
		}

		private void OnInit_Click(object sender, System.EventArgs e)
		{
			if (InitClicked != null)
			{
				// The button's event args are passed through unchanged.
				InitClicked(this, e);
			}
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblSmsInfo = new System.Windows.Forms.Label();
			this.txtSMS = new System.Windows.Forms.TextBox();
			this.btnInit = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lblSmsInfo
			// 
			this.lblSmsInfo.AutoSize = true;
			this.lblSmsInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(219)), ((System.Byte)(219)), ((System.Byte)(219)));
			this.lblSmsInfo.ForeColor = System.Drawing.Color.DarkRed;
			this.lblSmsInfo.Location = new System.Drawing.Point(42, 278);
			this.lblSmsInfo.Name = "lblSmsInfo";
			this.lblSmsInfo.Size = new System.Drawing.Size(117, 24);
			this.lblSmsInfo.TabIndex = 3;
			this.lblSmsInfo.Text = "※ SMS는 80byte를\r\n초과 할 수 없습니다.";
			// 
			// txtSMS
			// 
			this.txtSMS.AcceptsReturn = true;
			this.txtSMS.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSMS.Location = new System.Drawing.Point(52, 147);
			this.txtSMS.Multiline = true;
			this.txtSMS.Name = "txtSMS";
			this.txtSMS.Size = new System.Drawing.Size(140, 115);
			this.txtSMS.TabIndex = 2;
			this.txtSMS.TabStop = false;
			// 
			// btnInit
			// 
			this.btnInit.Location = new System.Drawing.Point(84, 350);
			this.btnInit.Name = "btnInit";
			this.btnInit.Size = new System.Drawing.Size(75, 23);
			this.btnInit.TabIndex = 4;
			this.btnInit.Text = "초기화";
			// 
			// NameCardSMSControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Controls.Add(this.btnInit);
			this.Controls.Add(this.lblSmsInfo);
			this.Controls.Add(this.txtSMS);
			this.Name = "NameCardSMSControl";
			this.Size = new System.Drawing.Size(242, 390);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public event EventHandler InitClicked;
		public event EventHandler MessageTextChanged;
	}
}
