namespace Dorverix.CafeMessenger
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger.Manager;
    using Dorverix.Windows.Forms;

    /// <summary>
    /// A notice window that slides in above the taskbar. Open notices stack upwards from the
    /// bottom-right corner of the working area, one slot each (NotifyActionHandler.SetNotifyWindow).
    /// </summary>
    public class SkinNotifyForm : AnimateForm
    {
        public SkinNotifyForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
        }

        /// <summary>The slot id given by NotifyActionHandler.</summary>
        public int NotifyId { get; set; }

        /// <summary>
        /// Where a notice of the given size rests in the given slot: slot 0 at the bottom-right of
        /// the primary working area, each further slot one notice height higher.
        /// </summary>
        public static Point GetWindowLocation(int index, int width, int height)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            return new Point(area.Right - width, area.Bottom - height * (index + 1));
        }

        /// <summary>Moves the notice to its slot after another notice has closed.</summary>
        public void ResetLocation(object sender, EventArgs e)
        {
            if (IsDisposed)
                return;

            int index = NotifyActionHandler.NotifyFormIdList.IndexOf(NotifyId);
            if (index < 0)
                return;

            DestLocation = GetWindowLocation(index, Width, Height);
            Location = DestLocation;
        }
    }
}
