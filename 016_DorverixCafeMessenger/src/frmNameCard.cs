/*
 * A dialog where a user composes a name card and sends it either as SMS text or as an MMS card
 * image. The field values live in inputControl, and the form's properties forward to it and to the
 * SMS and MMS controls. Text and phone-type changes from inputControl go to whichever of those two
 * controls matches the selected radio button, and switching modes refills the control that becomes
 * visible. Send validates both phone numbers and then raises NameCardCompleted with the text or a
 * Base64 PNG; the form does not close itself on send.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger
{
    internal partial class frmNameCard : UxForm
    {
        private const string NewLine = "\r\n";

        /// <summary>
        /// Raised only after ValidateCheck passes; subscribers receive the message body along with
        /// the sender and recipient numbers.
        /// </summary>
        public event EventHandler<NameCardEventArgs> NameCardCompleted;        

        #region properties

        public string Path
        {
            get { return mmsControl.Path; }
            set { mmsControl.Path = value; }
        }

        public string CardFileName
        {
            get { return mmsControl.CardFileName; }
            set { mmsControl.CardFileName = value; }
        }

        public string CardFileFullName
        {
            get { return mmsControl.CardFileFullName; }
        }

        public Image LogoImage
        {
            get { return picLogo.Image; }
            set { picLogo.Image = value; }
        }

        public string ToNumber
        {
            get { return txtToNumber.Text; }
            set { txtToNumber.Text = value; }
        }

        [Browsable(false)]
        public string FromName
        {
            get { return inputControl.FromName; }
            set { inputControl.FromName = value; }
        }
        [Browsable(false)]
        public string CorpName
        {
            get { return inputControl.CorpName; }
            set { inputControl.CorpName = value; }
        }
        [Browsable(false)]
        public string GroupName
        {
            get { return inputControl.GroupName; }
            set { inputControl.GroupName = value; }
        }
        [Browsable(false)]
        public string InLineNumber
        {
            get { return inputControl.InLineNumber; }
            set { inputControl.InLineNumber = value; }
        }
        [Browsable(false)]
        public string MobileNumber
        {
            get { return inputControl.MobileNumber; }
            set { inputControl.MobileNumber = value; }
        }
        /// <summary>
        /// Read-only here; the value comes from inputControl and is used as the sender number.
        /// </summary>
        public string PhoneNumber
        {
            get { return inputControl.PhoneNumber; }
        }
        [Browsable(false)]
        public string Email
        {
            get { return inputControl.Email; }
            set { inputControl.Email = value; }
        }
        [Browsable(false)]
        public string Memo
        {
            get { return inputControl.Memo; }
            set { inputControl.Memo = value; }
        }

        public bool IsSmsMode
        {
            get { return rdoSMS.Checked; }
        }

        bool _supportMMS = true;
        /// <summary>
        /// The setter reapplies the radio buttons only when the value changes; the constructor
        /// writes the field directly and calls SetSupportMMS itself.
        /// </summary>
        public bool SupportMMS
        {
            get { return this._supportMMS; }
            set 
            {
                if (this._supportMMS != value)
                {
                    this._supportMMS = value;
                    SetSupportMMS();
                }
            }
        }

        #endregion

        public frmNameCard(bool support, string path, string fileName)
        {
            InitializeComponent();
            this.SuspendLayout();
            this.Icon = ResManager.GetIcon("namecard");

            this._supportMMS = support;
            Path = path;

            if (!String.IsNullOrEmpty(fileName))
            {
                CardFileName = fileName;
            }

            inputControl.ShapeTextChanged += new EventHandler(ShapeTextChanged);
            inputControl.PhoneTypeChanged += new EventHandler(PhoneTypeChanged);
            
            smsControl.InitClicked += new EventHandler(ShortMessageInit_Click);
            smsControl.MessageTextChanged += new EventHandler(ShortMessageTextChanged);

            btnAddShape.Visible = false;
            btnRemoveShape.Visible = false;

            // Only rdoMMS is hooked. Both radio buttons share pnl3, so checking either one toggles
            // rdoMMS and raises this event.
            rdoMMS.CheckedChanged += new EventHandler(ModeChanged);
            btnSend.Click += new EventHandler(MessageSendClick);
            btnCancel.Click += new EventHandler(Cancel_Click);

            pnlControl.Size = new Size(367, 417);
            mmsControl.Dock = DockStyle.Fill;
            smsControl.Dock = DockStyle.Fill;
            
            SetSupportMMS();
            // Setting Checked may raise no CheckedChanged when MMS stays checked, as the designer
            // leaves it. Calling ModeChanged directly makes sure pnlControl is sized and the
            // visible control is filled.
            ModeChanged(this, EventArgs.Empty);

            this.ResumeLayout();
        }

        /// <summary>
        /// Without MMS support the form is locked into SMS mode and both radio buttons are hidden,
        /// so the user cannot switch.
        /// </summary>
        private void SetSupportMMS()
        {
            this.rdoSMS.Checked = !SupportMMS;
            this.rdoMMS.Checked = SupportMMS;
            this.rdoSMS.Visible = SupportMMS;
            this.rdoMMS.Visible = SupportMMS;
        }

        /// <summary>
        /// Swaps the title image and resizes pnlControl to 239 or 367 pixels wide. It then shows
        /// one of the two controls and copies the current input into it, so a switch never shows
        /// stale data.
        /// </summary>
        private void ModeChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();

            if (IsSmsMode)
            {
                pnlTabTitle.BackgroundImage = ResManager.GetBackgroundImage("namecard_title_sms_ko");
                
                pnlControl.Size = new Size(239, 418);
                smsControl.Visible = true;
                mmsControl.Visible = false;
                inputControl.BytesVisible = true;
                SetSmsData();
            }
            else
            {
                pnlTabTitle.BackgroundImage = ResManager.GetBackgroundImage("namecard_title_mms_ko");
                
                pnlControl.Size = new Size(367, 418);
                smsControl.Visible = false;
                mmsControl.Visible = true;
                inputControl.BytesVisible = false;
                SetMmsData();
            }

            this.ResumeLayout();
        }

        private void PhoneTypeChanged(object sender, EventArgs e)
        {
            if (IsSmsMode)
            {
                SetSmsData();
            }
            else
            {
                // MMS mode refreshes only the phone number, while SMS rebuilds the whole text
                // because the number is part of it.
                mmsControl.PhoneNumber = PhoneNumber;
            }
        }

        /// <summary>
        /// Each field's trailing separator depends on whether the next field is empty. With
        /// FromName "N", CorpName "", GroupName "G", PhoneNumber "P" and Email and Memo empty, the
        /// parts are "N", " ", "G\r\n", "P", "", "", giving "N G\r\nP". An empty field in the
        /// middle therefore joins its neighbours with the next field's separator.
        /// </summary>
        private void SetSmsData()
        {
            string message = String.Format("{0}{1}{2}{3}{4}{5}",
                FromName + (String.IsNullOrEmpty(CorpName) ? "" : NewLine),
                CorpName + (String.IsNullOrEmpty(GroupName) ? "" : " "),
                GroupName + (String.IsNullOrEmpty(PhoneNumber) ? "" : NewLine),
                PhoneNumber + (String.IsNullOrEmpty(Email) ? "" : NewLine),
                Email + (String.IsNullOrEmpty(Memo) ? "" : NewLine),
                Memo);

            smsControl.Text = message;
        }

        private void SetMmsData()
        {
            mmsControl.CorpName = CorpName;
            mmsControl.FromName = FromName;
            mmsControl.GroupName = GroupName;
            mmsControl.PhoneNumber = PhoneNumber;
            mmsControl.Email = Email;
            mmsControl.Memo = Memo;
        }

        private void ShapeTextChanged(object sender, EventArgs e)
        {
            if (IsSmsMode)
            {
                SetSmsData();    
            }
            else
            {
                mmsControl.SetShapeText(sender);    
            }
        }

        private void ShortMessageTextChanged(object sender, EventArgs e)
        {
            // Counts bytes in Encoding.Default, so characters outside the single-byte range may
            // count as several bytes. The count is only displayed; no limit is enforced here.
            int byteCount = Encoding.Default.GetByteCount(smsControl.Text);
            inputControl.Bytes = String.Format("{0}/80 bytes", byteCount);
        }

        void ShortMessageInit_Click(object sender, EventArgs e)
        {
            inputControl.Clear();
        }

        #region 보내기, 취소 버튼

        private void MessageSendClick(object sender, EventArgs e)
        {
            string errMessage = String.Empty;
            if (ValidateCheck(ref errMessage))
            {
                // SMS sends the edited text from smsControl; MMS renders the card and sends it as
                // a Base64 PNG string.
                string data = IsSmsMode ? smsControl.Text : mmsControl.NameCardSaveToBase64String();
                NameCardEventArgs ea = new NameCardEventArgs(IsSmsMode, data)
                {
                    FromName = FromName,
                    FromNumber = PhoneNumber,
                    ToNumber = ToNumber
                };

                OnNameCardCompleted(ea);
            }
            else
            {
                // A failed check shows its message and leaves the form open for correction.
                XtraMessageBox.Show(this, errMessage, "명함전송 정보!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns false with msg set at the first failed check and leaves msg untouched on
        /// success. The recipient is checked first, then the sender number from PhoneNumber.
        /// </summary>
        private bool ValidateCheck(ref string msg)
        {
            CoreUtils.PhoneType phoneType = CoreUtils.PhoneType.Number;
            string tel = CoreUtils.ConvertPhoneNumber(this.ToNumber, false, '9', ref phoneType);
            
            // The recipient must convert to a LocalPhone or mobile number of at least 12 characters.
            int minLen = 9 + 3;
            if (phoneType != CoreUtils.PhoneType.LocalPhone && phoneType != CoreUtils.PhoneType.MobilePhone)
            {
                msg = "받는 사람 휴대전화 번호를 입력하십시오!";
                return false;
            }

            if (tel.Length < minLen)
            {
                msg = "받는 사람 휴대전화 번호를 입력하십시오!";
                return false;
            }

            // The same phoneType variable is passed by ref again, and the switch below reads
            // whatever this call leaves in it.
            tel = CoreUtils.ConvertPhoneNumber(this.PhoneNumber, false, '9', ref phoneType);

            // Minimum sender length by type: LocalPhone 12, InLine 11, HiTalk 9, and 8 for every
            // other type, MobilePhone included.
            minLen = 4 + 4;
            switch (phoneType)
            {
                case CoreUtils.PhoneType.LocalPhone: minLen += 4; break;
                case CoreUtils.PhoneType.InLine: minLen += 3; break;
                case CoreUtils.PhoneType.HiTalk: minLen = 5 + 4; break;

            }

            if (tel.Length < minLen)
            {
                msg = "보내는 사람 전화번호를 입력하십시오!";
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnNameCardCompleted(NameCardEventArgs e)
        {
            if (this.NameCardCompleted != null)
            {
                this.NameCardCompleted(this, e);
            }
        }        
    }
}
