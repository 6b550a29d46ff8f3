using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Gallatia.Windows.Forms;
using Xunit;

namespace CafeMessenger.Tests.Gallatia
{
    public class SmartControlsTests
    {
        // An unpinned panel with more steps than pixels to grow (33 - 23 = 10 for 20 steps)
        // slides open to its full height when hovered.
        [Fact]
        public void UnpinnedSlidingTitleBarSlidesOpenOnHover()
        {
            using (SlidingTitleBar bar = new SlidingTitleBar { Width = 200, Open = false, SlidingStep = 20, SlidingDuration = 1, SlidingInterval = 1 })
            {
                // The pointer entering the panel (the class is sealed, so its handler is called).
                typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bar, new object[] { EventArgs.Empty });
                DateTime end = DateTime.Now.AddSeconds(5);
                while (bar.Height != bar.OpenHeight && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }

                Assert.Equal(33, bar.Height);
            }
        }

        // A progress bar in a non-default style draws its value, and lowering Maximum below the
        // value pulls the value down with it.
        [Fact]
        public void ProgressBarDrawsInBlackStyleAndKeepsValueInRange()
        {
            using (Form form = new Form())
            {
                SmartProgressBar bar = new SmartProgressBar { Size = new Size(100, 14), DesignStyle = DesignStyle.Black };
                form.Controls.Add(bar);
                form.Show();

                bar.Value = 50;
                bar.Maximum = 40;

                Assert.Equal(40, bar.Value);
            }
        }
    }
}
