using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 별칭 편집창입니다.
    /// Edits the name shown for a user instead of the real one: Save hands the user's id and the
    /// typed alias (empty to clear it) to AliasSaved, whose handler sends it to the server.
    /// </summary>
    internal class frmAliasEdit : UxForm
    {
        private string _userId;

        /// <summary>
        /// Raised on Save with the user's id and the new alias.
        /// </summary>
        public event Action<string, string> AliasSaved;

        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private Label lblName;
        private TextBox txtAlias;
        private Panel pnlBottom;
        private Button btnOK;
        private Button btnCancel;

        public frmAliasEdit()
        {
            InitializeComponent();

            this.Icon = ResManager.GetIcon("group_edit");
            this.btnOK.Text = Localizer.GetString(StringID.Frm_Button_Save);
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);
            this.pnlBottom.Height = UIUtils.GetBottomPanelHeight();

            this.btnOK.Click += SaveClick;
            this.txtAlias.KeyPress += (sender, e) =>
            {
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;
                    btnOK.PerformClick();
                }
            };
        }

        /// <summary>
        /// 안내 문구입니다.
        /// </summary>
        public string Info
        {
            get { return lblInfo.Text; }
            set { lblInfo.Text = value; }
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                lblInfo.BackColor = value;
            }
        }

        /// <summary>
        /// The user (name as the label, when given) and the alias kept for the user now.
        /// </summary>
        public void SetAlias(string userName, string userId, string alias)
        {
            _userId = userId;
            lblName.Text = string.IsNullOrEmpty(userName) ? Localizer.GetString("Sid.Frm_Txt_Name") : userName;
            txtAlias.Text = alias ?? string.Empty;
            txtAlias.SelectAll();
        }

        private void SaveClick(object sender, EventArgs e)
        {
            if (AliasSaved != null)
                AliasSaved(_userId, txtAlias.Text.Trim());

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtAlias = new System.Windows.Forms.TextBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblInfo.Size = new System.Drawing.Size(344, 25);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(5, 45);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(80, 22);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "이름";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtAlias
            // 
            this.txtAlias.Location = new System.Drawing.Point(90, 45);
            this.txtAlias.MaxLength = 50;
            this.txtAlias.Name = "txtAlias";
            this.txtAlias.Size = new System.Drawing.Size(240, 22);
            this.txtAlias.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 90);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.pnlBottom.Size = new System.Drawing.Size(344, 32);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(169, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "저장(&S)";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(254, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "취소(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmAliasEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 122);
            this.Controls.Add(this.txtAlias);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAliasEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
