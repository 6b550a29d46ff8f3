using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.SettingForm.Environment;
using Newtonsoft.Json.Linq;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The environment dialog (frmEnvironment and its pages) writes the environment file that the
    /// next start of the program reads; my notice and my picture, as my panel shows them.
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

        /// <summary>
        /// My notice is offered in the main menu's settings, and a click on my notice line opens
        /// it; saved, it is my notice.
        /// </summary>
        [Fact]
        public void MyNotice_OpensFromMyNoticeLineAndIsSaved()
        {
            Assert.Contains("Sid.Mnu_PsnNoti", Localizer.GetString("Sid.Mnu_Settings"));
            Assert.Equal("set_psn_noti", (string)JObject.Parse(Localizer.GetString("Sid.Mnu_PsnNoti"))["ac"]);
            using (Messenger messenger = new Messenger())
            using (MyInfoControl myInfo = messenger.ShowMyInfo())
            {
                messenger.LogIn("kim");
                WhenShown<frmPersonalNoti>(form =>
                {
                    Find<TextBox>(form, "txtNoti").Text = "Back at 3 pm";
                    Find<Button>(form, "btnOK").PerformClick();
                });
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<Panel>(myInfo, "pnl_Noti"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Until(() => MyInfo.Instance.Noti == "Back at 3 pm");
            }
        }

        /// <summary>
        /// Settings > My info: each new picture, once uploaded, shows in my panel at once (several in a row: the
        /// upload's completion can come before the upload call returns).
        /// </summary>
        [Fact]
        public void MyInfo_ANewPictureShowsInMyPanelAtOnce()
        {
            using (Messenger messenger = new Messenger())
            using (MyInfoControl myInfo = messenger.ShowMyInfo())
            using (EnvMyInfoPage page = new EnvMyInfoPage())
            {
                messenger.LogIn("kim");
                foreach (Color color in new[] { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Cyan, Color.Magenta })
                {
                    string file = Path.Combine(messenger.Root, color.Name + ".png");
                    using (Bitmap picture = new Bitmap(40, 40))
                    {
                        using (Graphics g = Graphics.FromImage(picture))
                            g.Clear(color);
                        picture.Save(file);
                    }
                    // The page's picture button leaves the chosen file here.
                    typeof(EnvMyInfoPage).GetField("_newPicturePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, file);
                    page.Save();
                    Until(() => myInfo.PicUser.Image != null && ((Bitmap)myInfo.PicUser.Image).GetPixel(myInfo.PicUser.Image.Width / 2, myInfo.PicUser.Image.Height / 2).ToArgb() == color.ToArgb());
                }
            }
        }
    }
}
