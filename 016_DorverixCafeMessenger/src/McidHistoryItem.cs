/*
 * Shows one call-history entry as a fixed 280×50 row. The constructor clears the placeholder text
 * and image set at design time. SetInfo then fills the name/telephone, memo and date labels and
 * picks a direction icon from the active localizer.
 */
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger
{
    public class McidHistoryItem : UserControl
    {
        private IContainer components;
        private Label lbl_Date;
        private Label lbl_Name_Tel;
        private Label lbl_Memo;
        private Panel panel2;
        private Label lbl_CallType;

        public McidHistoryItem()
        {
            this.InitializeComponent();
            this.lbl_Name_Tel.Text = string.Empty;
            this.lbl_Memo.Text = string.Empty;
            this.lbl_Date.Text = string.Empty;
            // Drops the designer resource image so no icon shows until SetInfo picks one.
            this.lbl_CallType.Image = null;
        }

        public void SetInfo(McidCallHistoryInfo info)
        {
            this.lbl_Name_Tel.Text = string.Format("{0} {1}", info.Name, info.Telephone);
            this.lbl_Memo.Text = string.Format("M : {0}", info.Memo);
            // "hh" is a 12-hour clock with no AM/PM marker, so 28 March at 13:05 renders as "03-28
            // 01:05".
            this.lbl_Date.Text = info.Date.ToString("MM-dd hh:mm");
            // Any other CallType leaves the image unchanged: null after construction, or the
            // previous icon if SetInfo is called again.
            if (info.CallType == CallType.Odering)
            {
                this.lbl_CallType.Image = Localizer.Active.GetImage("call_incomming");
            }
            else if (info.CallType == CallType.OutBound)
            {
                this.lbl_CallType.Image = Localizer.Active.GetImage("call_outgoing");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(McidHistoryItem));
            this.lbl_Date = new Label();
            this.lbl_Name_Tel = new Label();
            this.lbl_Memo = new Label();
            this.panel2 = new Panel();
            this.lbl_CallType = new Label();
            base.SuspendLayout();
            this.lbl_Date.AutoSize = true;
            this.lbl_Date.ForeColor = Color.FromArgb(0x31, 0x94, 0xeb);
            this.lbl_Date.Location = new Point(200, 10);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new Size(0x4b, 15);
            this.lbl_Date.TabIndex = 1;
            this.lbl_Date.Text = "03-28 12:00";
            this.lbl_Name_Tel.AutoSize = true;
            this.lbl_Name_Tel.ForeColor = Color.Black;
            this.lbl_Name_Tel.Location = new Point(30, 10);
            this.lbl_Name_Tel.Name = "lbl_Name_Tel";
            this.lbl_Name_Tel.Size = new Size(0x86, 15);
            this.lbl_Name_Tel.TabIndex = 2;
            this.lbl_Name_Tel.Text = "홍길동 010-0000-0000";
            this.lbl_Memo.AutoSize = true;
            this.lbl_Memo.ForeColor = Color.Black;
            this.lbl_Memo.Location = new Point(0x1f, 0x1a);
            this.lbl_Memo.Name = "lbl_Memo";
            this.lbl_Memo.Size = new Size(0x4a, 15);
            this.lbl_Memo.TabIndex = 3;
            this.lbl_Memo.Text = "M : ---------";
            this.panel2.BackColor = Color.Gainsboro;
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 0x31);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(280, 1);
            this.panel2.TabIndex = 5;
            this.lbl_CallType.BackColor = Color.WhiteSmoke;
            this.lbl_CallType.Dock = DockStyle.Left;
            this.lbl_CallType.Image = (Image) manager.GetObject("lbl_CallType.Image");
            this.lbl_CallType.Location = new Point(0, 0);
            this.lbl_CallType.Name = "lbl_CallType";
            this.lbl_CallType.Size = new Size(0x19, 0x31);
            this.lbl_CallType.TabIndex = 7;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            base.Controls.Add(this.lbl_CallType);
            base.Controls.Add(this.lbl_Memo);
            base.Controls.Add(this.lbl_Name_Tel);
            base.Controls.Add(this.lbl_Date);
            base.Controls.Add(this.panel2);
            this.Font = new Font("맑은 고딕", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x81);
            base.Name = "McidHistoryItem";
            base.Size = new Size(280, 50);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
