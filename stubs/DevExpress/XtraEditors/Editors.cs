// Stand-in for DevExpress (DevExpress.XtraEditors), which no package registry serves: editors built
// on the matching Windows Forms controls, and a message box shown as an XtraMessageBoxForm.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : CheckBox
    {
    }

    /// <summary>A combo box whose EditValue is the chosen item or, without one, the typed text.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public object EditValue
        {
            get { return SelectedItem ?? Text; }
            set
            {
                int index = value == null ? -1 : Items.IndexOf(value);
                if (index >= 0)
                    SelectedIndex = index;
                else
                    Text = value == null ? string.Empty : value.ToString();
            }
        }
    }

    /// <summary>A combo box listing the installed font families by name.</summary>
    public class FontEdit : ComboBoxEdit
    {
        public FontEdit()
        {
            Properties = new RepositoryItemFontEdit();
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                    Items.Add(family.Name);
            }
        }

        public RepositoryItemFontEdit Properties { get; private set; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar(this);
        }

        public RepositoryItemProgressBar Properties { get; private set; }

        public object EditValue
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value))); }
        }
    }

    public class ZoomTrackBarControl : TrackBar
    {
        public ZoomTrackBarControl()
        {
            TickStyle = TickStyle.None;
            AutoSize = false;
        }
    }

    /// <summary>The form XtraMessageBox shows: the text beside an icon, and a row of buttons.</summary>
    public class XtraMessageBoxForm : XtraForm
    {
        internal XtraMessageBoxForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Text = caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 2 };
            Icon image = IconOf(icon);
            if (image != null)
                table.Controls.Add(new PictureBox { Image = image.ToBitmap(), Size = image.Size, Margin = new Padding(0, 0, 12, 12) }, 0, 0);
            table.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(0, 0, 0, 12) }, 1, 0);

            FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Right };
            DialogResult[] results = ResultsOf(buttons);
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button { Text = results[i].ToString(), DialogResult = results[i] };
                row.Controls.Add(button);
                if (i == (int)defaultButton / 0x100)
                    AcceptButton = button;
                if (results[i] == DialogResult.Cancel || results.Length == 1)
                    CancelButton = button;
            }
            table.Controls.Add(row, 0, 1);
            table.SetColumnSpan(row, 2);
            Controls.Add(table);
            if (AcceptButton != null)
                ActiveControl = (Control)AcceptButton;
        }

        private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new[] { DialogResult.OK };
            }
        }

        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }
    }

    /// <summary>Shows a message in an XtraMessageBoxForm and returns the button the user chose.</summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show((IWin32Window)null, text, string.Empty);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show((IWin32Window)null, text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show((IWin32Window)null, text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show((IWin32Window)null, text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show((IWin32Window)null, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (XtraMessageBoxForm form = new XtraMessageBoxForm(text, caption, buttons, icon, defaultButton))
            {
                if (owner == null)
                    form.StartPosition = FormStartPosition.CenterScreen;
                return form.ShowDialog(owner);
            }
        }

        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption)
        {
            return Show((IWin32Window)null, text, caption);
        }

        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons)
        {
            return Show((IWin32Window)null, text, caption, buttons);
        }
    }
}
