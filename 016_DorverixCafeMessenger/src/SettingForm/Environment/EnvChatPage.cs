using System;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	/// <summary>
	/// 대화 설정 페이지: 대화방을 나갈 때 대화를 저장할지(항상, 묻기, 저장 안 함)와 대화창을 항상 위에 둘지.
	/// </summary>
	public partial class EnvChatPage : UserControl, IEnvPage
	{
		/// <summary>
		/// Each access reads the shared environment settings. Save writes straight into that object.
		/// </summary>
		private static EnvironmentInfo.ChatInfo Info
		{
			get { return SystemLoader.Environment.Chat; }
		}

		public EnvChatPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 대화방을 나갈 때의 대화 저장 방식
		/// </summary>
		internal ChatSaveMode ChatSave
		{
			get
			{
				if (rdoSave.Checked) return ChatSaveMode.Save;
				if (rdoConfirm.Checked) return ChatSaveMode.Confirm;
				return ChatSaveMode.None;
			}
			set
			{
				rdoSave.Checked = value == ChatSaveMode.Save;
				rdoConfirm.Checked = value == ChatSaveMode.Confirm;
				rdoNone.Checked = value == ChatSaveMode.None;
			}
		}

		#region IEnvPage

		public void Load()
		{
			DataBind();
		}

		public void DataBind()
		{
			ChatSave = Info.ChatSave;
			chkChatTopMost.Checked = Info.ChatTopMost;
		}

		/// <summary>
		/// Setting ChatTopMost raises ChatTopMostChanged, so open chat windows follow at once.
		/// </summary>
		public void Save()
		{
			Info.ChatSave = ChatSave;
			Info.ChatTopMost = chkChatTopMost.Checked;
		}

		#endregion
	}
}
