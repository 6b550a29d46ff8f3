using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.SettingForm.Environment
{
    /// <summary>
    /// 알림 설정 페이지
    /// </summary>
    public partial class EnvNotifyPage : UserControl, IEnvPage
    {
        /// <summary>
        /// 대화 요청시 알려주기 정보
        /// </summary>
        private class ChatAction
        {
            /// <summary>
            /// 대화 요청시 알려주기 표시 텍스트
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 대화 요청시 알려주기 액션
            /// </summary>
            public AlertChatAction Action { get; set; }

            /// <summary>
            /// 대화 요청시 알려주기 정보 생성자
            /// </summary>
            /// <param name="name">표시 텍스트</param>
            /// <param name="action">액션</param>
            public ChatAction(string name, AlertChatAction action)
            {
                Name = name;
                Action = action;
            }
        }

        /// <summary>
        /// 부재 중 전화 알림 정보
        /// </summary>
        private class MissCallAction
        {
            /// <summary>
            /// 부재 중 전화 알림 표시 텍스트
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 부재 중 전화 알림 액션
            /// </summary>
            public AlertCloseAction Action { get; set; }

            /// <summary>
            /// 부재 중 전화 알림 정보 생성자
            /// </summary>
            /// <param name="name">표시 텍스트</param>
            /// <param name="action">액션</param>
            public MissCallAction(string name, AlertCloseAction action)
            {
                Name = name;
                Action = action;
            }
        }

        /// <summary>
        /// 새 쪽지 수신시 알려주기 정보
        /// </summary>
        private class MsgAction
        {
            /// <summary>
            /// 새 쪽지 수신시 알려주기 표시 텍스트
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 새 쪽지 수신시 알려주기 액션
            /// </summary>
            public AlertMessageAction Action { get; set; }

            /// <summary>
            /// 새 쪽지 수신시 알려주기 생성자
            /// </summary>
            /// <param name="name">표시 텍스트</param>
            /// <param name="action">액션</param>
            public MsgAction(string name, AlertMessageAction action)
            {
                Name = name;
                Action = action;
            }
        }

        /// <summary>
        /// 알림 정보
        /// </summary>
        private static EnvironmentInfo.NotifyInfo Info { get { return SystemLoader.Environment.Notify; } }

        /// <summary>
        /// 새 쪽지 수신시 알려주기 설정 목록
        /// </summary>
        private List<ComboBoxValue<AlertMessageAction>> _lstMsg;

        /// <summary>
        /// 대화 요청시 알려주기 설정 목록
        /// </summary>
        private List<ComboBoxValue<AlertChatAction>> _lstChat;

        /// <summary>
        /// 통합 알림 닫기 설정 목록
        /// </summary>
        private List<ComboBoxValue<AlertCloseAction>> _lstUniAlram;

        /// <summary>
        /// 대화 요청시 알려주기 설정값
        /// </summary>
        private bool AlertChat
        {
            get { return chkAlertChat.Checked; }
            set { chkAlertChat.Checked = value; }
        }

        /// <summary>
        /// 새 문자 수신시 알려주기
        /// </summary>
        private bool AlertSms
        {
            get { return chkAlertSms.Checked; }
            set { chkAlertSms.Checked = value; }
        }

        /// <summary>
        /// 새 쪽지 수신시 알려주기 사용 여부
        /// </summary>
        private bool AlertMessage
        {
            get { return chkAlertMessage.Checked; }
            set { chkAlertMessage.Checked = value; }
        }

        /// <summary>
        /// 새 쪽지 수신시 알려주기 액션
        /// </summary>
        private AlertMessageAction AlertMessageAction
        {
            // A null SelectedValue, as when no item is selected, cannot be unboxed to the enum, so
            // Save needs a selection in every bound list.
            get { return (AlertMessageAction)cboAlertMessage.SelectedValue; }
            // Setting a value that is not in the list leaves the combo with no selection instead
            // of keeping the previous one.
            set { cboAlertMessage.SelectedValue = value; }
        }

        /// <summary>
        /// 대화 요청시 알려주기 액션
        /// </summary>
        private AlertChatAction AlertChatAction
        {
            get { return (AlertChatAction)cboAlertChat.SelectedValue; }
            set { cboAlertChat.SelectedValue = value; }
        }

        /// <summary>
        /// 알림 시 소리 사용 여부
        /// </summary>
        private bool AlertSound
        {
            get { return chkAlertSound.Checked; }
            set { chkAlertSound.Checked = value; }
        }

        /// <summary>
        /// 통합알림 닫기 설정 사용 여부
        /// </summary>
        private bool AlertUnifiedAlram
        {
            get { return chkAlertUniAlram.Checked; }
            set { chkAlertUniAlram.Checked = value; }
        }

        /// <summary>
        /// 통합알림 닫기 액션
        /// </summary>
        private AlertCloseAction AlertUnifiedAlramAction
        {
            get { return (AlertCloseAction)cboAlertUniAlram.SelectedValue; }
            set { cboAlertUniAlram.SelectedValue = value; }
        }

        public EnvNotifyPage()
        {
            InitializeComponent();
            // Layout is suspended while localized texts replace the designer captions, and is
            // resumed once at the end of the constructor.
            SuspendLayout();

            chkAlertChat.Text = GetStr("Sid.Frm_EnvNoti_Chat");
            chkAlertSms.Text = GetStr("Sid.Frm_EnvNoti_Sms");
            chkAlertMessage.Text = GetStr("Sid.Frm_EnvNoti_Msg");
            chkAlertSound.Text = GetStr("Sid.Frm_EnvNoti_Sound");
            chkAlertUniAlram.Text = GetStr("Sid.Frm_EnvNoti_UniAlram");

            _lstChat = new List<ComboBoxValue<AlertChatAction>>
            {
                new ComboBoxValue<AlertChatAction>(GetStr("Sid.Frm_EnvNoti_CH_Flash"), AlertChatAction.Flash),
                new ComboBoxValue<AlertChatAction>(GetStr("Sid.Frm_EnvNoti_CH_Noti"), AlertChatAction.Notify),
                new ComboBoxValue<AlertChatAction>(GetStr("Sid.Frm_EnvNoti_CH_Popup"), AlertChatAction.Popup)
            };

            // The capacity matches the item count, as with 5 below. The order is display order
            // only, since stored choices are matched by enum value, not by index.
            _lstMsg = new List<ComboBoxValue<AlertMessageAction>>(2)
            {
                new ComboBoxValue<AlertMessageAction>(GetStr("Sid.Frm_EnvNoti_MA_Noti"), AlertMessageAction.Notify),
                new ComboBoxValue<AlertMessageAction>(GetStr("Sid.Frm_EnvNoti_MA_Popup"), AlertMessageAction.Popup)
            };

            _lstUniAlram = new List<ComboBoxValue<AlertCloseAction>>(5)
            {
                new ComboBoxValue<AlertCloseAction>(GetStr("Sid.Frm_EnvNoti_CA_Confirm"), AlertCloseAction.Confirm),
                new ComboBoxValue<AlertCloseAction>(GetStr("Sid.Frm_EnvNoti_CA_Sec15"), AlertCloseAction.Sec_15),
                new ComboBoxValue<AlertCloseAction>(GetStr("Sid.Frm_EnvNoti_CA_Sec30"), AlertCloseAction.Sec_30),
                new ComboBoxValue<AlertCloseAction>(GetStr("Sid.Frm_EnvNoti_CA_Sec45"), AlertCloseAction.Sec_45),
                new ComboBoxValue<AlertCloseAction>(GetStr("Sid.Frm_EnvNoti_CA_Sec60"), AlertCloseAction.Sec_60)
            };

            // These strings must match property names of ComboBoxValue. Binding looks them up at
            // run time, so a rename fails only at run time. Setting them before DataSource lets
            // the list bind once with the right members.
            cboAlertChat.DisplayMember = "Caption";
            cboAlertChat.ValueMember = "Value";
            cboAlertChat.DataSource = _lstChat;

            cboAlertMessage.DisplayMember = "Caption";
            cboAlertMessage.ValueMember = "Value";
            cboAlertMessage.DataSource = _lstMsg;

            cboAlertUniAlram.DisplayMember = "Caption";
            cboAlertUniAlram.ValueMember = "Value";
            cboAlertUniAlram.DataSource = _lstUniAlram;
            // The checkbox is still unchecked here, so the close-action list starts disabled.
            // Later changes follow through AlertUniAlramCheckedChanged.
            cboAlertUniAlram.Enabled = chkAlertUniAlram.Checked;


            // The handlers are attached after the lists are bound, so the Checked changes made by
            // DataBind enable or disable the matching combos.
            chkAlertChat.CheckedChanged += AlertChatCheckedChanged;
            chkAlertMessage.CheckedChanged += AlertMessageCheckedChanged;
            chkAlertUniAlram.CheckedChanged += AlertUniAlramCheckedChanged;
            ResumeLayout();
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // CheckedChanged fires only when the value changes, so a box that stays unchecked
            // would leave its combo enabled. Calling the handlers here brings both combos in line
            // with their boxes. The close-action combo is brought in line in the constructor
            // instead.
            AlertChatCheckedChanged(this, EventArgs.Empty);
            AlertMessageCheckedChanged(this, EventArgs.Empty);
        }

        private string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// 저장된 설정 정보 로드
        /// </summary>
        public void Load()
        {
            DataBind();
        }

        /// <summary>
        /// 설정 정보 저장
        /// </summary>
        public void Save()
        {
            // Hidden controls, the SMS box and the close-action row, are written back too, so the
            // values DataBind loaded into them pass through unchanged.
            Info.AlertChat = AlertChat;
            Info.AlertChatAction = AlertChatAction;
            Info.AlertSms = AlertSms;
            Info.AlertMessage = AlertMessage;
            Info.AlertMessageAction = AlertMessageAction;
            Info.AlertSound = AlertSound;
            Info.AlertUnifiedAlram = AlertUnifiedAlram;
            Info.AlertUnifiedAlramAction = AlertUnifiedAlramAction;
        }

        /// <summary>
        /// 정보 바인딩
        /// </summary>
        public void DataBind()
        {
            // This reads the same shared NotifyInfo that Save writes, so calling it replaces any
            // unsaved changes on the page.
            AlertChat = Info.AlertChat;
            AlertChatAction = Info.AlertChatAction;
            AlertSms = Info.AlertSms;
            AlertMessage = Info.AlertMessage;
            AlertMessageAction = Info.AlertMessageAction;
            AlertSound = Info.AlertSound;
            AlertUnifiedAlram = Info.AlertUnifiedAlram;
            AlertUnifiedAlramAction = Info.AlertUnifiedAlramAction;
        }

        private void AlertChatCheckedChanged(object sender, EventArgs e)
        {
            cboAlertChat.Enabled = AlertChat;
        }

        private void AlertMessageCheckedChanged(object sender, EventArgs e)
        {
            cboAlertMessage.Enabled = AlertMessage;
        }

        private void AlertUniAlramCheckedChanged(object sender, EventArgs e)
        {
            cboAlertUniAlram.Enabled = AlertUnifiedAlram;
        }
    }
}
