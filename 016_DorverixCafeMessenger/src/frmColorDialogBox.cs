using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 글꼴색 선택 창. SetColor로 받은 색에서 시작하고, 고른 색은 확인(OK) 뒤 GetColor로 돌려준다.
    /// </summary>
    internal class frmColorDialogBox : UxForm
    {
        private IContainer components = null;
        private ColorPickerPanel colorPicker;
        private Panel pnlBottom;
        private EdgeButton btnOK;
        private EdgeButton btnCancel;

        private Color _color = Color.Black;

        public frmColorDialogBox()
        {
            InitializeComponent();
            SuspendLayout();

            this.Icon = ResManager.GetIcon("font");
            this.btnOK.Text = Localizer.GetString(StringID.Frm_Button_Ok);
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);

            this.colorPicker.ColorChanged += this.PickerColorChanged;
            this.btnOK.Click += (sender, e) => this.DialogResult = DialogResult.OK;

            ResumeLayout(false);
        }

        /// <summary>
        /// 처음 보여 줄 색을 정한다.
        /// </summary>
        public void SetColor(Color color)
        {
            this._color = color;
            this.colorPicker.CurrentColor = color;
            this.colorPicker.NewColor = color;
        }

        /// <summary>
        /// 고른 색. 아무 색도 고르지 않았으면 SetColor로 받은 색이다.
        /// </summary>
        public Color GetColor()
        {
            return this._color;
        }

        private void PickerColorChanged(object sender, EventArgs e)
        {
            this._color = this.colorPicker.NewColor;
        }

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
            this.colorPicker = new ColorPickerPanel();
            this.pnlBottom = new Panel();
            this.btnOK = new EdgeButton();
            this.btnCancel = new EdgeButton();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // colorPicker
            // 
            this.colorPicker.BackColor = Color.FromArgb(240, 240, 240);
            this.colorPicker.Dock = DockStyle.Fill;
            this.colorPicker.Name = "colorPicker";
            this.colorPicker.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(197, 38);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.White;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Location = new Point(30, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 26);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "확인";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(110, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmColorDialogBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(197, 216);
            this.Controls.Add(this.colorPicker);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmColorDialogBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "글꼴 색";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
