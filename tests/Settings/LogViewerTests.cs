using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Tools;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The debug log viewer (Ctrl+Shift+D) and, with UseDevTools.chk, the command log viewer
    /// (Ctrl+Alt+Shift+N) that frmMain joins to the messenger's connection.
    /// </summary>
    public class LogViewerTests
    {
        /// <summary>
        /// The logger keeps its file open and writes from a thread of its own.
        /// </summary>
        private static string Read(string file)
        {
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        [Fact]
        public void TheDebugLogViewerShowsTheMessengersOwnLogAndWhatItWritesNext()
        {
            using (Messenger messenger = new Messenger(false))
            {
                LogUtil.DLog.INFO("before the viewer opened");
                string folder = Path.Combine(messenger.Root, "Log");
                Until(() => Directory.Exists(folder) && Directory.GetFiles(folder, "CafeMessenger_*.log").Any(f => Read(f).Contains("before the viewer opened")));
                // The parts' own logs share the folder and may be written later.
                string other = Path.Combine(folder, "ClientCore_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                File.WriteAllText(other, "a line of another part");
                File.SetLastWriteTime(other, DateTime.Now.AddMinutes(1));

                using (frmDLogViewer viewer = new frmDLogViewer())
                {
                    viewer.Show();
                    TextBox log = Find<TextBox>(viewer, "txtLog");
                    Assert.Contains("before the viewer opened", log.Text);
                    Assert.DoesNotContain("another part", log.Text);

                    LogUtil.DLog.WARN("while the viewer is open");
                    Until(() => log.Text.Contains("while the viewer is open"));

                    Find<ComboBox>(viewer, "cboLevel").SelectedItem = "WARN";
                    Assert.Contains("while the viewer is open", log.Text);
                    Assert.DoesNotContain("before the viewer opened", log.Text);
                }
            }
        }

        [Fact]
        public void TheCommandLogViewerShowsTheCommandsOfTheMessengersConnection()
        {
            using (Messenger messenger = new Messenger())
            {
                Program.USE_DEVTOOL = true;
                try
                {
                    messenger.Start();
                    CommandLogUtil6.LogConsoleInit();
                    CommandLogUtil6.NetworkClientEventHandlerAdd(SystemLoader.CafeCommand.CommandClient);
                    CommandLogUtil6.Show();
                    messenger.LogIn("kim");

                    ListView lines = Application.OpenForms.OfType<frmLogViewer>().Select(f => Find<ListView>(f, "lstLog")).Single();
                    Until(() => lines.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text == "Recv" && i.SubItems[3].Text.Contains("G:01, M:000001")));
                    Assert.Contains(lines.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Send" && i.SubItems[3].Text.Contains("G:01, M:000001"));
                    CommandLogUtil6.NetworkClientEventHandlerRemove(SystemLoader.CafeCommand.CommandClient);
                    Application.OpenForms.OfType<frmLogViewer>().Single().Dispose();
                }
                finally
                {
                    Program.USE_DEVTOOL = false;
                }
            }
        }
    }
}
