/*
 * Two-button choice dialog for importing chat partners: add them to the existing list, or change
 * it. Each button carries its MyChatImportMode value in Tag. One shared click handler copies that
 * value into ImportMode and closes with DialogResult.OK, so callers should read ImportMode only
 * after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    // 폼 프로시저
    // 가져오기 폼
    // 업무 : 대화상대 가져오기 메뉴
    internal class frmMyChatImport : UxForm
    {
        internal enum MyChatImportMode        // 대화상대 가져오기 선택모드
        {
            Add,        // 추가
            Change      // 수정
        }

        /// <summary>
        /// Stays Add, the enum's first value, until a button is clicked; closing any other way
        /// leaves it unchanged.
        /// </summary>
        public MyChatImportMode ImportMode { get; set; }        // 대화상대 가져오기 선택모드
        
        // 생성자
        public frmMyChatImport()
        {
            InitializeComponent();
            
            this.Text               = Localizer.GetString("Sid.Frm_BuddyImportCap");
            this.btnAdd.Text        = Localizer.GetString("Sid.Frm_Txt_Add");
            this.btnChange.Text     = Localizer.GetString("Sid.Frm_Button_Change");
            this.lblInfo.Text       = Localizer.GetString("Sid.Frm_BuddyImportInfo");
            // ModeSelectComplete reads these Tag values back, so a button must be tagged before it
            // is wired to that handler.
            this.btnAdd.Tag         = MyChatImportMode.Add;
            this.btnChange.Tag      = MyChatImportMode.Change;
            this.btnAdd.Click       += new System.EventHandler(this.ModeSelectComplete);
            this.btnChange.Click    += new System.EventHandler(this.ModeSelectComplete);
        }

        // 선택이 완료 되었을 때
        private void ModeSelectComplete(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SimpleButton button = sender as DevExpress.XtraEditors.SimpleButton;

            // The type test guards the unboxing cast below; clicks from anything other than a
            // tagged SimpleButton are ignored and the dialog stays open.
            if((button != null) && (button.Tag.GetType() == typeof(MyChatImportMode)))
            {
                this.ImportMode = (MyChatImportMode)button.Tag;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnChange;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnChange = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.Transparent;
            this.lblInfo.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblInfo.ForeColor = Color.DimGray;
            this.lblInfo.Location = new Point(12, 21);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(305, 21);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "기존 대화상대 목록에 추가하시겠습니까?";
            this.lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAdd.Location = new Point(50, 62);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(87, 25);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "추가하기";
            // 
            // btnChange
            // 
            this.btnChange.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnChange.Location = new Point(185, 62);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new Size(87, 25);
            this.btnChange.TabIndex = 7;
            this.btnChange.Text = "변경하기";
            // 
            // frmMyChatImport
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(329, 105);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMyChatImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmImportChoice";
            this.ResumeLayout(false);
        }
    }
}
