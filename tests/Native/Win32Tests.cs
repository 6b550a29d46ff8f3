using System;
using Dorverix.Windows;
using Xunit;

namespace CafeMessenger.Tests.Native
{
    public class Win32Tests
    {
        /// <summary>
        /// The idle lock and auto-away timers (016 DataManager) read the last input time through
        /// Win32.GetLastInputInfo and lock once Environment.TickCount less dwTime passes the setting.
        /// Under Mono the call goes through Dorverix.dll.config's dllmap to the stand-in library;
        /// its tick count must be the one of Environment.TickCount for the idle time to make sense.
        /// </summary>
        [Fact]
        public void IdleCheckReadsTheIdleTimeThroughWin32()
        {
            Win32.LastInputInfo lastInput = new Win32.LastInputInfo();

            Assert.True(Win32.GetLastInputInfo(lastInput));
            int idle = Environment.TickCount - (int)lastInput.dwTime;
            Assert.InRange(idle, 0, (int)TimeSpan.FromHours(1).TotalMilliseconds);
        }
    }
}
