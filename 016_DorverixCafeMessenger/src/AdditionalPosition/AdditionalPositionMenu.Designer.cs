using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.AdditionalPosition
{
    public class AdditionalPositionMenu : UserControl
    {
        #region 멤버 변수
        bool menuOnOff;
        Color onBackColor;
        Color offBackColor;
        Image onImage;
        Image offImage;
        Color onForeColor;
        Color offForeColor;
        string menuName;
        #endregion

        #region 멤버 속성
        // 이미지
        public Image OnImage
        {
            get
            {
                return onImage;
            }
            set
            {
                onImage = value;
            }
        }
        public Image OffImage
        {
            get
            {
                return offImage;
            }
            set
            {
                offImage = value;
            }
        }
        public Color OnForeColor
        {
            get
            {
                return onForeColor;
            }
            set
            {
                onForeColor = value;
            }
        }
        public Color OffForeColor
        {
            get
            {
                return offForeColor;
            }
            set
            {
                offForeColor = value;
            }
        }
        // 기능
        public Color OnBackColor
        {
            get
            {
                return onBackColor;
            }
            set
            {
                onBackColor = value;
            }
        }
        public Color OffBackColor
        {
            get
            {
                return offBackColor;
            }
            set
            {
                offBackColor = value;
            }
        }
        public string Text1Text
        {
            get
            {
                return lbl_Text1.Text;
            }
            set
            {
                lbl_Text1.Text = value;
            }
        }
        public string Text2Text
        {
            get
            {
                return lbl_Text2.Text;
            }
            set
            {
                lbl_Text2.Text = value;
            }
        }
        public bool MenuOnOff
        {
            get
            {
                return menuOnOff;
            }
            set
            {
                menuOnOff = value;
                SetOnOff();
            }
        }

        public string MenuName
        {
            get
            {
                return menuName;
            }
            set
            {
                menuName = value;
                this.Name = menuName;
                lbl_Icon.Name = menuName;
                lbl_Text1.Name = menuName;
                lbl_Text2.Name = menuName;
            }
        }

        public Label Icon
        {
            get { return lbl_Icon; }
        }
        public Label Text1
        {
            get { return lbl_Text1; }
        }
        public Label Text2
        {
            get { return lbl_Text2; }
        }

        public Cursor MouseCurcor
        {
            set
            {
                this.Cursor = value;
                lbl_Icon.Cursor = value;
                lbl_Text1.Cursor = value;
                lbl_Text2.Cursor = value;
            }
        }
        #endregion

        #region 생성자
        public AdditionalPositionMenu()
        {
            InitializeComponent();

            this.onBackColor = Color.FromArgb(102, 183, 239);
            this.offBackColor = Color.FromArgb(58, 62, 75);
            this.onImage = Localizer.Active.GetImage("ctrl_additionalposition_on");
            this.offImage = Localizer.Active.GetImage("ctrl_additionalposition_off");
            this.onForeColor = Color.FromArgb(255, 255, 255);
            this.offForeColor = Color.FromArgb(163, 170, 180);

            this.lbl_Icon.ImageAlign = ContentAlignment.MiddleCenter;
            this.lbl_Icon.BackColor = Color.Transparent;

            this.lbl_Text1.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_Text1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.lbl_Text1.BackColor = Color.Transparent;

            this.lbl_Text2.TextAlign = ContentAlignment.MiddleLeft;
            this.lbl_Text2.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.lbl_Text2.BackColor = Color.Transparent;

            this.SizeChanged += new EventHandler(MenuSizeChanged);
        }
        #endregion

        #region 함수
        void SetOnOff()
        {
            if (menuOnOff)
            {
                this.BackColor = onBackColor;
                this.lbl_Icon.Image = onImage;
                this.lbl_Text1.ForeColor = onForeColor;
                this.lbl_Text2.ForeColor = onForeColor;
            }
            else
            {
                this.BackColor = offBackColor;
                this.lbl_Icon.Image = offImage;
                this.lbl_Text1.ForeColor = offForeColor;
                this.lbl_Text2.ForeColor = offForeColor;
            }
        }
        #endregion

        #region 이벤트
        void MenuSizeChanged(object sender, EventArgs e)
        {
            MenuSizeChange();
        }
        #endregion

        #region 함수
        void MenuSizeChange()
        {
            this.lbl_Icon.Location = new System.Drawing.Point(13, (this.Height - this.lbl_Icon.Height) / 2);
            this.lbl_Text1.Location = new System.Drawing.Point(44, (this.Height / 2) - (1 + this.lbl_Text1.Height));
            this.lbl_Text2.Location = new System.Drawing.Point(44, (this.Height / 2) + 1);
        }
        #endregion

        #region 디자이너
        private System.ComponentModel.IContainer components = null;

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
            this.lbl_Text1 = new System.Windows.Forms.Label();
            this.lbl_Text2 = new System.Windows.Forms.Label();
            this.lbl_Icon = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_Text1
            // 
            this.lbl_Text1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Text1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Text1.Location = new System.Drawing.Point(44, 10);
            this.lbl_Text1.Name = "lbl_Text1";
            this.lbl_Text1.Size = new System.Drawing.Size(106, 16);
            this.lbl_Text1.TabIndex = 6;
            this.lbl_Text1.Text = "label3";
            this.lbl_Text1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_Text2
            // 
            this.lbl_Text2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Text2.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Text2.Location = new System.Drawing.Point(44, 28);
            this.lbl_Text2.Name = "lbl_Text2";
            this.lbl_Text2.Size = new System.Drawing.Size(106, 16);
            this.lbl_Text2.TabIndex = 5;
            this.lbl_Text2.Text = "label2";
            this.lbl_Text2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_Icon
            // 
            this.lbl_Icon.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Icon.Location = new System.Drawing.Point(7, 60);
            this.lbl_Icon.Name = "lbl_Icon";
            this.lbl_Icon.Size = new System.Drawing.Size(24, 24);
            this.lbl_Icon.TabIndex = 4;
            // 
            // AdditionalPositionMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(58, 62, 75);
            this.Controls.Add(this.lbl_Text1);
            this.Controls.Add(this.lbl_Text2);
            this.Controls.Add(this.lbl_Icon);
            this.Name = "AdditionalPositionMenu";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbl_Text1;
        private System.Windows.Forms.Label lbl_Text2;
        private System.Windows.Forms.Label lbl_Icon;
        #endregion
    }
}
