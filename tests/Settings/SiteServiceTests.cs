using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// What the messenger server tells of at login (the counters on MyInfoControl's buttons, the
    /// unified alarms) and the meeting room password check (frmPasswordCheck).
    /// </summary>
    public class SiteServiceTests
    {
        [Fact]
        public void AtLoginTheButtonsCountWhatWaitsAndTheAlarmsArrive()
        {
            using (Messenger messenger = new Messenger())
            using (MyInfoControl myInfo = messenger.ShowMyInfo())
            {
                string file = Path.Combine(messenger.Root, "agenda.txt");
                File.WriteAllText(file, "agenda");
                messenger.SendNote("lee", "KIM", file);
                List<UnifiedAlarmEventArgs> alarms = new List<UnifiedAlarmEventArgs>();
                EventHandler started = (s, e) => SystemLoader.CafeCommand.NotifyUnifiedAlarm += (c, alarm) => alarms.Add(alarm);
                SystemLoader.LoadCompleted += started;
                try
                {
                    messenger.LogIn("kim");
                }
                finally
                {
                    SystemLoader.LoadCompleted -= started;
                }

                Until(() => Find<Button>(myInfo, "btnMissedMessage").Text == "1" && alarms.Count == 1);
                Assert.Equal("0", Find<Button>(myInfo, "btnMissedCall").Text);
                Assert.Equal(new object[] { "MAIL", "New mail", "Quarterly report from Lee Jiwon", "http://127.0.0.1:7080/mail/1", true },
                    new object[] { alarms[0].SystemCode, alarms[0].Title, alarms[0].Contents, alarms[0].LinkUrl, alarms[0].HasLink });
            }
        }

        [Fact]
        public void AMeetingRoomOpensOnlyWithItsPassword()
        {
            using (Messenger messenger = new Messenger())
            {
                messenger.LogIn("kim");
                List<bool> answers = new List<bool>();
                SystemLoader.CafeCommand.PasswordCheckCompleted += (s, e) => answers.Add(e.Success);
                foreach (string password in new[] { "4321", "1234" })
                {
                    frmPasswordCheck form = new frmPasswordCheck(SystemLoader.CafeCommand, "1");
                    form.Show();
                    Find<TextBox>(form, "txtPwd").Text = password;
                    Click(Find<Control>(form, "btnOk"));
                    Until(() => answers.Count == (password == "4321" ? 1 : 2));
                }
                Assert.Equal(new[] { false, true }, answers);
            }
        }
    }
}
