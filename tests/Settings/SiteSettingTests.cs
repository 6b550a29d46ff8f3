using System.IO;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.MessengerServer;
using Dorverix.CafeMessenger.Tools;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The site settings editor (frmSiteSetting, Ctrl+F5) writes the encrypted site file that
    /// SystemLoader reads at the next start.
    /// </summary>
    public class SiteSettingTests
    {
        [Fact]
        public void TheNextStartConnectsToTheServerAddressSavedInTheEditor()
        {
            using (Messenger messenger = new Messenger())
            {
                MessengerServer other = new MessengerServer(MessengerData.Load(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
                other.Start(0);
                try
                {
                    using (frmSiteSetting form = new frmSiteSetting())
                    {
                        form.Show();
                        Find<TextBox>(form, "txtCafeSvrPort").Text = other.Port.ToString();
                        Find<Button>(form, "btnOK").PerformClick();
                    }

                    messenger.Restart();
                    messenger.Start();
                    NetworkClient client = (NetworkClient)SystemLoader.CafeCommand.CommandClient;
                    client.Start();

                    Assert.True(client.IsConnected);
                    Assert.Equal(other.Port, client.Port);
                }
                finally
                {
                    other.Stop();
                }
            }
        }

        [Fact]
        public void AnEmptyVersionIsRefusedWithAMessageAndTheRestIsSaved()
        {
            using (Messenger messenger = new Messenger(false))
            {
                string version = SystemLoader.SiteInfo.Program.Version.ToString();
                bool warned = false;
                WhenShown(f => f.GetType().Name == "MessageBoxForm", f => { warned = true; f.Close(); });
                using (frmSiteSetting form = new frmSiteSetting())
                {
                    form.Show();
                    Find<TextBox>(form, "txtVersion").Text = "";
                    Find<TextBox>(form, "txtCaption").Text = "Our Messenger";
                    Find<Button>(form, "btnOK").PerformClick();
                }

                messenger.Restart();

                Assert.True(warned);
                Assert.Equal(version, SystemLoader.SiteInfo.Program.Version.ToString());
                Assert.Equal("Our Messenger", SystemLoader.SiteInfo.Program.Caption);
            }
        }
    }
}
