using System;
using System.IO;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Manager;
using Xunit;

namespace CafeMessenger.Tests.Exe
{
    /// <summary>
    /// The exe's ActionManager hands every menu and button action to its handlers on the form's
    /// thread; the handlers start on the command the system loader creates, as Program.Run does.
    /// </summary>
    public class ActionManagerTests
    {
        [Fact]
        public void AlwaysOnTopActionIsHandedToTheCommonHandler()
        {
            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            using (SystemLoader loader = new SystemLoader(false))
            using (Form form = new Form())
            {
                loader.Start();
                IntPtr handle = form.Handle;
                ActionManager.SetForm(form, new object[0]);
                UIUtils.TopMost = false;

                ActionEventArgs e = new ActionEventArgs(form, true, "always_on_top");
                ActionManager.ActionProc(form, e);
                Application.DoEvents();

                Assert.True(e.Handled);
                Assert.True(UIUtils.TopMost);
            }
        }
    }
}
