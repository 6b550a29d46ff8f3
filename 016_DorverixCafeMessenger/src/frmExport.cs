/*
 * A two-mode wizard dialog that either exports contacts to a comma-separated file or imports
 * contacts from one into a chosen group. The buttons btn1 and btn2 carry a PageStep in their Tag,
 * and a click on either goes through SetPageStep(object, EventArgs). That method reads the tag,
 * switches the visible panel and, on a final step, runs ExportProcess or ImportProcess. In export
 * mode, rows dragged from a tree or returned by server user-list requests are copied into the
 * private _dtUser table, shown through _dvUser, and written on the final step. In import mode, the
 * parsed users are stamped with the selected tree group and sent through Command.UserAddRange,
 * whose completion or failure handler re-enables the form. The constructor's mode decides which
 * event subscriptions are made, and Dispose removes the matching ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Gallatia.Forms;
using Gallatia.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.Data;
using TreeNode = Dorverix.Windows.Forms.TreeNode;
using ErrorEventArgs = Dorverix.CafeMessenger.Core.ErrorEventArgs;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    internal class frmExport : UxForm
    {
        /// <summary>
        /// Used as both the top and the root group value of the import tree, and as the group id of
        /// the full user-list request in import mode.
        /// </summary>
        private const int GroupRootValue = 2;

        /// <summary>
        /// Private copy table that holds the users chosen for export. It is set case-sensitive, so
        /// the Select filters in UserAdd(DataRow) compare ids with exact case.
        /// </summary>
        private Data.DataTables.UserTable _dtUser;
        /// <summary>
        /// View over _dtUser that is bound to lstExport and passed to the writer, so its RowFilter
        /// and Sort decide what the list shows and what the writer receives.
        /// </summary>
        private DataView _dvUser;
        /// <summary>
        /// Fixed by the constructor; Dispose uses it to pick which set of event handlers to remove.
        /// </summary>
        private PageMode _pageMode;
        private IContainer components;
        private SmartListBox lstExport;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lbl_EX_Cnt;
        private System.Windows.Forms.Panel pnlExport;
        private System.Windows.Forms.TextBox txt_EX_FileName;
        private System.Windows.Forms.Label lbl_EX_FileName;
        private DevExpress.XtraEditors.SimpleButton btn_EX_Find;
        private System.Windows.Forms.TextBox txt_EX_Path;
        private System.Windows.Forms.Label lbl_EX_Path;
        private System.Windows.Forms.CheckBox chk_EX_OnlyPsn;
        private System.Windows.Forms.Panel pnlImport1;
        private DevExpress.XtraEditors.SimpleButton btn2;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Panel pnlImport2;
        private DevExpress.XtraEditors.SimpleButton btn_IM_Find;
        private System.Windows.Forms.TextBox txt_IM_FileName;
        private System.Windows.Forms.Label lbl_IM_FileName;
        private System.Windows.Forms.GroupBox grp_IM_Option;
        private System.Windows.Forms.RadioButton rdo_IM_Option3;
        private System.Windows.Forms.RadioButton rdo_IM_Option2;
        private System.Windows.Forms.RadioButton rdo_IM_Option1;
        private Dorverix.CafeMessenger.Controls.OrganizationTreeView treeImport;
        private System.Windows.Forms.Label lbl_IM_Group;
        private DevExpress.XtraEditors.SimpleButton btn1;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label lblTopLine;
        private System.Windows.Forms.Label lbl_IM_Info;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btn_EV_Del;
        /// <summary>
        /// The import folder and file name are kept apart and joined by ImportFileName. Step 1
        /// validation looks only at _importFileName, not at the text box.
        /// </summary>
        private string _importPath;
        private string _importFileName;

        /// <summary>
        /// Shared command object reached through a static property; every server request and result
        /// event in this form goes through it, so the result handlers must check whose request a
        /// reply belongs to.
        /// </summary>
        private static CafeCommand Command
        {
            get { return SystemLoader.CafeCommand; }
        }

        internal enum PageMode
        {
            Export,
            Import
        }

        /// <summary>
        /// These values are stored in the buttons' Tag properties. Only ExportFinal and ImportFinal
        /// trigger processing, and the switch in SetPageStep(PageStep) has no case for UnKnown.
        /// </summary>
        private enum PageStep
        {
            UnKnown = 0,
            ExportStep1 = 1,
            ExportFinal = 2,
            ImportStep1 = 3,
            ImportStep2 = 4,
            ImportFinal = 5
        }

        /// <summary>
        /// Keeps the top info label's background in step with the form's skin color.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                this.lblInfo.BackColor = value;
            }
        }

        #region Page Initialize

        /// <summary>
        /// The order matters here. InitializeComponent must run before the panels are moved, and
        /// the initial page step is set before the mode-specific setup runs.
        /// </summary>
        public frmExport(PageMode mode)
        {
            this.InitializeComponent();
            this.SuspendLayout();
            this._pageMode = mode;
            // Both import panels are stacked on the export panel's spot, so switching pages only
            // changes visibility. The designer's 952x568 layout is then shrunk to a 490x360
            // window.
            this.pnlImport1.Location = this.pnlExport.Location;
            this.pnlImport2.Location = this.pnlExport.Location;
            this.picLogo.Location = new Point(0, 28);
            this.Size = new Size(490, 360);
            this.btn1.Click += new EventHandler(this.SetPageStep);
            this.btn2.Click += new EventHandler(this.SetPageStep);
            this.btnCancel.Click += new EventHandler(this.Cancel_Click);
            this._dtUser = new Data.DataTables.UserTable() {CaseSensitive = true};
            this._dvUser = new DataView(this._dtUser);

            // In import mode, ImportStep1ValidCheck runs inside this call before
            // InitializeImportMode sets _importFileName. At that point the name is still null, so
            // btn2 starts disabled.
            PageStep ps = (mode == PageMode.Export) ? PageStep.ExportStep1 : PageStep.ImportStep1;
            this.SetPageStep(ps);

            if (mode == PageMode.Export)
            {
                this.InitializeExportMode();
            }
            else if (mode == PageMode.Import)
            {
                this.InitializeImportMode();
            }

            this.chk_EX_OnlyPsn.Text = this.GetStr("Sid.Frm_Contact_Export_OnlyPersonal");
            this.lbl_EX_Cnt.Text = string.Format(this.GetStr("Sid.Frm_Contact_Export_Count"), 0);
            this.lbl_EX_Path.Text = this.GetStr("Sid.Frm_Txt_FilePath") + ":";
            this.lbl_EX_FileName.Text = this.GetStr("Sid.Frm_Txt_FileName") + ":";
            this.btn_EX_Find.Text = this.GetStr("Sid.Frm_Button_Find");
            this.lbl_IM_FileName.Text = this.GetStr("Sid.Frm_Contact_Import_File");
            this.btn_IM_Find.Text = this.GetStr("Sid.Frm_Button_Find");
            this.grp_IM_Option.Text = this.GetStr("Sid.Frm_Txt_Option");
            this.rdo_IM_Option1.Text = this.GetStr("Sid.Frm_Contact_Import_Option1");
            this.rdo_IM_Option2.Text = this.GetStr("Sid.Frm_Contact_Import_Option2");
            this.rdo_IM_Option3.Text = this.GetStr("Sid.Frm_Contact_Import_Option3");
            this.lbl_IM_Group.Text = this.GetStr("Sid.Frm_Contact_Import_DestGroup");
            this.btn_EV_Del.Text = this.GetStr("Sid.Frm_Txt_SelectDel");
            this.ResumeLayout();
            // Export mode repaints the list once layout has resumed, after its columns were added
            // in InitializeExportMode.
            if (mode == PageMode.Export)
            {
                this.lstExport.Invalidate();
            }
        }

        private string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// Shared click handler for btn1 and btn2. It reads Tag by reflection, so any sender with a
        /// Tag property works, and a sender without one is ignored.
        /// </summary>
        private void SetPageStep(object sender, EventArgs e)
        {
            PropertyInfo property = sender.GetType().GetProperty("Tag");
            if (property == null)
            {
                return;
            }
            PageStep tag = PageStep.UnKnown;
            try
            {
                tag = (PageStep)property.GetValue(sender, null);
                // The final steps have no case in SetPageStep(PageStep), so the page stays as it
                // is and only the processing below runs.
                this.SetPageStep(tag);
                if (tag == PageStep.ExportFinal)
                {
                    this.ExportProcess();
                }
                else if (tag == PageStep.ImportFinal)
                {
                    this.ImportProcess();
                }
            }
            catch (Exception ex)
            {
                this.Enabled = true;
                XtraMessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Each case sets which panel is visible and rewires the Tag on btn2 (and on btn1 for step
        /// 2), so that the next click moves to the right step.
        /// </summary>
        private void SetPageStep(PageStep step)
        {
            this.SuspendLayout();
            switch (step)
            {
                case PageStep.ExportStep1:
                    this.Icon = ResManager.GetIcon("export");
                    this.Text = this.GetStr("Sid.Frm_Contact_Export_Cap");
                    this.lblInfo.Text = this.GetStr("Sid.Frm_Contact_Export_Info");
                    this.pnlExport.Visible = true;
                    this.pnlImport1.Visible = false;
                    this.pnlImport2.Visible = false;
                    this.btn1.Visible = false;
                    this.btn2.Tag = PageStep.ExportFinal;
                    this.btn2.Text = this.GetStr("Sid.Frm_Button_Export");
                    // Stays disabled until ExportValidCheck finds at least one row, a file name
                    // and a path.
                    this.btn2.Enabled = false;
                    this.picLogo.Visible = false;
                    break;

                case PageStep.ImportStep1:
                    this.Icon = ResManager.GetIcon("import");
                    this.Text = this.GetStr("Sid.Frm_Contact_Import_Cap");
                    this.lblInfo.Text = this.GetStr("Sid.Frm_Contact_Import_Info");
                    this.pnlExport.Visible = false;
                    this.pnlImport1.Visible = true;
                    this.pnlImport2.Visible = false;
                    this.btn1.Visible = false;
                    this.btn2.Tag = PageStep.ImportStep2;
                    this.btn2.Text = this.GetStr("Sid.Frm_Button_Next");
                    // The background image is loaded only the first time and is reused when the
                    // user comes back from step 2.
                    if (this.picLogo.Image == null)
                    {
                        this.picLogo.Image = ResManager.GetBackgroundImage("contact_import");
                    }
                    this.picLogo.Visible = true;
                    // Validation runs again because a return through Prev keeps the file that was
                    // already chosen.
                    this.ImportStep1ValidCheck(this, EventArgs.Empty);
                    break;

                case PageStep.ImportStep2:
                    this.pnlExport.Visible = false;
                    this.pnlImport1.Visible = false;
                    this.pnlImport2.Visible = true;
                    this.btn1.Tag = PageStep.ImportStep1;
                    this.btn1.Text = this.GetStr("Sid.Frm_Button_Prev");
                    this.btn1.Visible = true;
                    this.btn2.Tag = PageStep.ImportFinal;
                    this.btn2.Text = this.GetStr("Sid.Frm_Button_Import");
                    this.picLogo.Visible = true;
                    // Import stays disabled until a node is selected in the tree, which
                    // ImportProcess relies on.
                    this.ImportStep2ValidCheck(this, EventArgs.Empty);
                    break;
            }
            this.ResumeLayout();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Removes the handlers that the matching Initialize*Mode method added to the statically
        /// reached Command and DataManager events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (this._pageMode == PageMode.Export)
            {
                this.DisposeExport();
            }
            else if (this._pageMode == PageMode.Import)
            {
                this.DisposeImport();
            }

            base.Dispose(disposing);
        }
        #endregion
        #region 폼 디자인

        private void InitializeComponent()
        {
            this.lblTopLine = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btn1 = new DevExpress.XtraEditors.SimpleButton();
            this.pnlImport2 = new System.Windows.Forms.Panel();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.treeImport = new Dorverix.CafeMessenger.Controls.OrganizationTreeView();
            this.lbl_IM_Group = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn2 = new DevExpress.XtraEditors.SimpleButton();
            this.pnlImport1 = new System.Windows.Forms.Panel();
            this.lbl_IM_Info = new System.Windows.Forms.Label();
            this.grp_IM_Option = new System.Windows.Forms.GroupBox();
            this.rdo_IM_Option3 = new System.Windows.Forms.RadioButton();
            this.rdo_IM_Option2 = new System.Windows.Forms.RadioButton();
            this.rdo_IM_Option1 = new System.Windows.Forms.RadioButton();
            this.btn_IM_Find = new DevExpress.XtraEditors.SimpleButton();
            this.txt_IM_FileName = new System.Windows.Forms.TextBox();
            this.lbl_IM_FileName = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlExport = new System.Windows.Forms.Panel();
            this.btn_EV_Del = new DevExpress.XtraEditors.SimpleButton();
            this.txt_EX_FileName = new System.Windows.Forms.TextBox();
            this.lbl_EX_FileName = new System.Windows.Forms.Label();
            this.btn_EX_Find = new DevExpress.XtraEditors.SimpleButton();
            this.txt_EX_Path = new System.Windows.Forms.TextBox();
            this.lbl_EX_Path = new System.Windows.Forms.Label();
            this.chk_EX_OnlyPsn = new System.Windows.Forms.CheckBox();
            this.lstExport = new Gallatia.Windows.Forms.SmartListBox();
            this.lbl_EX_Cnt = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.pnlImport2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.pnlImport1.SuspendLayout();
            this.grp_IM_Option.SuspendLayout();
            this.pnlExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTopLine
            // 
            this.lblTopLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(207)))), ((int)(((byte)(207)))));
            this.lblTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTopLine.Location = new System.Drawing.Point(0, 27);
            this.lblTopLine.Name = "lblTopLine";
            this.lblTopLine.Size = new System.Drawing.Size(952, 1);
            this.lblTopLine.TabIndex = 9;
            // 
            // picLogo
            // 
            this.picLogo.Location = new System.Drawing.Point(470, 55);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(122, 304);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.TabIndex = 8;
            this.picLogo.TabStop = false;
            this.picLogo.Visible = false;
            // 
            // btn1
            // 
            this.btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn1.Location = new System.Drawing.Point(213, 528);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(75, 27);
            this.btn1.TabIndex = 7;
            this.btn1.Text = "< 이전";
            // 
            // pnlImport2
            // 
            this.pnlImport2.Controls.Add(this.panelControl1);
            this.pnlImport2.Controls.Add(this.lbl_IM_Group);
            this.pnlImport2.Location = new System.Drawing.Point(478, 300);
            this.pnlImport2.Name = "pnlImport2";
            this.pnlImport2.Size = new System.Drawing.Size(464, 250);
            this.pnlImport2.TabIndex = 4;
            this.pnlImport2.Visible = false;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.treeImport);
            this.panelControl1.Location = new System.Drawing.Point(122, 30);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(342, 220);
            this.panelControl1.TabIndex = 2;
            // 
            // treeImport
            // 
            this.treeImport.BackgroundImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.treeImport.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(new Dorverix.Windows.Forms.Skin.BorderLine("#FF6D6D6D", "#FF6D6D6D", 1), new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FF474747", 1), new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FF474747", 1), new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FF474747", 1));
            this.treeImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeImport.GroupFilter = "";
            this.treeImport.GroupValueMember = "";
            this.treeImport.ItemFilter = "";
            this.treeImport.ItemGroupKey = null;
            this.treeImport.ItemValueMember = "";
            this.treeImport.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(159)))), ((int)(((byte)(27)))));
            this.treeImport.Location = new System.Drawing.Point(2, 2);
            this.treeImport.LostFocusDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250))))), System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217))))), true, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
            this.treeImport.MouseOnDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(235)))), ((int)(((byte)(255))))), System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(203)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(190)))), ((int)(((byte)(212))))), true, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
            this.treeImport.Name = "treeImport";
            this.treeImport.NormalDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250))))), System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217))))), false, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
            this.treeImport.OwnerDrawBorder = true;
            this.treeImport.OwnerDrawImage = true;
            this.treeImport.OwnerDrawText = true;
            this.treeImport.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.treeImport.SelectedDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(178)))), ((int)(((byte)(237))))), System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(235)))), ((int)(((byte)(255))))), System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(203)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(190)))), ((int)(((byte)(212))))), true, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
            this.treeImport.SelectedImageIndex = 0;
            this.treeImport.Size = new System.Drawing.Size(338, 216);
            this.treeImport.TabIndex = 1;
            this.treeImport.UseOrderByName = false;
            // 
            // lbl_IM_Group
            // 
            this.lbl_IM_Group.Location = new System.Drawing.Point(120, 0);
            this.lbl_IM_Group.Name = "lbl_IM_Group";
            this.lbl_IM_Group.Size = new System.Drawing.Size(341, 23);
            this.lbl_IM_Group.TabIndex = 0;
            this.lbl_IM_Group.Text = "대상 그룹 선택:";
            this.lbl_IM_Group.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(394, 528);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "취소";
            // 
            // btn2
            // 
            this.btn2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn2.Location = new System.Drawing.Point(294, 528);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(75, 27);
            this.btn2.TabIndex = 5;
            this.btn2.Text = "다음 >";
            // 
            // pnlImport1
            // 
            this.pnlImport1.Controls.Add(this.lbl_IM_Info);
            this.pnlImport1.Controls.Add(this.grp_IM_Option);
            this.pnlImport1.Controls.Add(this.btn_IM_Find);
            this.pnlImport1.Controls.Add(this.txt_IM_FileName);
            this.pnlImport1.Controls.Add(this.lbl_IM_FileName);
            this.pnlImport1.Location = new System.Drawing.Point(478, 35);
            this.pnlImport1.Name = "pnlImport1";
            this.pnlImport1.Size = new System.Drawing.Size(464, 250);
            this.pnlImport1.TabIndex = 3;
            this.pnlImport1.Visible = false;
            // 
            // lbl_IM_Info
            // 
            this.lbl_IM_Info.AutoSize = true;
            this.lbl_IM_Info.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl_IM_Info.Location = new System.Drawing.Point(120, 165);
            this.lbl_IM_Info.Name = "lbl_IM_Info";
            this.lbl_IM_Info.Size = new System.Drawing.Size(275, 14);
            this.lbl_IM_Info.TabIndex = 4;
            this.lbl_IM_Info.Text = "※ 보안문서 암호화 해제 후 사용하시기 바랍니다.";
            this.lbl_IM_Info.Visible = false;
            // 
            // grp_IM_Option
            // 
            this.grp_IM_Option.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grp_IM_Option.Controls.Add(this.rdo_IM_Option3);
            this.grp_IM_Option.Controls.Add(this.rdo_IM_Option2);
            this.grp_IM_Option.Controls.Add(this.rdo_IM_Option1);
            this.grp_IM_Option.Enabled = false;
            this.grp_IM_Option.Location = new System.Drawing.Point(122, 60);
            this.grp_IM_Option.Name = "grp_IM_Option";
            this.grp_IM_Option.Size = new System.Drawing.Size(342, 100);
            this.grp_IM_Option.TabIndex = 3;
            this.grp_IM_Option.TabStop = false;
            this.grp_IM_Option.Text = "옵션";
            // 
            // rdo_IM_Option3
            // 
            this.rdo_IM_Option3.AutoSize = true;
            this.rdo_IM_Option3.Location = new System.Drawing.Point(10, 70);
            this.rdo_IM_Option3.Name = "rdo_IM_Option3";
            this.rdo_IM_Option3.Size = new System.Drawing.Size(169, 18);
            this.rdo_IM_Option3.TabIndex = 2;
            this.rdo_IM_Option3.Text = "같은 항목은 가져오지 않음";
            this.rdo_IM_Option3.UseVisualStyleBackColor = true;
            // 
            // rdo_IM_Option2
            // 
            this.rdo_IM_Option2.AutoSize = true;
            this.rdo_IM_Option2.Checked = true;
            this.rdo_IM_Option2.Location = new System.Drawing.Point(10, 45);
            this.rdo_IM_Option2.Name = "rdo_IM_Option2";
            this.rdo_IM_Option2.Size = new System.Drawing.Size(205, 18);
            this.rdo_IM_Option2.TabIndex = 1;
            this.rdo_IM_Option2.TabStop = true;
            this.rdo_IM_Option2.Text = "같은 항목을 둘 이상 만들 수 있음";
            this.rdo_IM_Option2.UseVisualStyleBackColor = true;
            // 
            // rdo_IM_Option1
            // 
            this.rdo_IM_Option1.AutoSize = true;
            this.rdo_IM_Option1.Location = new System.Drawing.Point(10, 20);
            this.rdo_IM_Option1.Name = "rdo_IM_Option1";
            this.rdo_IM_Option1.Size = new System.Drawing.Size(209, 18);
            this.rdo_IM_Option1.TabIndex = 0;
            this.rdo_IM_Option1.Text = "같은 항목은 가져온 항목으로 바꿈";
            this.rdo_IM_Option1.UseVisualStyleBackColor = true;
            // 
            // btn_IM_Find
            // 
            this.btn_IM_Find.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_IM_Find.Location = new System.Drawing.Point(395, 30);
            this.btn_IM_Find.Name = "btn_IM_Find";
            this.btn_IM_Find.Size = new System.Drawing.Size(69, 23);
            this.btn_IM_Find.TabIndex = 2;
            this.btn_IM_Find.Text = "찾아보기";
            // 
            // txt_IM_FileName
            // 
            this.txt_IM_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_IM_FileName.Location = new System.Drawing.Point(122, 30);
            this.txt_IM_FileName.Name = "txt_IM_FileName";
            this.txt_IM_FileName.ReadOnly = true;
            this.txt_IM_FileName.Size = new System.Drawing.Size(267, 22);
            this.txt_IM_FileName.TabIndex = 1;
            // 
            // lbl_IM_FileName
            // 
            this.lbl_IM_FileName.Location = new System.Drawing.Point(120, 0);
            this.lbl_IM_FileName.Name = "lbl_IM_FileName";
            this.lbl_IM_FileName.Size = new System.Drawing.Size(341, 23);
            this.lbl_IM_FileName.TabIndex = 0;
            this.lbl_IM_FileName.Text = "가져올 파일:";
            this.lbl_IM_FileName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblInfo.Size = new System.Drawing.Size(952, 27);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "      파일로 내보낼 그룹 및 사용자를 조직도에서 끌어다 놓으세요!";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlExport
            // 
            this.pnlExport.Controls.Add(this.btn_EV_Del);
            this.pnlExport.Controls.Add(this.txt_EX_FileName);
            this.pnlExport.Controls.Add(this.lbl_EX_FileName);
            this.pnlExport.Controls.Add(this.btn_EX_Find);
            this.pnlExport.Controls.Add(this.txt_EX_Path);
            this.pnlExport.Controls.Add(this.lbl_EX_Path);
            this.pnlExport.Controls.Add(this.chk_EX_OnlyPsn);
            this.pnlExport.Controls.Add(this.lstExport);
            this.pnlExport.Controls.Add(this.lbl_EX_Cnt);
            this.pnlExport.Location = new System.Drawing.Point(8, 35);
            this.pnlExport.Name = "pnlExport";
            this.pnlExport.Size = new System.Drawing.Size(464, 250);
            this.pnlExport.TabIndex = 2;
            // 
            // btn_EV_Del
            // 
            this.btn_EV_Del.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_EV_Del.Location = new System.Drawing.Point(0, 0);
            this.btn_EV_Del.Name = "btn_EV_Del";
            this.btn_EV_Del.Size = new System.Drawing.Size(78, 20);
            this.btn_EV_Del.TabIndex = 8;
            this.btn_EV_Del.Text = "선택 삭제";
            // 
            // txt_EX_FileName
            // 
            this.txt_EX_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_EX_FileName.Location = new System.Drawing.Point(86, 217);
            this.txt_EX_FileName.Name = "txt_EX_FileName";
            this.txt_EX_FileName.ReadOnly = true;
            this.txt_EX_FileName.Size = new System.Drawing.Size(303, 22);
            this.txt_EX_FileName.TabIndex = 7;
            // 
            // lbl_EX_FileName
            // 
            this.lbl_EX_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_EX_FileName.Location = new System.Drawing.Point(0, 216);
            this.lbl_EX_FileName.Name = "lbl_EX_FileName";
            this.lbl_EX_FileName.Size = new System.Drawing.Size(80, 23);
            this.lbl_EX_FileName.TabIndex = 6;
            this.lbl_EX_FileName.Text = "파일 이름:";
            this.lbl_EX_FileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btn_EX_Find
            // 
            this.btn_EX_Find.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_EX_Find.Location = new System.Drawing.Point(395, 189);
            this.btn_EX_Find.Name = "btn_EX_Find";
            this.btn_EX_Find.Size = new System.Drawing.Size(69, 23);
            this.btn_EX_Find.TabIndex = 5;
            this.btn_EX_Find.Text = "찾아보기";
            // 
            // txt_EX_Path
            // 
            this.txt_EX_Path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_EX_Path.Location = new System.Drawing.Point(86, 190);
            this.txt_EX_Path.Name = "txt_EX_Path";
            this.txt_EX_Path.ReadOnly = true;
            this.txt_EX_Path.Size = new System.Drawing.Size(303, 22);
            this.txt_EX_Path.TabIndex = 4;
            // 
            // lbl_EX_Path
            // 
            this.lbl_EX_Path.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_EX_Path.Location = new System.Drawing.Point(0, 189);
            this.lbl_EX_Path.Name = "lbl_EX_Path";
            this.lbl_EX_Path.Size = new System.Drawing.Size(80, 23);
            this.lbl_EX_Path.TabIndex = 3;
            this.lbl_EX_Path.Text = "파일 위치:";
            this.lbl_EX_Path.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chk_EX_OnlyPsn
            // 
            this.chk_EX_OnlyPsn.Location = new System.Drawing.Point(86, 0);
            this.chk_EX_OnlyPsn.Name = "chk_EX_OnlyPsn";
            this.chk_EX_OnlyPsn.Size = new System.Drawing.Size(186, 23);
            this.chk_EX_OnlyPsn.TabIndex = 0;
            this.chk_EX_OnlyPsn.Text = "개인 연락처만 포함합니다.";
            this.chk_EX_OnlyPsn.UseVisualStyleBackColor = true;
            // 
            // lstExport
            // 
            this.lstExport.AllowDrop = true;
            this.lstExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstExport.BackColor = System.Drawing.Color.White;
            this.lstExport.CheckBoxs = true;
            this.lstExport.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lstExport.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstExport.ColumnWidth = 60;
            this.lstExport.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstExport.GridLines = true;
            this.lstExport.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.lstExport.ItemHeight = 21;
            this.lstExport.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstExport.Location = new System.Drawing.Point(0, 25);
            this.lstExport.MultiSelect = true;
            this.lstExport.Name = "lstExport";
            this.lstExport.ScrollAlwaysVisible = true;
            this.lstExport.Size = new System.Drawing.Size(464, 150);
            this.lstExport.TabIndex = 2;
            this.lstExport.ViewMode = Gallatia.Windows.Forms.ViewMode.Detail;
            // 
            // lbl_EX_Cnt
            // 
            this.lbl_EX_Cnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_EX_Cnt.Location = new System.Drawing.Point(314, 0);
            this.lbl_EX_Cnt.Name = "lbl_EX_Cnt";
            this.lbl_EX_Cnt.Size = new System.Drawing.Size(150, 23);
            this.lbl_EX_Cnt.TabIndex = 1;
            this.lbl_EX_Cnt.Text = "연락처: 0 건";
            this.lbl_EX_Cnt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmExport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(952, 568);
            this.Controls.Add(this.lblTopLine);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.pnlImport2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.pnlImport1);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.pnlExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.Tag = "480, 360";
            this.Text = "주소록 가져오기/내보내기";
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.pnlImport2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.pnlImport1.ResumeLayout(false);
            this.pnlImport1.PerformLayout();
            this.grp_IM_Option.ResumeLayout(false);
            this.grp_IM_Option.PerformLayout();
            this.pnlExport.ResumeLayout(false);
            this.pnlExport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Export

        /// <summary>
        /// Subscribes to user-list results, builds the ten list columns, fills in the default path
        /// and file name, wires the list and control events, and binds the list to _dvUser.
        /// </summary>
        private void InitializeExportMode()
        {
            Command.UserListRecevied += this.UserListRecevied;

            #region SmartListBox Design

            SmartColumnHeader header = new SmartColumnHeader();
            // Every column's ColumnName must match a column of UserTable, because GetCellToString
            // and the sort expression index rows by that name.
            header.Name = "uNM";
            header.ColumnName = "uNM";
            header.Text = GetStr("Sid.Frm_Txt_Name");
            header.Width = 70;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "cNM";
            header.ColumnName = "cNM";
            header.Text = GetStr("Sid.Frm_Txt_Company");
            header.Width = 70;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "dept";
            header.ColumnName = "dept";
            header.Text = GetStr("Sid.Frm_Txt_Dept");
            header.Width = 70;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "poz";
            header.ColumnName = "poz";
            header.Text = GetStr("Sid.Frm_Txt_Position");
            header.Width = 90;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "tel1";
            header.ColumnName = "tel1";
            header.Text = GetStr("Sid.Frm_Txt_FullTel");
            header.Width = 100;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "tel2";
            header.ColumnName = "tel2";
            header.Text = GetStr("Sid.Frm_Txt_Tel2");
            header.Width = 100;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "mob1";
            header.ColumnName = "mob1";
            header.Text = GetStr("Sid.Frm_Txt_Mobile");
            header.Width = 100;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "memo";
            header.ColumnName = "memo";
            header.Text = GetStr("Sid.Frm_Txt_Memo");
            header.Width = 70;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "eml1";
            header.ColumnName = "eml1";
            header.Text = GetStr("Sid.Frm_Txt_Email1");
            header.Width = 130;
            this.lstExport.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "eml2";
            header.ColumnName = "eml2";
            header.Text = GetStr("Sid.Frm_Txt_Email2");
            header.Width = 130;
            this.lstExport.Columns.Add(header);

            #endregion SmartListBox Design

            this.txt_EX_Path.Text = CoreUtils.MyDocumentPath;
            // The default name is a localized label, an underscore, today's date in yyyy.MM.dd
            // form and a .CSV extension.
            this.txt_EX_FileName.Text = string.Format("{0}_{1}.CSV", GetStr("Sid.Frm_Txt_ContactList"), DateTime.Now.ToString("yyyy.MM.dd"));

            this.lstExport.ColumnClick += this.ExportListColumnClick;
            this.lstExport.DrawSubItem += this.ExportListDrawSubItem;
            this.lstExport.DragDrop += this.ExportListDragDrop;
            this.lstExport.DragEnter += this.ExportListDragEnter;
            this.lstExport.MeasureColumnWidth += this.ExportListMeasureColumnWidth;

            this.lstExport.DisplayMember = "uNM";
            this.lstExport.ValueMember = "uID";
            this.lstExport.DataSource = this._dvUser;
            this.lstExport.DataBinding();
            // ListChanged is hooked after the first binding, so the count label and the Export
            // button start to follow the view only on later changes.
            this._dvUser.ListChanged += this.UserDataView_ListChanged;

            this.chk_EX_OnlyPsn.CheckedChanged += this.ExportPersonalOnly_CheckedChanged;
            this.txt_EX_FileName.TextChanged += this.ExportValidCheck;
            this.txt_EX_Path.TextChanged += this.ExportValidCheck;
            this.btn_EX_Find.Click += this.ExportFolderFind_Click;
            this.btn_EV_Del.Click += this.ExportUserDeleteClick;

            // When the user's rights allow only personal contacts, the box is locked on. Setting
            // Checked fires ExportPersonalOnly_CheckedChanged, which was attached above, so the
            // filter is applied at once.
            if (MyInfo.Instance.Auth.OnlyPersonalUserExport)
            {
                this.chk_EX_OnlyPsn.Enabled = false;
                this.chk_EX_OnlyPsn.Checked = true;
            }

            this.lstExport.Reset();
        }

        private void DisposeExport()
        {
            Command.UserListRecevied -= this.UserListRecevied;
        }

        #endregion

        /// <summary>
        /// 연락처 내보내기 처리
        /// </summary>
        private void ExportProcess()
        {
            // The path and name are joined with a backslash. Both text boxes are read-only, so
            // their values come from the defaults or the save dialog.
            string filename = this.txt_EX_Path.Text + "\\";
            filename += this.txt_EX_FileName.Text;
            OutlookContactParser parser = new OutlookContactParser(",");
            parser.Write(this._dvUser, filename);
            // The form closes only after Write returns. If Write throws, SetPageStep's catch shows
            // the message and the form stays open.
            this.Close();
        }

        private void ExportValidCheck(object sender, EventArgs e)
        {
            this.ExportValidCheck();
        }

        /// <summary>
        /// The Export button is enabled only when the view has at least one visible row and both
        /// the trimmed file name and the trimmed path are non-empty. A personal-only filter that
        /// hides every row therefore disables it.
        /// </summary>
        private void ExportValidCheck()
        {
            bool isValid = false;

            isValid = this._dvUser.Count > 0;

            if (isValid)
            {
                isValid = this.txt_EX_FileName.Text.Trim().Length > 0;
            }

            if (isValid)
            {
                isValid = this.txt_EX_Path.Text.Trim().Length > 0;
            }

            this.btn2.Enabled = isValid;
        }

        private void UserDataView_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The count is formatted with grouping; for example, 1234 rows show as "1,234".
            this.lbl_EX_Cnt.Text = string.Format(GetStr("Sid.Frm_Contact_Export_Count"), this._dvUser.Count.ToString("#,##0"));
            this.ExportValidCheck();
        }

        private void ExportPersonalOnly_CheckedChanged(object sender, EventArgs e)
        {
            string rowFilter = string.Empty;
            if (this.chk_EX_OnlyPsn.Checked)
            {
                // Produces "uTY=2 AND (ruID='' OR ruID=NULL)", which keeps rows of that user type
                // that have an empty or null ruID. Unchecking sets an empty filter, which shows
                // every row again.
                rowFilter = string.Format("{0}={1} AND ({2}='' OR {2}=NULL)", "uTY", 2, "ruID");
            }
            this._dvUser.RowFilter = rowFilter;
        }

        private void ExportFolderFind_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = CoreUtils.CreateSaveFileDialog();
            dialog.AddExtension = true;
            dialog.Filter = this.GetStr("Sid.Frm_Contact_Import_Comma");
            dialog.FilterIndex = 0;
            dialog.InitialDirectory = this.txt_EX_Path.Text;
            dialog.SupportMultiDottedExtensions = true;
            dialog.Title = this.GetStr("Sid.Frm_Contact_Export_SelectFolder");
            dialog.FileName = this.txt_EX_FileName.Text;

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The chosen file is split into folder and name. Changing either text fires
                // ExportValidCheck through TextChanged.
                FileInfo info = new FileInfo(dialog.FileName);
                this.txt_EX_Path.Text = info.DirectoryName;
                this.txt_EX_FileName.Text = info.Name;
            }
        }

        /// <summary>
        /// Toggles the list's single sort state. None or Descending becomes ASC and Ascending
        /// becomes DESC, and the result is applied to the view by column name. Because the state is
        /// shared, a click on "poz" after an ascending sort on another column gives "poz DESC".
        /// </summary>
        private void ExportListColumnClick(object sender, ColumnClickEventArgs e)
        {
            SmartListBox listView = this.lstExport;
            SortOrder state = listView.SortOrder;
            string colName = listView.Columns[e.Column].ColumnName;
            string sql = colName;

            switch (state)
            {
                case SortOrder.None:
                case SortOrder.Descending:
                    state = SortOrder.Ascending;
                    sql += " ASC";
                    break;

                case SortOrder.Ascending:
                    state = SortOrder.Descending;
                    sql += " DESC";
                    break;
            }
            this._dvUser.Sort = sql;
            listView.SortOrder = state;
        }

        /// <summary>
        /// Owner-draws one cell. The bounds are shrunk by the list's padding. When check boxes are
        /// on and the cell is in the first column, a 15-pixel box is drawn and the text is shifted
        /// 18 pixels to the right.
        /// </summary>
        private void ExportListDrawSubItem(object sender, SmartDrawSubItemEventArgs e)
        {
            SmartListBox listBox = sender as SmartListBox;
            Rectangle rect = e.Bounds;
            rect.Y += listBox.Padding.Top;
            rect.Height -= listBox.Padding.Vertical;

            if (listBox.CheckBoxs && e.ColumnHeader.Index == 0)
            {
                Rectangle cbRect = rect;
                cbRect.Width = 15;
                SmartListBox.OnDrawCheckBox(e.Graphics, cbRect, e.State);
                rect.X += 18;
                rect.Width -= 18;
            }
            StringFormat format = this.GetContentsStringFormat(e.ColumnHeader.TextAlign, ref rect);
            var text = this.GetCellToString(e.ColumnHeader.ColumnName, e.Row);

            e.Graphics.DrawString(text, e.Font, new SolidBrush(e.ForeColor), rect, format);
        }

        /// <summary>
        /// Sizes a column to its measured cell text plus a 6-pixel margin, using the same text that
        /// GetCellToString gives for drawing.
        /// </summary>
        private void ExportListMeasureColumnWidth(object sender, SmartMeasureColumnWidthArgs e)
        {
            SmartListBox listBox = sender as SmartListBox;
            Graphics g = Graphics.FromHwnd(this.Handle);
            Font font = listBox != null ? listBox.Font : this.Font;
            string text = this.GetCellToString(e.ColumnHeader.ColumnName, e.Row);
            e.Width = (int)g.MeasureString(text, font).Width + 6;
        }

        /// <summary>
        /// Builds a single-line, vertically centered format that ends clipped text with an
        /// ellipsis. Right alignment also narrows the bounds by 5 pixels, which is why the bounds
        /// are passed by ref.
        /// </summary>
        private StringFormat GetContentsStringFormat(HorizontalAlignment align, ref Rectangle bounds)
        {
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap, Encoding.Default.CodePage);
            format.Trimming = StringTrimming.EllipsisCharacter;
            // This replaces the flags given to the constructor.
            format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
            format.LineAlignment = StringAlignment.Center;

            switch (align)
            {
                case HorizontalAlignment.Left:
                    format.Alignment = StringAlignment.Near;
                    break;

                case HorizontalAlignment.Center:
                    format.Alignment = StringAlignment.Center;
                    break;

                case HorizontalAlignment.Right:
                    format.Alignment = StringAlignment.Far;
                    bounds.Width -= 5;
                    break;
            }

            return format;
        }

        /// <summary>
        /// The phone columns go through ClientUtils.ConvertPhoneNumber with the row's origin user
        /// type. Every other column uses the plain value's ToString, which gives an empty string
        /// for DBNull.
        /// </summary>
        private string GetCellToString(string columnName, DataRow row)
        {
            string cellText = string.Empty;

            switch (columnName)
            {
                case "tel1":
                case "tel2":
                case "mob1":
                    UserType userType = Data.DataTables.UserTable.GetOriginUserType(row);
                    cellText = DataRowUtils.GetString(row, columnName);
                    cellText = ClientUtils.ConvertPhoneNumber(userType, cellText);
                    break;

                default:
                    cellText = row[columnName].ToString();
                    break;
            }

            return cellText;
        }

        private void ExportUserDeleteClick(object sender, EventArgs e)
        {
            // Rows in _dtUser are only ever added, so Delete removes them from the table outright.
            // The list is then rebound, and ListChanged updates the count.
            List<DataRow> selectedMembers = this.lstExport.SelectedDataRows;
            if (selectedMembers == null || selectedMembers.Count == 0)
            {
                return;
            }
            foreach (DataRow member in selectedMembers)
            {
                member.Delete();
            }
            this.lstExport.DataBinding();
            this.lstExport.Reset();
        }

        /// <summary>
        /// Accepts a single tree node, an array of nodes or a DataRow. DragEnter also shows a copy
        /// effect for a file drop, but no branch here handles file drops.
        /// </summary>
        private void ExportListDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (node != null)
                {
                    this.UserAdd(node);
                }
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode[])))
            {
                TreeNode[] nodes = (TreeNode[])e.Data.GetData(typeof(TreeNode[]));
                if (nodes == null)
                {
                    return;
                }
                this.UserAdd(nodes);
            }
            else if (e.Data.GetDataPresent(typeof(DataRow)))
            {
                DataRow row = e.Data.GetData(typeof(DataRow)) as DataRow;
                if (row == null)
                {
                    return;
                }
                this.UserAdd(row);
            }
        }

        private void ExportListDragEnter(object sender, DragEventArgs e)
        {
            base.OnDragEnter(e);
            // Only these four data formats get the Copy effect; for any other drag the effect is
            // left as it was.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)
                || e.Data.GetDataPresent(typeof(TreeNode))
                || e.Data.GetDataPresent(typeof(TreeNode[]))
                || e.Data.GetDataPresent(typeof(DataRow)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// 드래그&드롭으로 사용자를 추가
        /// </summary>
        internal void UserAdd(TreeNode node)
        {
            // A group whose loaded child count differs from its cCnt column is only partly loaded.
            // Its users are then requested from the server, and they arrive later in
            // UserListRecevied. For example, a group with cCnt 5 and 3 loaded children triggers a
            // request, and the 3 loaded children are still added now.
            if (node.NodeType == TreeNodeType.Group)
            {
                int childCnt = DataRowUtils.GetInt32(node.RefDataRow, Data.DataTables.GroupTable.COL_CHILD_CNT);
                if ((!node.HasChild && childCnt > 0) || (node.HasChild && node.ChildNodeCount != childCnt))
                {
                    GroupType gType = (GroupType)(byte)node.RefDataRow[Data.DataTables.GroupTable.COL_GROUP_TYPE];
                    int gId = (int)node.RefDataRow[Data.DataTables.GroupTable.COL_GROUP_ID];
                    this.GetUserList(gType, gId);
                }

                // Recurses into the children that are already loaded. Any duplicates from the
                // later server reply are dropped by UserAdd(DataRow).
                foreach (TreeNode tn in node.Nodes)
                {
                    this.UserAdd(tn);
                }
            }
            else if (node.NodeType == TreeNodeType.Item)
            {
                DataRow foundRow = node.RefDataRow;
                this.UserAdd(foundRow);
            }
        }

        /// <summary>
        /// 드래그&드롭으로 사용자를 추가
        /// </summary>
        internal void UserAdd(TreeNode[] nodes)
        {
            // Adds each dropped node in turn, with the same recursion and duplicate checks as for
            // a single node.
            foreach (TreeNode node in nodes)
            {
                this.UserAdd(node);
            }
        }

        /// <summary>
        /// 드래그&드롭으로 사용자를 추가
        /// </summary>
        internal void UserAdd(DataRow row)
        {
            // Only active rows from a table named "User" are taken. Each is copied into a new
            // _dtUser row before the duplicate check, so the source table is left unchanged.
            if (!CoreUtils.StringEquals(row.Table.TableName, "User"))
            {
                return;
            }
            if (!DataRowUtils.DataRowIsActive(row))
            {
                return;
            }

            DataRow newRow = this._dtUser.NewRow();
            DataRowUtils.DataRowCopy(row, ref newRow);

            string refUserId = CoreUtils.ConvertQueryStr((string)newRow["ruID"]);
            string rowFilter = string.Empty;
            // Rows without a ruID are matched on user id and user type, and rows with one are
            // matched on ruID and user type. Two entries that share a ruID and type therefore
            // count as one contact. The values pass through CoreUtils.ConvertQueryStr before they
            // are quoted.
            if (string.IsNullOrEmpty(refUserId))
            {
                rowFilter = string.Format("{0}='{1}' AND {2}={3}", Data.DataTables.UserTable.COL_USER_ID
                    , CoreUtils.ConvertQueryStr((string)newRow[Data.DataTables.UserTable.COL_USER_ID]), Data.DataTables.UserTable.COL_USER_TYPE, newRow[Data.DataTables.UserTable.COL_USER_TYPE]);
            }
            else
            {
                rowFilter = string.Format("{0}='{1}' AND {2}={3}", Data.DataTables.UserTable.COL_REF_USER_ID
                    , CoreUtils.ConvertQueryStr((string)newRow[Data.DataTables.UserTable.COL_REF_USER_ID]), Data.DataTables.UserTable.COL_USER_TYPE, newRow[Data.DataTables.UserTable.COL_USER_TYPE]);
            }
            DataRow[] foundRows = this._dtUser.Select(rowFilter);
            if (foundRows.Length == 0)
            {
                this._dtUser.Rows.Add(newRow);
            }
        }

        private void GetUserList(GroupType groupType, int groupId)
        {
            // Passes this form as the owner, so UserListRecevied can tell its own replies apart
            // from other windows' requests.
            Command.GetUserList(this, groupType, groupId, false);
        }

        /// <summary>
        /// Skips replies owned by others and replies that reach a disposed or handle-less form,
        /// then moves to the UI thread. User tables are added row by row, and each returned group
        /// triggers its own request, so nested groups are fetched level by level.
        /// </summary>
        private void UserListRecevied(object sender, DataTableEventArgs e)
        {
            if (!object.ReferenceEquals(e.Owner, this))
            {
                return;
            }
            if (this.IsDisposed)
            {
                return;
            }
            if (!this.IsHandleCreated)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DataTableEventArgs>(this.UserListRecevied), new object[] { sender, e });
                return;
            }
            foreach (DataTable table in e.Tables)
            {
                switch (table.TableName)
                {
                    case "User":
                        foreach (DataRow row in table.Rows)
                        {
                            this.UserAdd(row);
                        }
                        break;

                    case "Group":
                        foreach (DataRow row in table.Rows)
                        {
                            GroupType gType = (GroupType)(byte)row[Data.DataTables.GroupTable.COL_GROUP_TYPE];
                            int gId = (int)row[Data.DataTables.GroupTable.COL_GROUP_ID];
                            this.GetUserList(gType, gId);
                        }
                        break;
                }
            }
        }

        #region Import

        /// <summary>
        /// 가져올 파일명(경로+파일명)
        /// </summary>
        private string ImportFileName
        {
            get { return this._importPath + "\\" + this._importFileName; }
        }

        private void InitializeImportMode()
        {
            // The tree is initialized before its events and group values are set, and then filled
            // from DataManager.Group.
            this.treeImport.Initialize();
            this.treeImport.OwnerDrawText = true;
            this.treeImport.IsFullMode = false;
            this.treeImport.NodeExpanding += this.TreeViewNodeExpanding;
            this.treeImport.DrawBorder += this.TreeViewDrawBorder;
            this.treeImport.MeasureNode += this.TreeViewMeasureNode;
            this.treeImport.SelectedIndexChanged += ImportStep2ValidCheck;
            this.treeImport.GroupTopValue = GroupRootValue;
            this.treeImport.GroupRootValue = GroupRootValue;

            // These subscriptions keep the tree in step with organization changes and are removed
            // in DisposeImport.
            DataManager.OrganizationMerged += this.OrganizationMerged;
            DataManager.OrganizationCleared += this.OrganizationCleared;

            // Step1
            this.txt_IM_FileName.Text = CoreUtils.MyDocumentPath;
            // The text box shows the documents folder, but the file name stays empty, so Next
            // stays disabled until a file is picked in the dialog.
            this._importPath = CoreUtils.MyDocumentPath;
            this._importFileName = string.Empty;
            this.txt_IM_FileName.TextChanged += this.ImportStep1ValidCheck;
            this.btn_IM_Find.Click += this.ImportFolderFind_Click;

            // Step2
            this.treeImport.SetData(DataManager.Group, null);
            this.GetUserList();
        }

        private void DisposeImport()
        {
            DataManager.OrganizationMerged -= this.OrganizationMerged;
            DataManager.OrganizationCleared -= this.OrganizationCleared;
        }

        /// <summary>
        /// 연락처 가져오기 처리
        /// </summary>
        private void ImportProcess()
        {
            // The form stays disabled while the server adds the users. It is enabled again by the
            // completed or failure handler, below when the file yields no users, or by SetPageStep's
            // catch when the file cannot be read.
            this.Enabled = false;
            // 파서 로직
            OutlookContactParser parser = new OutlookContactParser(",");
            // Read may throw; the exception then reaches SetPageStep's catch, which re-enables the
            // form.
            List<UserInfo> users = parser.Read(this.ImportFileName);
            Dorverix.Windows.Forms.TreeNode selectNode = this.treeImport.SelectedNode;
            // SelectedNode is not null here because btn2 is enabled on step 2 only once a node is
            // selected. Each imported user takes that group's id and name.
            GroupInfo groupInfo = new GroupInfo(selectNode.RefDataRow);
            if (users != null && users.Count > 0)
            {
                foreach (UserInfo user in users)
                {
                    user.GroupId = groupInfo.GroupId;
                    user.GroupName = groupInfo.GroupName;
                }
                // The handlers are added for each attempt and removed in both result handlers, so
                // a retry after a failure subscribes exactly once again.
                Command.UserAddRangeCompleted += this.UserAddRangeCompleted;
                Command.UserAddRangeFailure += this.UserAddRangeFailure;
                Command.UserAddRange(this, users);
            }
            else
            {
                XtraMessageBox.Show(this, this.GetStr("Sid.Frm_Contact_Import_FileError"), this.GetStr("Sid.Frm_Contact_Import_Cap"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Moves to the UI thread, unsubscribes both handlers and prefixes the success text with
        /// the row count of the first returned table; for example, 12 rows give "12" followed by
        /// the message. Then the form closes.
        /// </summary>
        private void UserAddRangeCompleted(object sender, DataTableEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DataTableEventArgs>(this.UserAddRangeCompleted), new object[] { sender, e });
                return;
            }

            Command.UserAddRangeCompleted -= this.UserAddRangeCompleted;
            Command.UserAddRangeFailure -= this.UserAddRangeFailure;

            XtraMessageBox.Show(this, e.Tables[0].Rows.Count + this.GetStr("Sid.Frm_Contact_Import_Success"), this.GetStr("Sid.Frm_Contact_Import_Cap"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Enabled = true;
            this.Close();
        }

        /// <summary>
        /// Shows the failure text, two line breaks and the error message, and then re-enables the
        /// form, which stays on step 2 so the user can retry.
        /// </summary>
        private void UserAddRangeFailure(object sender, ErrorEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<ErrorEventArgs>(this.UserAddRangeFailure), new object[] { sender, e });
                return;
            }

            Command.UserAddRangeCompleted -= this.UserAddRangeCompleted;
            Command.UserAddRangeFailure -= this.UserAddRangeFailure;

            XtraMessageBox.Show(this, this.GetStr("Sid.Frm_Contact_Import_Failure") + "\r\n\r\n" + e.Message, this.GetStr("Sid.Frm_Contact_Import_Cap"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Enabled = true;
        }

        /// <summary>
        /// Next is enabled only if a file name is stored and its upper-cased extension is ".CSV".
        /// For example, "list.csv" passes, while "list.txt" and "list" fail.
        /// </summary>
        private void ImportStep1ValidCheck(object sender, EventArgs e)
        {
            bool isValid = false;

            isValid = this._importFileName != null && this._importFileName.Length > 0;

            if (isValid)
            {
                FileInfo info = new FileInfo(this._importFileName);
                isValid = string.Equals(info.Extension.ToUpper(), ".CSV");
            }
            this.btn2.Enabled = isValid;
        }

        private void ImportStep2ValidCheck(object sender, EventArgs e)
        {
            // Also hooked to the tree's SelectedIndexChanged, so selecting or clearing a node
            // toggles the Import button.
            this.btn2.Enabled = this.treeImport.SelectedNode != null;
        }

        private void ImportFolderFind_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = CoreUtils.CreateOpenFileDialog();
            dialog.AddExtension = true;
            dialog.Filter = this.GetStr("Sid.Frm_Contact_Import_Comma");
            dialog.FilterIndex = 0;
            dialog.InitialDirectory = this._importPath;
            dialog.SupportMultiDottedExtensions = true;
            dialog.Title = this.GetStr("Sid.Frm_Contact_Import_SelectFile");
            dialog.FileName = this._importFileName;
            dialog.Multiselect = false;
            dialog.ReadOnlyChecked = true;

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                FileInfo info = new FileInfo(dialog.FileName);
                // The full path goes to the text box while the folder and name are stored apart.
                // The caret moves to the end so the file name stays visible. Validation is called
                // directly because picking the same file again does not fire TextChanged.
                this.txt_IM_FileName.Text = dialog.FileName;
                this._importPath = info.DirectoryName;
                this._importFileName = info.Name;
                this.txt_IM_FileName.SelectionStart = this.txt_IM_FileName.TextLength;
                this.ImportStep1ValidCheck(this, EventArgs.Empty);
            }
        }

        protected virtual void TreeViewNodeExpanding(object sender, TreeNodeEventArgs e)
        {
            // Only group rows with a gID and a positive cCnt cause a request. The tree's top value
            // is set to that group before its users are requested.
            if (e.NodeType == TreeNodeType.Group)
            {
                DataRow row = (e.Node.RefDataRow as DataRow);
                if (row == null || (row != null && row.IsNull("gID")))
                {
                    return;
                }
                // 조회된 사용자가 없으면..
                if ((int)row["cCnt"] <= 0)
                {
                    return;
                }
                int groupId = (int)row["gID"];
                this.treeImport.GroupTopValue = groupId;
                this.GetUserList(groupId);
            }
        }

        /// <summary>
        /// Moves to the UI thread, then repaints and rebinds the tree so that merged organization
        /// data appears.
        /// </summary>
        private void OrganizationMerged(object sender, OrganizationEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<OrganizationEventArgs>(this.OrganizationMerged), new object[] { sender, e });
                return;
            }

            this.treeImport.Invalidate();
            this.treeImport.DataBind();
        }

        /// <summary>
        /// Moves to the UI thread before clearing the tree.
        /// </summary>
        private void OrganizationCleared(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(this.OrganizationCleared), new object[] { sender, e });
                return;
            }

            this.treeImport.Clear();
        }

        protected virtual void TreeViewMeasureNode(object sender, MeasureNodeEventArgs e)
        {
            // The node width is the measured node text in the design font plus a 6-pixel margin.
            e.NodeWidth = (int)e.Graphics.MeasureString(this.treeImport.GetNodeText(e.Node), e.Design.Font).Width + 6;
        }

        private void TreeViewDrawBorder(object sender, PaintEventArgs e)
        {
            // The rectangle is shrunk by one pixel so the 1-pixel pen's right and bottom edges
            // fall inside the clip area.
            Rectangle rect = e.ClipRectangle;
            rect.Width -= 1;
            rect.Height -= 1;
            e.Graphics.DrawRectangle(new Pen(SkinUtil.SkinColors.ControlDark), rect);
        }

        /// <summary>
        /// 전체 사용자 조회
        /// </summary>
        protected void GetUserList()
        {
            // Requests the users under GroupRootValue, which is the tree's root group.
            this.GetUserList(GroupRootValue);
        }

        /// <summary>
        /// 사용자리스트(Flat) 받기
        /// </summary>
        protected void GetUserList(int groupId)
        {
            // Always sends a Department-type request with this form as the owner.
            Command.GetUserList(this, GroupType.Department, groupId, false);
        }

        #endregion
    }
}
