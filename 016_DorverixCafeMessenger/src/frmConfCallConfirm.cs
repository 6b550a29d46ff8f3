/*
 * Runs a two-step conference call dialog: the user first sends a request for the number shown, and
 * a successful reply supplies a CallID that the start and cancel requests then use. The
 * constructor localizes text, lays a WebBrowser over the picture box, subscribes to the shared
 * CafeCommand completion events and to phone status changes, and opens in the request view. Each
 * completion handler drops events whose sender is not this form, moves itself onto the UI thread,
 * then switches view or closes. SetUser must run before the handle is created, because
 * CreateHandle asks for the picture using the stored user id.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Manager;

namespace Dorverix.CafeMessenger
{
    internal partial class frmConfCallConfirm : UxForm, ISupportPicture
    {
        /// <summary>
        /// Built in the constructor with the same location and size as the designer's picture box.
        /// </summary>
        WebBrowser _wbPicture = null;

        /// <summary>
        /// Stays null until a request completes successfully; CancelClick relies on that to choose
        /// between a remote cancel and a plain close.
        /// </summary>
        public string CallID
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads and writes lblNumber.Value, so the number drawn on screen is the exact string sent
        /// by ConferenceRequestClick.
        /// </summary>
        public string Telephone
        {
            get
            {
                return lblNumber.Value;
            }
            set
            {
                lblNumber.Value = value;
            }
        }

        private bool UsePictureMaxBase
        {
            get
            {
                return SystemLoader.SiteInfo.Basic.Etc.UsePictureMaxBase;
            }
        }

        private CafeCommand _cmd;
        private string _userId;

        public frmConfCallConfirm(CafeCommand cmd)
        {
            // NickName is the key that WindowPosManager uses to restore the position in SetWindow
            // and to save it in OnClosing.
            this.NickName = "conf_call";
            InitializeComponent();
            _cmd = cmd;

            this.SuspendLayout();
            this.Icon = ResManager.GetIcon(Localizer.GetString(StringID.DefaultIcon));
            this.Text = this.GetStr("Sid.Frm_ConfCall_Cap");

            this.btnConfCallRequest.Appearance.Font = this.Font;
            this.btnConfCallRequest.Text = this.GetStr("Sid.Frm_Button_ConfCall_Request");
            // The request button takes the start button's slot; SetConfRequestView and
            // SetConfStartView only ever show one of the two at a time.
            this.btnConfCallRequest.Location = this.btnConfCallStart.Location;

            this.btnConfCallStart.Appearance.Font = this.Font;
            this.btnConfCallStart.Text = this.GetStr("Sid.Frm_Button_ConfCall_Start");
            this.btnCancel.Appearance.Font = this.Font;
            this.btnCancel.Text = this.GetStr(StringID.Frm_Button_Cancel);

            this.lblNumber.NumericImage = ResManager.GetControlImage("dial_num", false);
            // Registers an image for '-', so numbers formatted with dashes can be drawn by the
            // skinned label.
            this.lblNumber.CharImage.Add('-', (Image)ResManager.GetControlImage("dial_num_dash", false));

            _wbPicture = new WebBrowser();
            _wbPicture.Location = picture.Location;
            _wbPicture.Name = "wbPicture";
            _wbPicture.ScrollBarsEnabled = false;
            _wbPicture.Size = picture.Size;
            _wbPicture.TabIndex = 1;
            _wbPicture.WebBrowserShortcutsEnabled = false;
            _wbPicture.TabStop = false;
            this.Controls.Add(_wbPicture);

            this.ResumeLayout();

            btnConfCallStart.Click += ConferenctStartClick;
            btnConfCallRequest.Click += ConferenceRequestClick;
            btnCancel.Click += CancelClick;

            Manager.WindowPosManager.SetWindow(this, this.NickName);
            // Every subscription made here is undone by ReleaseCommandEvent in OnClosing;
            // MyInfo.Instance is shared, so an unmatched subscription would keep calling into a
            // closed form.
            RegisterCommandEvent();

            SetConfRequestView();
        }

        private void RegisterCommandEvent()
        {
            MyInfo.Instance.PhoneStatusChanged += PhoneStatusChanged;
            _cmd.ConferenceCallRequestCompleted += ConferenceCallReqCompleted;
            _cmd.ConferenceCallCancelCompleted += ConfCallCancelCompleted;
            _cmd.ConferenceCallStartCompleted += ConfCallStartCompleted;
        }

        private void ReleaseCommandEvent()
        {
            MyInfo.Instance.PhoneStatusChanged -= PhoneStatusChanged;
            _cmd.ConferenceCallRequestCompleted -= ConferenceCallReqCompleted;
            _cmd.ConferenceCallCancelCompleted -= ConfCallCancelCompleted;
            _cmd.ConferenceCallStartCompleted -= ConfCallStartCompleted;
        }

        private string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// 상대방 임시정보 설정
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="name"></param>
        /// <param name="telephone"></param>
        /// <param name="dept"></param>
        public void SetUser(string userId, string name, string telephone, string dept)
        {
            this.SuspendLayout();

            // CreateHandle reads this field; if SetUser runs after the handle exists, the picture
            // request has already gone out with the earlier value.
            _userId = userId;
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(dept))
            {
                sb.AppendFormat("{0}: {1}<br>", GetStr("Sid.Frm_Txt_Dept"), dept);
            }
            // lblInfo has AllowHtmlString set, so the color, bold and br tags render as markup;
            // when dept is null or empty only the name line is produced.
            sb.AppendFormat("{0}: <color=4,75,180><b>{1}</b></color><br>", GetStr("Sid.Frm_Txt_Name"), name);
            lblInfo.Text = sb.ToString();

            Telephone = telephone;
            
            this.Invalidate();

            this.ResumeLayout();
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();

            // Requested once the handle exists, so the PictureManager can reply through
            // ISupportPicture.SetPicture.
            PictureManager.RequestPicture(this, _userId, UserType.Normal);
        }

        private void ConferenctStartClick(object sender, System.EventArgs e)
        {
            // The start button is only visible after a successful request has set CallID.
            _cmd.ConferenceCallStartRequest(this, CallID);
            // Disabled to stop repeat starts. An Idle phone status or a failed start turns it back on.
            btnConfCallStart.Enabled = false;
        }

        private void ConferenceRequestClick(object sender, System.EventArgs e)
        {
            Manager.PhoneActionHandler.IsConferenceCall = true;
            _cmd.ConferenceCallRequest(this, Telephone);
            // Disabled to stop repeat requests. An Idle phone status or a failed request turns it back on.
            btnConfCallRequest.Enabled = false;
        }

        private void CancelClick(object sender, System.EventArgs e)
        {
            // An empty CallID means no request has succeeded and there is nothing to cancel
            // remotely; otherwise the form stays open until ConfCallCancelCompleted closes it.
            if (!string.IsNullOrEmpty(CallID))
                _cmd.ConferenceCallCancelRequest(this, CallID);
            else
                Close();
        }

        void ConferenceCallReqCompleted(object sender, ConferenceCallEventArgs e)
        {
            // The command events fire for every caller, and this form passes itself as the sender,
            // so replies to other windows are ignored here.
            if (sender != this) return;
            if (this.InvokeRequired)
            {
                // Requeues the same handler on the UI thread; on the second pass InvokeRequired is
                // false and the body runs.
                this.BeginInvoke(new EventHandler<ConferenceCallEventArgs>(ConferenceCallReqCompleted), new object[] { sender, e });
                return;
            }

            LogUtil.DLog.INFO("frmConfCoallConfirm.ConferenceCallReqCompleted {0}", e.Success);
            if (e.Success)
            {
                // CallID is stored before the view changes so that both the start and cancel
                // buttons use it.
                CallID = e.CallID;
                SetConfStartView();
            }
            else
            {
                SetConfRequestView();
                // Turns the button back on, since ConferenceRequestClick disabled it before
                // sending.
                btnConfCallRequest.Enabled = true;
                ShowMessageBox(GetStr("Sid.Frm_ConfCall_Req_Fail"));
            }
        }

        void ConfCallStartCompleted(object sender, ConferenceCallEventArgs e)
        {
            if (sender != this) return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ConferenceCallEventArgs>(ConfCallStartCompleted), new object[] { sender, e });
                return;
            }

            LogUtil.DLog.INFO("frmConfCoallConfirm.ConfCallStartCompleted {0}", e.Success);
            if (e.Success)
            {
                // Closing triggers OnClosing, which saves the position and unsubscribes.
                this.Close();
            }
            else
            {
                SetConfStartView();
                btnConfCallStart.Enabled = true;
                ShowMessageBox(GetStr("Sid.Frm_ConfCall_Req_Fail"));
            }
        }

        void ConfCallCancelCompleted(object sender, ConferenceCallEventArgs e)
        {
            if (sender != this) return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ConferenceCallEventArgs>(ConfCallCancelCompleted), new object[] { sender, e });
                return;
            }

            LogUtil.DLog.INFO("frmConfCoallConfirm.ConfCallCancelCompleted {0}", e.Success);
            // Closes whether the cancel succeeded or not.
            this.Close();
        }

        void PhoneStatusChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<PhoneStatusEventArgs>(PhoneStatusChanged), new object[] { sender, e });
                return;
            }

            // Ring disables both buttons, Idle enables both (the hidden one as well), and any
            // other status closes the dialog.
            if (MyInfo.Instance.PhoneStatus == PhoneStatusType.Ring)
            {
                btnConfCallRequest.Enabled = false;
                btnConfCallStart.Enabled = false;
                return;
            }

            if (MyInfo.Instance.PhoneStatus == PhoneStatusType.Idle)
            {
                btnConfCallRequest.Enabled = true;
                btnConfCallStart.Enabled = true;
                return;
            }
            this.Close();
        }

        private void SetConfRequestView()
        {
            lblInfoMsg.Text = GetStr("Sid.Frm_ConfCall_ReqMessage");
            btnConfCallStart.Visible = false;
            btnConfCallRequest.Visible = true;
        }

        private void SetConfStartView()
        {
            lblInfoMsg.Text = GetStr("Sid.Frm_ConfCall_StartMessage");
            btnConfCallStart.Visible = true;
            btnConfCallRequest.Visible = false;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Saves the window position, then removes the event subscriptions that
            // RegisterCommandEvent added.
            base.OnClosing(e);
            Manager.WindowPosManager.SaveWindow(this, this.NickName);
            this.ReleaseCommandEvent();
        }

        private void ShowMessageBox(string msg)
        {
            // Queued rather than shown directly, so the calling handler returns before the modal
            // message box blocks the UI thread.
            MethodInvoker method = delegate () { DevExpress.XtraEditors.XtraMessageBox.Show(msg); };
            this.BeginInvoke(method);
        }

        public void SetPicture(string userId, string filePath)
        {
            Bitmap picBitMap;
            // The 100 by 120 size matches the designer's picture box; only the returned image is
            // kept, so the extra bitmap passed back through out is disposed at once.
            picture.Image = ImagePaint.GetDorverixPicture(filePath, 100, 120, Color.White, this.UsePictureMaxBase, out picBitMap);
            picBitMap.Dispose();
        }
    }
}
