using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data;
using Microsoft.Win32;

namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	/// <summary>
	/// 기본 설정 페이지: 자동 실행, 아이디 저장과 자동 로그인, 자리비움과 잠금 시간, 사용자 더블클릭 동작,
	/// 사용자 정보 풍선, 내려받기 폴더, 언어.
	/// </summary>
	public partial class EnvDefaultPage : UserControl, IEnvPage
	{
		/// <summary>
		/// Programs started at logon are listed under this key of the current user.
		/// </summary>
		private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

		private List<ComboBoxValue<DoubleClickAction>> _lstDoubleClick;
		private List<ComboBoxValue<string>> _lstLanguage;

		/// <summary>
		/// Each access reads the shared environment settings. Save writes straight into that object.
		/// </summary>
		private static EnvironmentInfo.BasicInfo Info
		{
			get { return SystemLoader.Environment.Basic; }
		}

		public EnvDefaultPage()
		{
			InitializeComponent();
			this.SuspendLayout();

			_lstDoubleClick = new List<ComboBoxValue<DoubleClickAction>>();
			_lstDoubleClick.Add(new ComboBoxValue<DoubleClickAction>("대화하기", DoubleClickAction.Chatting));
			_lstDoubleClick.Add(new ComboBoxValue<DoubleClickAction>("쪽지 보내기", DoubleClickAction.WriteMessage));
			_lstDoubleClick.Add(new ComboBoxValue<DoubleClickAction>("전화 걸기", DoubleClickAction.PhoneCall));
			_lstDoubleClick.Add(new ComboBoxValue<DoubleClickAction>("휴대폰 걸기", DoubleClickAction.MobileCall));
			_lstDoubleClick.Add(new ComboBoxValue<DoubleClickAction>("동작 없음", DoubleClickAction.None));
			cboDoubleClick.DisplayMember = "Caption";
			cboDoubleClick.ValueMember = "Value";
			cboDoubleClick.DataSource = _lstDoubleClick;

			_lstLanguage = new List<ComboBoxValue<string>>();
			_lstLanguage.Add(new ComboBoxValue<string>("한국어", UICultureNames.Korea));
			_lstLanguage.Add(new ComboBoxValue<string>("English", UICultureNames.English));
			cboLanguage.DisplayMember = "Caption";
			cboLanguage.ValueMember = "Value";
			cboLanguage.DataSource = _lstLanguage;

			chkSavedId.CheckedChanged += (sender, e) => chkAutoLogin.Enabled = chkSavedId.Checked;
			chkUseLeave.CheckedChanged += (sender, e) => numLeaveTime.Enabled = chkUseLeave.Checked;
			chkUseMsnLock.CheckedChanged += (sender, e) => numMsnLockTime.Enabled = chkUseMsnLock.Checked;
			btnDownPath.Click += this.DownPathClick;

			this.ResumeLayout();
		}

		#region Properties

		/// <summary>
		/// 화면 언어 ("ko", "en")
		/// </summary>
		public string UICultureName
		{
			get { return cboLanguage.SelectedValue as string ?? UICultureNames.Korea; }
			set { cboLanguage.SelectedValue = value ?? UICultureNames.Korea; }
		}

		/// <summary>
		/// 메신저 잠금 사용 여부
		/// </summary>
		public bool UseMsnLock
		{
			get { return chkUseMsnLock.Checked; }
			set { chkUseMsnLock.Checked = value; }
		}

		#endregion

		/// <summary>
		/// 윈도 로그온 때 메신저가 자동으로 실행되도록 등록하거나 등록을 푼다.
		/// </summary>
		internal static void AutoStartProc(bool autoStart)
		{
			try
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
				{
					if (autoStart)
					{
						key.SetValue(Application.ProductName, string.Format("\"{0}\"", Application.ExecutablePath));
					}
					else if (key.GetValue(Application.ProductName) != null)
					{
						key.DeleteValue(Application.ProductName, false);
					}
				}
			}
			catch (Exception ex)
			{
				LogUtil.ERROR("[EnvDefaultPage.AutoStartProc] {0}", ex);
			}
		}

		private void DownPathClick(object sender, EventArgs e)
		{
			string path = ClientUtils.ShowDownloadFolderSelect(this, txtDownPath.Text);
			if (path != null)
				txtDownPath.Text = path;
		}

		#region IEnvPage

		public void Load()
		{
			DataBind();
		}

		public void DataBind()
		{
			chkAutoStart.Checked = Info.AutoStart;
			chkSavedId.Checked = Info.SavedId;
			chkAutoLogin.Checked = Info.AutoLogin;
			chkAutoLogin.Enabled = Info.SavedId;
			chkUseLeave.Checked = Info.UseLeave;
			numLeaveTime.Value = Math.Max(numLeaveTime.Minimum, Math.Min(numLeaveTime.Maximum, Info.LeaveTime));
			numLeaveTime.Enabled = Info.UseLeave;
			UseMsnLock = Info.UseMsnLock;
			numMsnLockTime.Value = Math.Max(numMsnLockTime.Minimum, Math.Min(numMsnLockTime.Maximum, Info.MsnLockTime));
			numMsnLockTime.Enabled = Info.UseMsnLock;
			cboDoubleClick.SelectedValue = Info.DoubleClickAction;
			chkUserToolTip.Checked = Info.UseUserToolTip;
			txtDownPath.Text = Info.DownPath;
			UICultureName = Info.UICultureName;
		}

		/// <summary>
		/// Copies the controls into Info and applies the auto start choice at once.
		/// </summary>
		public void Save()
		{
			Info.AutoStart = chkAutoStart.Checked;
			Info.SavedId = chkSavedId.Checked;
			Info.AutoLogin = chkAutoLogin.Checked;
			Info.UseLeave = chkUseLeave.Checked;
			Info.LeaveTime = (int)numLeaveTime.Value;
			Info.UseMsnLock = UseMsnLock;
			Info.MsnLockTime = (int)numMsnLockTime.Value;
			if (cboDoubleClick.SelectedValue != null)
				Info.DoubleClickAction = (DoubleClickAction)cboDoubleClick.SelectedValue;
			Info.UseUserToolTip = chkUserToolTip.Checked;
			// The DownPath setter creates the folder when it is missing.
			if (!string.Equals(Info.DownPath, txtDownPath.Text))
				Info.DownPath = txtDownPath.Text;
			Info.UICultureName = UICultureName;

			AutoStartProc(Info.AutoStart);
		}

		#endregion
	}
}
