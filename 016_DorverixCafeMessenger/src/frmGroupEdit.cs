/*
 * Dialog that asks for a group name. The mode passed to the constructor picks the icon, caption,
 * information line and button texts, and the text box may start filled with an existing name. The
 * OK button is enabled only while the trimmed name is non-empty, and Enter in the box presses OK.
 * Closing with OK is refused if the name is empty; afterwards the caller reads GroupName and
 * EditMode.
 */
using System;
using Dorverix.Windows;

namespace Dorverix.CafeMessenger
{
	internal class frmGroupEdit : UxForm
	{
        private readonly EditMode _editMode;
        /// <summary>
        /// Set only by the three-argument constructor; the parameterless one leaves the default
        /// EditMode.
        /// </summary>
        public EditMode EditMode { get { return _editMode; } }
        public string GroupName { get { return txtGroupName.Text; } }
        private string Information { get { return lblInfo.Text; } set { lblInfo.Text = value; } }

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Panel pnl_Center;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.Panel pnl_Bottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Keeps the information label on the skin colour, replacing the fixed blue it gets in
        /// InitializeComponent.
        /// </summary>
        public override System.Drawing.Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                lblInfo.BackColor = value;
            }
        }

        /// <summary>
        /// Builds the controls, default icon and label text. The other constructors run this first
        /// and then overwrite the icon and texts.
        /// </summary>
        public frmGroupEdit()
        {
   			InitializeComponent();

            this.Icon = ResManager.GetIcon("group_edit");

            lblName.Text = Localizer.GetString(StringID.Frm_GrpEdit_Name);
            pnl_Bottom.Height = UIUtils.GetBottomPanelHeight();

            UIUtils.SizeModeChanged += SizeModeChanged;
        }

        public frmGroupEdit(string caption_prefix, EditMode mode)
            : this(caption_prefix, mode, String.Empty)
        {
        }

        public frmGroupEdit(string caption_prefix, EditMode mode, string groupName)
            : this()
		{
            _editMode = mode;

            string caption = String.Empty;
            string info = String.Empty;
            string btnOkText = String.Empty;
            string btnCancelText = String.Empty;

            this.SuspendLayout();

            // Add, Modify and Delete all label the OK button Save. Any other mode uses the generic
            // caption and an OK label.
            switch (mode)
            {
                case EditMode.Add:
                    this.Icon = ResManager.GetIcon("group_add");

                    caption = caption_prefix + " " + Localizer.GetString(StringID.Frm_GrpEditNew_Cap);
                    info = Localizer.GetString(StringID.Frm_GrpEditNew_Info);
                    btnOkText = Localizer.GetString(StringID.Frm_Button_Save);
                    btnCancelText = Localizer.GetString(StringID.Frm_Button_Cancel);

                    break;

                case EditMode.Modify:
                    this.Icon = ResManager.GetIcon("group_edit");

                    caption = caption_prefix + " " + Localizer.GetString(StringID.Frm_GrpEditMod_Cap);
                    info = Localizer.GetString(StringID.Frm_GrpEditMod_Info);
                    btnOkText = Localizer.GetString(StringID.Frm_Button_Save);
                    btnCancelText = Localizer.GetString(StringID.Frm_Button_Cancel);

                    break;
                
                case EditMode.Delete:
                    this.Icon = ResManager.GetIcon("group_delete");

                    caption = caption_prefix + " " + Localizer.GetString(StringID.Frm_GrpEditDel_Cap);
                    info = Localizer.GetString(StringID.Frm_GrpEditDef_Info);
                    btnOkText = Localizer.GetString(StringID.Frm_Button_Save);
                    btnCancelText = Localizer.GetString(StringID.Frm_Button_Cancel);
                    
                    break;

                default:
                    caption = caption_prefix + " " + Localizer.GetString(StringID.Frm_GrpEditDef_Cap);
                    info = Localizer.GetString(StringID.Frm_GrpEditDef_Info);
                    btnOkText = Localizer.GetString(StringID.Frm_Button_Ok);
                    btnCancelText = Localizer.GetString(StringID.Frm_Button_Cancel);

                    break;
            }

            this.Text = caption;
            this.Information = info;

            this.btnOK.Text = btnOkText;
            this.btnCancel.Text = btnCancelText;

            this.txtGroupName.Text = groupName;
            // Puts the caret after any pre-filled name.
            this.txtGroupName.SelectionStart = this.txtGroupName.TextLength;
            this.txtGroupName.TextChanged += GroupNameChanged;
            // Enter presses OK through PerformClick, which does nothing while the button is
            // disabled, so an empty name cannot be confirmed this way.
            this.txtGroupName.KeyPress += (sender, ev) =>
                {
                    if (ev.KeyChar == '\r')
                    {
                        btnOK.PerformClick();
                    }
                };

            // Called once by hand so the OK button state matches a pre-filled name. TextChanged
            // did not fire for the assignment above because the handler was attached after it.
            GroupNameChanged(this.txtGroupName, EventArgs.Empty);

            this.ResumeLayout();
		}

        private void GroupNameChanged(object sender, EventArgs e)
        {
            // Whitespace-only names count as empty here; for example "  " leaves OK disabled.
            btnOK.Enabled = GroupName.Trim().Length > 0;
        }

        private void SizeModeChanged(object sender, EventArgs e)
        {
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Closing with OK is cancelled while the name is empty. Closing with Cancel or the
            // window box is not blocked.
            if ((DialogResult == System.Windows.Forms.DialogResult.OK) && (String.IsNullOrEmpty(GroupName)))
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer component container is disposed here; the child controls are
			// disposed by base.Dispose.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblName = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnl_Center = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnl_Center.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(80, 85);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "그룹 이름";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.lblInfo.Text = "새로 등록할 그룹 이름을 입력하십시오!";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnl_Center
            // 
            this.pnl_Center.Controls.Add(this.panel1);
            this.pnl_Center.Controls.Add(this.lblName);
            this.pnl_Center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Center.Location = new System.Drawing.Point(0, 25);
            this.pnl_Center.Name = "pnl_Center";
            this.pnl_Center.Size = new System.Drawing.Size(344, 85);
            this.pnl_Center.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtGroupName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(80, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(264, 85);
            this.panel1.TabIndex = 4;
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(6, 33);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(246, 22);
            this.txtGroupName.TabIndex = 0;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btnCancel);
            this.pnl_Bottom.Controls.Add(this.btnOK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 110);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.pnl_Bottom.Size = new System.Drawing.Size(344, 32);
            this.pnl_Bottom.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(169, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "취소(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.Enabled = false;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(254, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "저장(&S)";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // frmGroupEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(344, 142);
            this.Controls.Add(this.pnl_Center);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGroupEdit";
            this.Text = "frmGroupEdit";
            this.pnl_Center.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
