using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The floating contact windows are kept in Setting/floating.xml, which the next login reads.
    /// </summary>
    public class FloatingTests
    {
        /// <summary>
        /// File > Exit keeps the floating windows as a logout does (the exit doesn't wait for the
        /// disconnect).
        /// </summary>
        [Fact]
        public void ExitKeepsTheFloatingWindowsForTheNextStart()
        {
            using (Messenger messenger = new Messenger())
            using (Form guard = new Form())
            {
                // Refuses the application's exit, which would end the test's process (and its later
                // tests' windows) as it ends the program.
                guard.FormClosing += (s, e) => e.Cancel = e.CloseReason == CloseReason.ApplicationExitCall;
                guard.Show();
                // Named as frmMain names it, so that the exit's logout finds it.
                messenger.Login.Name = "loginCtrl";
                messenger.LogIn("kim");
                ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "floating", new UserInfo() { ID = "LEE" }));
                Until(() => Application.OpenForms.OfType<frmFloating>().Any());
                try
                {
                    ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "exit"));
                    string file = Path.Combine(CoreUtils.SettingPath, "floating.xml");
                    Until(() => File.Exists(file) && File.ReadAllText(file).Contains("uID=\"LEE\""));
                }
                finally
                {
                    Program.IS_EXIT = false;
                }
            }
        }
    }
}
