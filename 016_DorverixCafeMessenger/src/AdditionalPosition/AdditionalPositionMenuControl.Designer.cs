using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.AdditionalPosition
{
    public class AdditionalPositionMenuControl : UserControl
    {
        #region 이벤트
        public event System.EventHandler EventMenuClick;
        #endregion

        #region 멤버 변수
        List<AdditionalPositionMenu> lstMenu;
        AdditionalPositionMenu menu = null;
        #endregion

        #region 생성자
        public AdditionalPositionMenuControl()
        {
            InitializeComponent();
        }
        #endregion

        #region 함수
        public void SetPositionData(PositionDataRapper _posData)
        {
            lstMenu = new List<AdditionalPositionMenu>();

            int i = 0;
            foreach (PositionData data in _posData.additionalPosition)
            {
                menu = new AdditionalPositionMenu();

                menu.OnBackColor = Color.FromArgb(102, 183, 239);
                menu.OffBackColor = Color.FromArgb(58, 62, 75);
                menu.OnImage = Localizer.Active.GetImage("ctrl_additionalposition_on");
                menu.OffImage = Localizer.Active.GetImage("ctrl_additionalposition_off");
                menu.OnForeColor = Color.FromArgb(255, 255, 255);
                menu.OffForeColor = Color.FromArgb(163, 170, 180);

                menu.Text1Text = TextLengthCheck(data.deptName);
                menu.Text2Text = TextLengthCheck(string.Format("{0} {1}", data.userName, data.poz));
                menu.MenuName = i.ToString();

                menu.Tag = data;

                menu.Click += new System.EventHandler(MenuClick);
                menu.Icon.Click += new EventHandler(MenuClick);
                menu.Text1.Click += new EventHandler(MenuClick);
                menu.Text2.Click += new EventHandler(MenuClick);

                menu.Size = new Size(150, 55);
                menu.Dock = DockStyle.Top;

                this.Controls.Add(menu);
                menu.BringToFront();

                lstMenu.Add(menu);

                menu = null;
                i++;
            }

            MenuClick(lstMenu[0], EventArgs.Empty);
        }

        void MenuClick(object sender, EventArgs e)
        {
            string name = "";
            if (sender is AdditionalPositionMenu)
            {
                name = ((AdditionalPositionMenu)sender).Name.ToString();
            }
            else
            {
                name = ((Label)sender).Name.ToString();
            }

            for (int i = 0; i < lstMenu.Count; i++)
            {
                if (name == lstMenu[i].MenuName)
                {
                    lstMenu[i].MenuOnOff = true;
                    if (EventMenuClick != null)
                        EventMenuClick((Object)lstMenu[i].Tag, EventArgs.Empty);
                }
                else
                {
                    lstMenu[i].MenuOnOff = false;
                }
            }
        }

        private string TextLengthCheck(string _text)
        {
            string resultText = "";
            int length = 0;
            for (int i = 0; i < _text.Length; i++)
            {
                if ((44032 <= _text[i] && _text[i] <= 55203) || (12593 <= _text[i] && _text[i] <= 12686) || ('A' <= _text[i] && _text[i] <= 'Z'))
                {
                    length = length + 2;
                }
                else
                {
                    length++;
                }

                if (length > 15)
                {
                    resultText = resultText + "...";
                    break;
                }
                resultText = resultText + _text[i];
            }
            return resultText;
        }
        #endregion

        #region 오버라이드
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            this.internalKeyPress(this, e);
        }

        internal void internalKeyPress(Object sender, KeyPressEventArgs e)
        {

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
            this.SuspendLayout();
            // 
            // AdditionalPositionMenuControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(58, 62, 75);
            this.Name = "AdditionalPositionMenuControl";
            this.Size = new System.Drawing.Size(155, 211);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
