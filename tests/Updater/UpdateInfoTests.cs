using Dorverix;
using Xunit;

namespace CafeMessenger.Tests.Updater
{
    public class UpdateInfoTests
    {
        [Fact]
        public void ReadsTheArgumentTheMessengerBuilds()
        {
            // frmMain.UpdateProcAsync's format; the updater joins its argv with spaces, so a path with
            // a space comes back whole, and a '>' inside a value stays in it.
            string[] argv = "Svr>http://127.0.0.1:8090/update|Ver>6.0.1|chk>66a3|exe>C:\\Program Files\\Cafe\\CafeMessenger.exe|upd>t=sso,i=kim,p=a>b,m=originalPwd".Split(' ');
            UpdateInfo info = new UpdateInfo(string.Join(" ", argv));

            Assert.Equal("http://127.0.0.1:8090/update", info.ServerUrl);
            Assert.Equal("6.0.1", info.UpdVersion);
            Assert.Equal("66a3", info.UpdateChecksumCode);
            Assert.Equal("C:\\Program Files\\Cafe\\CafeMessenger.exe", info.UpdateApplication);
            Assert.Equal("t=sso,i=kim,p=a>b,m=originalPwd", info.ClientArg);
            Assert.True(info.IsAutoUpdate);
            Assert.False(info.IsBackgroundProc);
        }
    }
}
