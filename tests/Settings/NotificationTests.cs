using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Manager;
using Xunit;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The notices' places (NotifyActionHandler.SetNotifyWindow): each new one above the last in the
    /// screen's corner, and the ones above move down when one closes.
    /// </summary>
    public class NotificationTests
    {
        [Fact]
        public void NoticesStackUpwardAndCloseTheGap()
        {
            using (frmNotifyUnifiedAlarm first = new frmNotifyUnifiedAlarm())
            using (frmNotifyUnifiedAlarm second = new frmNotifyUnifiedAlarm())
            {
                NotifyActionHandler.SetNotifyWindow(first);
                NotifyActionHandler.SetNotifyWindow(second);
                first.Show();
                second.Show();

                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Right, first.DestLocation.X + first.Width);
                Assert.Equal(first.DestLocation.Y, second.DestLocation.Y + second.Height);

                int slot = first.DestLocation.Y;
                first.Close();
                Application.DoEvents();
                Assert.Equal(slot, second.DestLocation.Y);
                second.Close();
            }
        }

        [Fact]
        public void AClosedNoticeIsLetGo()
        {
            WeakReference closed = ShowAndClose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(closed.IsAlive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference ShowAndClose()
        {
            frmNotifyUnifiedAlarm notice = new frmNotifyUnifiedAlarm();
            NotifyActionHandler.SetNotifyWindow(notice);
            notice.Show();
            notice.Close();
            Application.DoEvents();
            return new WeakReference(notice);
        }
    }
}
