/*
 * Edits the phone section of the shared environment settings. DataBind copies
 * SystemLoader.Environment.Phone into three check boxes and a close-action combo box, and Save
 * copies them back; Load just runs DataBind. The combo box is enabled only while the missed-call
 * check box is ticked, kept in step by its CheckedChanged handler and once more when the control
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	public partial class EnvPhonePage : UserControl, IEnvPage
	{
		#region Properties

		private List<Dorverix.CafeMessenger.Data.ComboBoxValue<CafeMessenger.Data.AlertCloseAction>> _lstMissCall;

		/// <summary>
		/// Fetched fresh on every access, so reads and writes go to whatever object the environment
		/// holds at that moment.
		/// </summary>
		private static Dorverix.CafeMessenger.Data.EnvironmentInfo.PhoneInfo Info
		{
			get { return SystemLoader.Environment.Phone; }
		}
		private bool AlertCall { get { return this.chkAlertCall.Checked; } set { this.chkAlertCall.Checked = value; } }
		private bool AlertMissCall { get { return this.chkAlertMissCall.Checked; } set { this.chkAlertMissCall.Checked = value; } }
		/// <summary>
		/// Reads the bound Value of the selected combo item, which works only after the DataSource
		/// in the constructor is set.
		/// </summary>
		private Dorverix.CafeMessenger.Data.AlertCloseAction AlertMissCallAction { get { return (Dorverix.CafeMessenger.Data.AlertCloseAction)cboAlertMissCall.SelectedValue; } set { cboAlertMissCall.SelectedValue = value; } }
		private bool PickupConfirm { get { return this.chkPickupConfirm.Checked; } set { this.chkPickupConfirm.Checked = value; } }

		#endregion

		public EnvPhonePage()
		{
			InitializeComponent();


			this.SuspendLayout();

			// Five choices, in order: confirm, then auto-close after 15, 30, 45 or 60 seconds.
			_lstMissCall = new List<Dorverix.CafeMessenger.Data.ComboBoxValue<CafeMessenger.Data.AlertCloseAction>>(5);
			_lstMissCall.Add(new Dorverix.CafeMessenger.Data.ComboBoxValue<CafeMessenger.Data.AlertCloseAction>(Localizer.GetString("Sid.Frm_EnvNoti_CA_Confirm"), CafeMessenger.Data.AlertCloseAction.Confirm));
			_lstMissCall.Add(new Dorverix.CafeMessenger.Data.ComboBoxValue<CafeMessenger.Data.AlertCloseAction>(Localizer.GetString("Sid.Frm_EnvNoti_CA_Sec15"), CafeMessenger.Data.AlertCloseAction.Sec_15));
			_lstMissCall.Add(new Dorverix.CafeMessenger.Data.ComboBoxValue<CafeMessenger.Data.AlertCloseAction>(Localizer.GetString("Sid.Frm_EnvNoti_CA_Sec30"), CafeMessenger.Data.AlertCloseAction.Sec_30));
			_lstMissCall.Add(new Dorverix.CafeMessenger.Data.ComboBoxValue<CafeMessenger.Data.AlertCloseAction>(Localizer.GetString("Sid.Frm_EnvNoti_CA_Sec45"), CafeMessenger.Data.AlertCloseAction.Sec_45));
			_lstMissCall.Add(new Dorverix.CafeMessenger.Data.ComboBoxValue<CafeMessenger.Data.AlertCloseAction>(Localizer.GetString("Sid.Frm_EnvNoti_CA_Sec60"), CafeMessenger.Data.AlertCloseAction.Sec_60));

			// Member names are set before DataSource so the list binds to each item's Caption and
			// Value from the start.
			cboAlertMissCall.DisplayMember = "Caption";
			cboAlertMissCall.ValueMember = "Value";
			cboAlertMissCall.DataSource = _lstMissCall;

			chkAlertMissCall.CheckedChanged += new EventHandler(AlertMissCallCheckedChanged);

			this.ResumeLayout();
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Syncs the combo box's enabled state on first show, since no CheckedChanged fires if
			// the check box keeps its default.
			AlertMissCallCheckedChanged(this, EventArgs.Empty);
		}

		#region IPage implementation
		public void Load()
		{
			DataBind();
		}

		public void Save()
		{
			Info.PickupConfirm = PickupConfirm;
			Info.AlertCall = AlertCall;
			Info.AlertMissCall = AlertMissCall;
			Info.AlertMissCallAction = AlertMissCallAction;
		}

		public void DataBind()
		{
			PickupConfirm = Info.PickupConfirm;
			AlertCall = Info.AlertCall;
			AlertMissCall = Info.AlertMissCall;
			AlertMissCallAction = Info.AlertMissCallAction;
		}
		#endregion

		void AlertMissCallCheckedChanged(object sender, EventArgs e)
		{
			cboAlertMissCall.Enabled = AlertMissCall;
		}

	}
}
