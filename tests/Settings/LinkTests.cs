using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Manager;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// Links opened in the desktop's browser (xdg-open, here one that notes what it is given): the
    /// link of a unified alarm's notice, and a site link of the login data posted to its address.
    /// </summary>
    public class LinkTests
    {
        [Fact]
        public void AnAlarmsLinkAndASiteLinkOpenInTheBrowser()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            using (Messenger messenger = new Messenger())
            {
                string bin = Path.Combine(messenger.Root, "bin"), opened = Path.Combine(messenger.Root, "opened");
                Directory.CreateDirectory(bin);
                File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + opened + "'\n");
                Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                List<UnifiedAlarmEventArgs> alarms = new List<UnifiedAlarmEventArgs>();
                EventHandler started = (s, e) => SystemLoader.CafeCommand.NotifyUnifiedAlarm += (c, alarm) => alarms.Add(alarm);
                SystemLoader.LoadCompleted += started;
                try
                {
                    messenger.LogIn("kim");
                    Until(() => alarms.Count == 1);
                    // The notice NotifyActionHandler shows; a click on it opens the link.
                    using (frmNotifyUnifiedAlarm notice = new frmNotifyUnifiedAlarm())
                    {
                        notice.SetMessage(alarms[0]);
                        notice.Show();
                        Click(notice);
                    }
                    Until(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 1);
                    Assert.Equal("http://127.0.0.1:7080/mail/1", File.ReadAllLines(opened)[0]);

                    ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, true, "link_site"));
                    Until(() => File.ReadAllLines(opened).Length == 2);
                    Assert.Contains("action=\"http://127.0.0.1:7080/sites\"", File.ReadAllText(File.ReadAllLines(opened)[1]));
                }
                finally
                {
                    SystemLoader.LoadCompleted -= started;
                    Environment.SetEnvironmentVariable("PATH", path);
                }
            }
        }
    }
}
