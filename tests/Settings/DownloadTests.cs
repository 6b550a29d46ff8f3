using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Data.Info;
using DevExpress.XtraEditors;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// A note with a file from lee's messenger; kim's messenger downloads the file as the note
    /// window's file list does, through frmFileDownloadProgress and the program's file manager.
    /// </summary>
    public class DownloadTests
    {
        [Fact]
        public void AFileSentInANoteDownloadsAtTheReceiverWithProgressAndTheSameBytes()
        {
            using (Messenger messenger = new Messenger())
            {
                byte[] bytes = Enumerable.Range(0, 300000).Select(i => (byte)(i * 7)).ToArray();
                string file = Path.Combine(messenger.Root, "figures.bin");
                File.WriteAllBytes(file, bytes);

                long msgId = messenger.SendNote("lee", "KIM", file);

                messenger.LogIn("kim");
                MessageInfoBase note = null;
                SystemLoader.CafeCommand.GetDetailMessage(messenger, msgId, true, e => note = e.Info);
                Until(() => note != null && note.Files.Count == 1);

                string folder = Path.Combine(messenger.Root, "Download");
                Directory.CreateDirectory(folder);
                WhenShown<frmFileDownloadConfirm>(confirm => Click(Find<Control>(confirm, "btnSave")));
                using (frmFileDownloadProgress progress = new frmFileDownloadProgress())
                {
                    progress.SetData(msgId, note.Files[0].Name, folder, note.Files[0].Length);
                    progress.Show();
                    Until(() => Find<Button>(progress, "btnOpenFolder").Enabled);
                    // The speed is shown only as the transfer reports its progress.
                    Assert.EndsWith("KB/S", Find<Label>(progress, "lblSpeed").Text);
                    Assert.Equal(100, Find<ProgressBarControl>(progress, "progress").EditValue);
                    Assert.Equal(Localizer.GetString("Sid.Frm_DnPrg_DnComp"), progress.Text);
                }
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(folder, "figures.bin")));
            }
        }
    }
}
