// Stand-in for DevExpress (DevExpress.XtraEditors), which no package registry serves: buttons,
// labels, panels, split containers and forms built on the matching Windows Forms controls, with an
// Appearance whose colors and font are applied to them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleLeft }

    public enum LabelAutoSizeMode { Default, None, Vertical }

    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject();
            Appearance.Bind(this);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class SimpleButton : Button
    {
        private BorderStyles _buttonStyle;
        private ImageLocation _imageLocation;

        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Bind(this);
        }

        public AppearanceObject Appearance { get; private set; }
        public bool AutoWidthInLayoutControl { get; set; }

        public BorderStyles ButtonStyle
        {
            get { return _buttonStyle; }
            set
            {
                _buttonStyle = value;
                FlatStyle = value == BorderStyles.Default ? FlatStyle.Standard : FlatStyle.Flat;
                FlatAppearance.BorderSize = value == BorderStyles.NoBorder ? 0 : 1;
            }
        }

        public ImageLocation ImageLocation
        {
            get { return _imageLocation; }
            set
            {
                _imageLocation = value;
                bool left = value == ImageLocation.MiddleLeft;
                ImageAlign = left ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
                TextImageRelation = left ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay;
            }
        }
    }

    /// <summary>A button that stays pressed while Checked.</summary>
    public class CheckButton : CheckBox
    {
        public CheckButton()
        {
            base.Appearance = System.Windows.Forms.Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            Appearance = new AppearanceObject();
            Appearance.Bind(this);
        }

        public new AppearanceObject Appearance { get; private set; }
    }

    /// <summary>A button that opens its DropDownControl below itself.</summary>
    public class DropDownButton : Button
    {
        public BorderStyles ButtonStyle { get; set; }
        public PopupControl DropDownControl { get; set; }

        public void ShowDropDown()
        {
            ToolStripDropDown dropDown = PopupControls.GetDropDown(DropDownControl);
            if (dropDown != null)
                dropDown.Show(PointToScreen(new Point(0, Height)));
        }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject();
            Appearance.Bind(this);
            Appearance.Changed += delegate { AutoEllipsis = Appearance.TextOptions.Trimming == Trimming.EllipsisCharacter; };
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>With it a text's tags (&lt;b&gt;, &lt;color=...&gt;) are left out and &lt;br&gt; breaks the line.</summary>
        public bool AllowHtmlString { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = AllowHtmlString && value != null ? Regex.Replace(Regex.Replace(value, "<br>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "") : value; }
        }

        /// <summary>None keeps the size; Vertical keeps the width and fits the height to the wrapped text.</summary>
        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set
            {
                _autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default;
                FitHeight();
            }
        }

        private void FitHeight()
        {
            if (_autoSizeMode == LabelAutoSizeMode.Vertical)
                Height = TextRenderer.MeasureText(Text, Font, new Size(Math.Max(1, Width - Padding.Horizontal), 0), TextFormatFlags.WordBreak).Height + Padding.Vertical;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Bind(this);
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A panel with its Text drawn in a caption band across its top.</summary>
    public class GroupControl : XtraScrollableControl, ISupportInitialize
    {
        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            AppearanceCaption = new AppearanceObject();
            AppearanceCaption.Changed += delegate { PerformLayout(); Invalidate(); };
        }

        public AppearanceObject AppearanceCaption { get; private set; }

        private Font CaptionFont { get { return AppearanceCaption.Font ?? Font; } }
        private int CaptionHeight { get { return CaptionFont.Height + 6; } }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                return new Rectangle(r.X, r.Y + CaptionHeight, r.Width, Math.Max(0, r.Height - CaptionHeight));
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, caption);
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, new Rectangle(4, 0, Width - 8, CaptionHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>One side of a SplitContainerControl.</summary>
    public class SplitGroupPanel
    {
        private readonly SplitContainerControl _owner;
        private readonly bool _first;

        internal SplitGroupPanel(SplitContainerControl owner, bool first)
        {
            _owner = owner;
            _first = first;
        }

        private SplitterPanel Panel { get { return _first ? ((SplitContainer)_owner).Panel1 : ((SplitContainer)_owner).Panel2; } }

        public Control.ControlCollection Controls { get { return Panel.Controls; } }

        public string Text
        {
            get { return Panel.Text; }
            set { Panel.Text = value; }
        }

        public int MinSize
        {
            get { return _first ? _owner.Panel1MinSize : _owner.Panel2MinSize; }
            set
            {
                if (_first)
                    _owner.Panel1MinSize = value;
                else
                    _owner.Panel2MinSize = value;
            }
        }
    }

    /// <summary>
    /// Two panels side by side (Horizontal) or one above the other. SplitterPosition is the size of
    /// the fixed panel; PanelVisibility and Collapsed hide a panel.
    /// </summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        private SplitFixedPanel _fixedPanel = SplitFixedPanel.Panel1;
        private SplitPanelVisibility _panelVisibility;
        private SplitCollapsePanel _collapsePanel;
        private bool _collapsed;
        private int _splitterPosition = -1;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel(this, true);
            Panel2 = new SplitGroupPanel(this, false);
            Appearance = new AppearanceObject();
            Appearance.Bind(this);
            LookAndFeel = new UserLookAndFeel();
            base.Panel1MinSize = 0;
            base.Panel2MinSize = 0;
        }

        public new SplitGroupPanel Panel1 { get; private set; }
        public new SplitGroupPanel Panel2 { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public int ScrollBarSmallChange { get; set; }

        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; ApplyPosition(); }
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return _fixedPanel; }
            set
            {
                _fixedPanel = value;
                base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1
                    : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None;
                ApplyPosition();
            }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return _panelVisibility; }
            set { _panelVisibility = value; ApplyVisibility(); }
        }

        public SplitCollapsePanel CollapsePanel
        {
            get { return _collapsePanel; }
            set { _collapsePanel = value; ApplyVisibility(); }
        }

        public bool Collapsed
        {
            get { return _collapsed; }
            set { _collapsed = value; ApplyVisibility(); }
        }

        public int SplitterPosition
        {
            get
            {
                if (_fixedPanel == SplitFixedPanel.Panel2)
                    return Length - SplitterDistance - SplitterWidth;
                return SplitterDistance;
            }
            set { _splitterPosition = value; ApplyPosition(); }
        }

        private int Length { get { return Orientation == Orientation.Vertical ? Width : Height; } }

        private void ApplyVisibility()
        {
            bool hide1 = _panelVisibility == SplitPanelVisibility.Panel2 || _collapsed && _collapsePanel == SplitCollapsePanel.Panel1;
            bool hide2 = _panelVisibility == SplitPanelVisibility.Panel1 || _collapsed && _collapsePanel == SplitCollapsePanel.Panel2;
            Panel1Collapsed = false;
            Panel2Collapsed = false;
            if (hide1)
                Panel1Collapsed = true;
            else if (hide2)
                Panel2Collapsed = true;
        }

        private void ApplyPosition()
        {
            if (_splitterPosition < 0)
                return;
            int distance = _fixedPanel == SplitFixedPanel.Panel2 ? Length - _splitterPosition - SplitterWidth : _splitterPosition;
            int max = Length - Panel2MinSize - SplitterWidth;
            if (max >= Panel1MinSize)
                SplitterDistance = Math.Max(Panel1MinSize, Math.Min(distance, max));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Until the first layout the size is the designer's; the fixed panel keeps its size after.
            if (!IsHandleCreated)
                ApplyPosition();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            ApplyPosition();
        }
    }
}
