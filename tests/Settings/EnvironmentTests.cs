using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Data;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The environment dialog (frmEnvironment and its pages) writes the environment file that the
    /// next start of the program reads.
    /// </summary>
    public class EnvironmentTests
    {
        [Fact]
        public void ASettingSavedInTheDialogIsReadBackAfterARestart()
        {
            using (Messenger messenger = new Messenger(false))
            {
                using (frmEnvironment form = new frmEnvironment("chat"))
                {
                    form.Show();
                    Application.DoEvents();
                    Find<NumericUpDown>(form, "numLeaveTime").Value = 17;
                    Find<ComboBox>(form, "cboDoubleClick").SelectedValue = DoubleClickAction.WriteMessage;
                    Find<RadioButton>(form, "rdoNone").Checked = true;
                    Find<CheckBox>(form, "chkUserToolTip").Checked = true;
                    Find<Button>(form, "btnSave").PerformClick();
                }

                messenger.Restart();

                Assert.Equal(17, SystemLoader.Environment.Basic.LeaveTime);
                Assert.Equal(DoubleClickAction.WriteMessage, SystemLoader.Environment.Basic.DoubleClickAction);
                Assert.Equal(ChatSaveMode.None, SystemLoader.Environment.Chat.ChatSave);
                Assert.True(SystemLoader.Environment.Basic.UseUserToolTip);
            }
        }
    }
}
