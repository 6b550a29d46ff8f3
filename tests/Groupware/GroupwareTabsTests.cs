using System;
using System.IO;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.MessengerServer;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;

namespace CafeMessenger.Tests.Groupware
{
    /// <summary>
    /// The approval and mail tabs as MainControl builds them from the page list at the system's
    /// load, against the messenger server and groupware web stand-ins.
    /// </summary>
    public class GroupwareTabsTests
    {
        [Fact]
        public void Login_TheApprovalAndMailTabsShowTheUsersCountsAndMailsFromTheSitesWebServer()
        {
            GroupwareWeb web = new GroupwareWeb(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE));
            web.Start(0);
            try
            {
                using (ServerRun run = new ServerRun())
                using (Form window = new Form())
                using (MainControl tabs = new MainControl())
                {
                    window.Controls.Add(tabs);
                    IntPtr handle = window.Handle;
                    ImageButtonList list = Field<ImageButtonList>(tabs, "lstTabMenu");
                    int badge = -1;
                    ProgramRun.LoggedIn(run.Server.Port, "kim", main =>
                    {
                        Control approvals = Field<Control>(list.GetImageButton("appr").Tag, "lblApprWaitCnt");
                        Control circulated = Field<Control>(list.GetImageButton("appr").Tag, "lblPublicWaitCnt");
                        ListView mails = Field<ListView>(list.GetImageButton("mail").Tag, "lstMail");
                        Assert.True(ProgramRun.PumpUntil(() => circulated.Text == "2 건" && mails.Items.Count == 2), circulated.Text);
                        Assert.Equal("3 건", approvals.Text);
                        Assert.Equal(5, badge);
                        Assert.True(list.GetImageButton("appr").NewImageVisible);
                        Assert.Equal(new[] { "Quarterly report", "Client visit on Friday" }, new[] { mails.Items[0].Text, mails.Items[1].Text });
                        Assert.Equal("메일 (2)", Field<Label>(list.GetImageButton("mail").Tag, "lblMail").Text);
                    }, () =>
                    {
                        SystemLoader.SiteInfo.Server.SetCafeWeb("127.0.0.1", web.Port.ToString());
                        ((MainApprPage)list.GetImageButton("appr").Tag).CountChanged += count => badge = count;
                    });
                }
            }
            finally
            {
                web.Stop();
            }
        }
    }
}
