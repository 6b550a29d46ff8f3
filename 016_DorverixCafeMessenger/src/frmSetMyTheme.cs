using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.Drawing;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 내 테마 설정 창. 기본 테마(SkinUtil.MainTheme)와 색 테마(Color_Theme_List에 적힌 테마 중 하나)를
    /// 고르고 [적용]하면 스킨에 바로 반영하고 환경 파일에 저장한다.
    /// </summary>
    internal class frmSetMyTheme : UxForm
    {
        private IContainer components = null;
        private Label lblMainTheme;
        private ListBox lstMainTheme;
        private Label lblColorTheme;
        private ListBox lstColorTheme;
        private Panel pnlBottom;
        private EdgeButton btnApply;
        private EdgeButton btnClose;

        public frmSetMyTheme()
        {
            InitializeComponent();
            SuspendLayout();

            this.Icon = ResManager.GetIcon("tree_deco");
            this.btnClose.Text = Localizer.GetString(StringID.Frm_Button_Cancel);

            foreach (MainTheme theme in Enum.GetValues(typeof(MainTheme)))
            {
                this.lstMainTheme.Items.Add(theme);
            }
            this.lstMainTheme.SelectedItem = SkinUtil.MainTheme;

            foreach (ColorThemeInfo info in ReadColorThemes())
            {
                this.lstColorTheme.Items.Add(info);
                if (string.Equals(info.Name, SkinUtil.ColorThemeVer5, StringComparison.OrdinalIgnoreCase))
                    this.lstColorTheme.SelectedItem = info;
            }

            this.lstColorTheme.DrawItem += this.ColorThemeDrawItem;
            this.btnApply.Click += this.ApplyClick;
            this.btnClose.Click += (sender, e) => this.Close();

            ResumeLayout(false);
        }

        /// <summary>
        /// The colour themes the site offers: Color_Theme_List names the keys, and each key holds one
        /// theme written as "Name:AARRGGBB,...".
        /// </summary>
        private static List<ColorThemeInfo> ReadColorThemes()
        {
            List<ColorThemeInfo> list = new List<ColorThemeInfo>();
            string keys = Localizer.GetString(StringID.Color_Theme_List);

            foreach (string key in keys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ColorThemeInfo info = ColorThemeInfo.FromString(Localizer.GetString(key.Trim()));
                if (info != null)
                    list.Add(info);
            }

            return list;
        }

        private void ColorThemeDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;

            ColorThemeInfo info = (ColorThemeInfo)this.lstColorTheme.Items[e.Index];
            Rectangle swatch = new Rectangle(e.Bounds.X + 4, e.Bounds.Y + 3, 32, e.Bounds.Height - 6);

            // The swatch shows the theme's gradient from its start to its end colour.
            if (!info.StartColor.IsEmpty && !info.EndColor.IsEmpty)
            {
                using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(swatch, info.StartColor, info.EndColor, 90f))
                    e.Graphics.FillRectangle(brush, swatch);
            }
            e.Graphics.DrawRectangle(Pens.Gray, swatch);

            TextRenderer.DrawText(e.Graphics, info.Name, e.Font, new Point(swatch.Right + 6, e.Bounds.Y + 4), e.ForeColor);
            e.DrawFocusRectangle();
        }

        private void ApplyClick(object sender, EventArgs e)
        {
            if (this.lstMainTheme.SelectedItem != null)
            {
                SkinUtil.MainTheme = (MainTheme)this.lstMainTheme.SelectedItem;
            }

            ColorThemeInfo color = this.lstColorTheme.SelectedItem as ColorThemeInfo;
            if (color != null)
            {
                SkinUtil.ColorThemeVer5 = color.Name;
            }

            // Saved at once, so the choice holds even if the messenger is not closed normally.
            SystemLoader.Environment.Etc.MainTheme = SkinUtil.MainTheme;
            SystemLoader.Environment.Etc.MainThemeVer5 = SkinUtil.MainThemeVer5;
            SystemLoader.Environment.Etc.ColorThemeVer5 = SkinUtil.ColorThemeVer5;
            SystemLoader.Environment.Write();

            this.Close();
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
            this.lblMainTheme = new Label();
            this.lstMainTheme = new ListBox();
            this.lblColorTheme = new Label();
            this.lstColorTheme = new ListBox();
            this.pnlBottom = new Panel();
            this.btnApply = new EdgeButton();
            this.btnClose = new EdgeButton();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainTheme
            // 
            this.lblMainTheme.Location = new Point(12, 10);
            this.lblMainTheme.Name = "lblMainTheme";
            this.lblMainTheme.Size = new Size(150, 18);
            this.lblMainTheme.TabIndex = 0;
            this.lblMainTheme.Text = "기본 테마";
            // 
            // lstMainTheme
            // 
            this.lstMainTheme.IntegralHeight = false;
            this.lstMainTheme.ItemHeight = 18;
            this.lstMainTheme.Location = new Point(12, 30);
            this.lstMainTheme.Name = "lstMainTheme";
            this.lstMainTheme.Size = new Size(150, 180);
            this.lstMainTheme.TabIndex = 1;
            // 
            // lblColorTheme
            // 
            this.lblColorTheme.Location = new Point(176, 10);
            this.lblColorTheme.Name = "lblColorTheme";
            this.lblColorTheme.Size = new Size(170, 18);
            this.lblColorTheme.TabIndex = 2;
            this.lblColorTheme.Text = "색 테마";
            // 
            // lstColorTheme
            // 
            this.lstColorTheme.DrawMode = DrawMode.OwnerDrawFixed;
            this.lstColorTheme.IntegralHeight = false;
            this.lstColorTheme.ItemHeight = 24;
            this.lstColorTheme.Location = new Point(176, 30);
            this.lstColorTheme.Name = "lstColorTheme";
            this.lstColorTheme.Size = new Size(170, 180);
            this.lstColorTheme.TabIndex = 3;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnApply);
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(360, 44);
            this.pnlBottom.TabIndex = 4;
            // 
            // btnApply
            // 
            this.btnApply.BackColor = Color.White;
            this.btnApply.FlatStyle = FlatStyle.Flat;
            this.btnApply.Location = new Point(178, 8);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(81, 28);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "적용";
            this.btnApply.UseVisualStyleBackColor = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.White;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Location = new Point(265, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(81, 28);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "취소";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // frmSetMyTheme
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(360, 266);
            this.Controls.Add(this.lblMainTheme);
            this.Controls.Add(this.lstMainTheme);
            this.Controls.Add(this.lblColorTheme);
            this.Controls.Add(this.lstColorTheme);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetMyTheme";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "내 테마";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
