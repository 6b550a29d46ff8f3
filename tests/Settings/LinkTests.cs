using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Newtonsoft.Json.Linq;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// Links opened in the desktop's browser (xdg-open, here one that notes what it is given): the
    /// link of a unified alarm's notice, site links of the login data posted to their address (from
    /// the menus' entries), and the received e-fax notice's link.
    /// </summary>
    public class LinkTests
    {
        [Fact]
        public void AnAlarmsLinkSiteLinksAndAnEFaxNoticesLinkOpenInTheBrowser()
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
                    // E-fax notices of the area's earlier logins may still be open.
                    frmNotifyEFax[] earlier = Application.OpenForms.OfType<frmNotifyEFax>().ToArray();
                    messenger.Start();
                    // ActionManager joins NotifyActionHandler to the first loader's command only; it shows this one's e-fax notices.
                    MethodInfo notifyEFax = typeof(NotifyActionHandler).GetMethod("NotifyEFax", BindingFlags.NonPublic | BindingFlags.Static);
                    Delegate joined = (Delegate)typeof(CafeCommand).GetField("NotifyEFax", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SystemLoader.CafeCommand);
                    if (joined == null || !joined.GetInvocationList().Any(d => d.Method == notifyEFax))
                        SystemLoader.CafeCommand.NotifyEFax += (EventHandler<NotifyEFaxEventArgs>)notifyEFax.CreateDelegate(typeof(EventHandler<NotifyEFaxEventArgs>));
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

                    // The main menu's Actions offer the site links, the user menu the video conference booking.
                    Func<string, string[]> actions = menu => Localizer.GetString(menu).Split(':', ',').Select(id => (string)JObject.Parse(Localizer.GetString(id))["ac"]).ToArray();
                    Assert.Subset(new HashSet<string>(actions("Sid.Mnu_Actions")), new HashSet<string> { "link_site", "groupware" });
                    Assert.Contains("video_conference_appoint", actions("Sid.Mnu_UserContext"));
                    ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "video_conference_appoint", new[] { new UserInfo() { ID = "LEE" } }));
                    Until(() => File.ReadAllLines(opened).Length == 3);
                    string posted = File.ReadAllText(File.ReadAllLines(opened)[2]);
                    Assert.Contains("action=\"http://127.0.0.1:7080/video/reserve\"", posted);
                    Assert.Contains("name=\"owner\" value=\"KIM\"/><input type=\"hidden\" name=\"attendees\" value=\"LEE\"", posted);

                    // The e-fax notices kim gets at login, each with its logo; the received one's click opens rcvEFax.
                    frmNotifyEFax[] faxes = null;
                    Until(() => (faxes = Application.OpenForms.OfType<frmNotifyEFax>().Except(earlier).ToArray()).Length == 2);
                    Assert.Equal(new[] { "noti_fore_fax_fail", "noti_fore_fax_recv" }, faxes.Select(f => f.LogoImageName).OrderBy(n => n));
                    faxes.Single(f => f.LogoImageName == "noti_fore_fax_fail").Close();
                    Click(faxes.Single(f => f.LogoImageName == "noti_fore_fax_recv"));
                    Until(() => File.ReadAllLines(opened).Length == 4);
                    Assert.Equal("http://127.0.0.1:7080/efax/received", File.ReadAllLines(opened)[3]);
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
