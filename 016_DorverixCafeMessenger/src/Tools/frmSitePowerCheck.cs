/*
 * Gates an action behind a typed answer: the constructor fills the question list and attaches
 * PasswordCheck to the button, and pressing Return in the answer box runs the same check. A match
 * sets DialogResult to OK; anything else shows a message box and sets Cancel, and either value
 * closes the form when it was opened with ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Tools
{
    internal partial class frmSitePowerCheck : System.Windows.Forms.Form
    {
        string[] _question;
        string[] _answer;

        public frmSitePowerCheck()
        {
            InitializeComponent();

            #region Question List
            // 질문 리스트 
            _question = new string[] {   "업무: 서무과(사이트권한 설정)에 문의하십시오. \r\n   ctms: 5214-3573",
                                        "업무: 서무과(사이트권한 설정)에 문의하십시오. \r\n   ctms: 5208-3527~3528",
                                        "업무: 서무과(사이트권한 설정)에 문의하십시오. \r\n   ctms: 5208-3527~3528",
                                        "업무: 관리담당에 문의하십시오. \r\n   ctms: 1130 ",
                                        "업무: 관리담당에 문의하십시오. \r\n   ctms: 1130 ",
                                        "업무: 관리담당에 문의하십시오. \r\n   ctms: 1130 ",
                                        "업무: 서무과(사이트권한 설정)에 문의하십시오. \r\n   ctms: 5214-3573",
                                        "업무: 관리담당에 문의하십시오. \r\n   ctms: 1130 ",
                                        "업무: 관리담당에 문의하십시오. \r\n   ctms: 1130 ",
                                        ""
                                    };
            #endregion

            // The click handler is attached here rather than in the designer code, so btnCheck
            // does nothing until the constructor has finished.
            btnCheck.Click += new EventHandler(PasswordCheck);
        }

        void PasswordCheck(object sender, EventArgs e)
        {
            // Trim drops surrounding whitespace, so " abc " and "abc" compare the same; the
            // comparison itself is ordinal and case-sensitive.
            if (string.Equals(txtAnswer.Text.Trim(), "<ADMIN_PASSWORD>") == true)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("권한이 없습니다.");
                DialogResult = DialogResult.Cancel;
            }
        }

        private void txtAnswer_KeyUp(object sender, KeyEventArgs e)
        {
            // Handled on KeyUp, so the check runs when Return is released, the same as clicking
            // btnCheck.
            if (e.KeyCode == Keys.Return)
                PasswordCheck(sender, e);
        }
    }
}
