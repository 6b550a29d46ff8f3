/*
 * Builds an emoticon picker with a column of tab buttons on the left and an emoticon grid beside
 * it, sized for five columns by seven rows, plus an optional caption strip holding a pin button.
 * The first construction that succeeds loads state shared by all instances. That state is a tab
 * table read from an XML file and a view sorted by Idx over EmoticonUtil's emoticon table, with a
 * Bitmap loaded for each row whose file exists. Each instance adds one button per visible tab, and
 * clicking a tab filters the shared emoticon view by that tab's name. Resting the pointer on an
 * emoticon arms a one-shot timer that shows its name in a tooltip, and selecting one raises
 * EmoticonClick with its ID, name and full path.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;

using Cafe.Lib.Logger;
using Dorverix.Windows.Forms;
using Gallatia.Windows.Forms;
using Path = System.IO.Path;
using File = System.IO.File;
using Directory = System.IO.Directory;
using DirectoryInfo = System.IO.DirectoryInfo;
using FileInfo = System.IO.FileInfo;

namespace Dorverix.CafeMessenger
{
    public class EmoticonControl : UserControl
    {
        private EventHandler<EmoticonEventArgs> _emoticonClick;
        private EventHandler _pinClick;
        /// <summary>
        /// These three are static, so every instance shares them. A RowFilter set by any instance's
        /// tab click applies to every list bound to dvEmoticon.
        /// </summary>
        private static DataTable dtTab;
        private static DataView dvEmoticon;
        private static DataView dvTab;
        /// <summary>
        /// One-shot 500 ms delay between the pointer resting on an emoticon and its name tooltip
        /// appearing.
        /// </summary>
        private System.Timers.Timer _timer;
        private SmartButtonListBox lstTab;
        private EmoticonListBox lstEmoticon;
        private ToolTip toolTip;
        private Panel pnlCaption;
        private SkinButton btnPin;
        private IContainer components = null;
        /// <summary>
        /// Becomes true only after the emoticon view is built and images are read. Once true,
        /// StaticInitialize returns at once.
        /// </summary>
        private static bool _useable = false;
        private bool _visiblePin = false;
        private bool _clickToClose = false;

        #region Constructor
        /// <summary>
        /// Passes false, so this control has no caption strip and no pin button.
        /// </summary>
        public EmoticonControl() : this(false) { }
        public EmoticonControl(bool visiblePin) : base()
        {
            InitializeComponent();
            lstTab.FaceImage = Properties.Resources.ctrl_emoticon_tab_btn;
            lstTab.FaceImageRegion = "3,3,3,3";

            // StaticInitialize must run before Initialize, because Initialize builds its tabs and
            // list binding from dvTab and dvEmoticon. If either is still null, that part is
            // skipped.
            if (!DesignMode)
            {
                StaticInitialize();
                Initialize();
            }

            // DiplayPinButton
            VisiblePinButton = visiblePin;
            ClickToClose = true;
            // Without the pin, the designer's top padding of 20 is removed, the caption is hidden
            // and the grid moves up to the top edge.
            if (!visiblePin)
            {
                Padding = new Padding(0);
                pnlCaption.Visible = false;
                lstEmoticon.Top = 0;
            }
        }

        #endregion

        #region Properties

        #region EmoticonPath
        private static string FullPath
        {
            get { return EmoticonUtil.FullPath; }
        }
        #endregion

        #region Useable
        /// <summary>
        /// Stays false when EmoticonUtil.Emoticons was null, so a later construction retries the
        /// emoticon half of StaticInitialize.
        /// </summary>
        public static bool IsUseable
        {
            get { return _useable; }
            private set { _useable = value; }
        }
        #endregion

        #region VisiblePinButton
        [Browsable(false)]
        public bool VisiblePinButton
        {
            get { return _visiblePin; }
            private set { _visiblePin = value; }
        }
        #endregion

        #region ClickToClose
        [Browsable(false), DefaultValue(true)]
        public bool ClickToClose
        {
            get { return _clickToClose; }
            set { _clickToClose = value; }
        }
        #endregion

        #endregion

        #region Event
        /// <summary>
        /// The event uses an explicit backing delegate so InternalDispose can drop every subscriber
        /// by assigning null.
        /// </summary>
        public event EventHandler<EmoticonEventArgs> EmoticonClick
        {
            add { _emoticonClick += value; }
            remove { _emoticonClick -= value; }
        }

        public event EventHandler PinClick
        {
            add { _pinClick += value; }
            remove { _pinClick -= value; }
        }
        #endregion

        #region Method
        /// <summary>
        /// Tabs come from dvTab, which holds rows with show true sorted by the string column idx.
        /// The order is therefore lexical, so "10" sorts before "2".
        /// </summary>
        private void Initialize()
        {
            // Tab
            int idx = 0;
            if (dvTab != null)
            {
                foreach (DataRowView rowView in dvTab)
                {
                    DataRow row = rowView.Row;
                    SkinInButton btn = new SkinInButton();
                    btn.Name = (string)row["name"];
                    btn.Text = btn.Name;
                    btn.Click += new EventHandler(TabButtonClick);

                    lstTab.InControls.Add(btn);

                    // The first tab starts checked, and the shared emoticon view is filtered to
                    // it.
                    if (idx == 0)
                    {
                        btn.Checked = true;
                        SetEmoticonTab(btn.Name);
                    }

                    idx++;
                }
            }

            // Emoticon
            if (dvEmoticon != null)
            {
                lstEmoticon.DataSource = dvEmoticon;
                lstEmoticon.ValueMember = "ID";
                lstEmoticon.DisplayMember = "Name";
                lstEmoticon.PreSelectedIndexChanged += new EventHandler(EmoticonPreSelectedIndexChanged);
                lstEmoticon.SelectedIndexChanged += new EventHandler(EmoticonSelectedIndexChanged);
            }

            // Timer
            _timer = new System.Timers.Timer();
            // With AutoReset off, the timer fires once per Start, which gives a single tooltip per
            // hover.
            _timer.AutoReset = false;
            _timer.Interval = 500;
            _timer.Elapsed += new ElapsedEventHandler(TimerElapsed);

            // ToolTip
            toolTip.SetToolTip(lstEmoticon, "");

            // With both sizes at 22, this gives 22*5+2 = 112 px wide and 22*7+3 = 157 px tall.
            lstEmoticon.Width = lstEmoticon.ColumnWidth * 5 + 2;
            lstEmoticon.Height = lstEmoticon.ItemHeight * 7 + 3;

            // Makes the caption strip end at the grid's right edge, so the docked-right pin button
            // lines up with the grid.
            pnlCaption.Width = lstEmoticon.Right;
            toolTip.SetToolTip(btnPin, Localizer.Active.GetString("Sid.Frm_EmoCtrl_Pin"));
            // Forwards the pin button's click as PinClick, with this control as sender.
            btnPin.Click += (sender2, e2) =>
            {
                if (_pinClick != null) _pinClick(this, EventArgs.Empty);
            };
        }

        /// <summary>
        /// Called only when Dispose runs with disposing true. It clears EmoticonClick subscribers,
        /// stops and disposes the timer, and disposes both list boxes after unhooking the tab
        /// buttons.
        /// </summary>
        private void InternalDispose()
        {
            _emoticonClick = null;

            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer.Elapsed -= new ElapsedEventHandler(TimerElapsed);
            }

            if (lstEmoticon != null)
            {
                lstEmoticon.Dispose();
                lstEmoticon.PreSelectedIndexChanged -= new EventHandler(EmoticonPreSelectedIndexChanged);
                lstEmoticon.SelectedIndexChanged -= new EventHandler(EmoticonSelectedIndexChanged);
            }

            if (lstTab != null)
            {
                foreach (SkinInButton btn in lstTab.InControls)
                {
                    btn.Click -= new EventHandler(TabButtonClick);
                }
                lstTab.Dispose();
                lstTab = null;
            }
        }

        private void CreateToolTip()
        {
            toolTip = new ToolTip(components);
        }

        #endregion

        #region EventHandler
        /// <summary>
        /// Buttons are matched by Name, which holds the tab name, so every button sharing the
        /// clicked name becomes checked. Layout is suspended while the buttons toggle.
        /// </summary>
        private void TabButtonClick(object sender, EventArgs e)
        {
            lstTab.SuspendLayout();
            SkinInButton tbtn = sender as SkinInButton;
            foreach (SkinInButton btn in lstTab.InControls)
            {
                btn.Checked = btn.Name == tbtn.Name;
            }

            SetEmoticonTab(tbtn.Name);
            lstTab.ResumeLayout();
        }

        /// <summary>
        /// Runs when the hovered item changes. It hides any open tooltip, and if Hide throws it
        /// replaces the ToolTip with a new one. The timer is restarted only when the hovered index
        /// differs from _emoIdx.
        /// </summary>
        private void EmoticonPreSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (toolTip.Active) toolTip.Hide(lstEmoticon);
            }
            catch
            {
                CreateToolTip();
            }

            if (_timer.Enabled) _timer.Stop();

            if (lstEmoticon.PreSelectedIndex != -1)
            {
                if (_emoIdx != lstEmoticon.PreSelectedIndex)
                {
                    _emoIdx = lstEmoticon.PreSelectedIndex;
                    _timer.Start();
                }
            }
            else
            {
                // Resetting to -1 lets a return to the same item count as a change and arm the
                // timer again.
                _emoIdx = -1;
            }
        }
        /// <summary>
        /// The last hovered index, or -1 when the pointer is on no item.
        /// </summary>
        private int _emoIdx = -1;

        /// <summary>
        /// The selection is cleared before the event is raised, so the same emoticon can be picked
        /// twice in a row. The handler call triggered by that reset returns at the -1 check.
        /// </summary>
        private void EmoticonSelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstEmoticon.SelectedIndex == -1) return;

            int idx = lstEmoticon.SelectedIndex;
            lstEmoticon.SelectedIndex = -1;

            DataRow row = lstEmoticon.GetDataRow(idx);
            if (row == null) return;

            uint id;
            // If ID does not parse as a uint, id stays 0 and the event is still raised.
            uint.TryParse((string)row["ID"], out id);

            // FullPath and Url are joined with no separator between them.
            string fullName = string.Format("{0}{1}", EmoticonUtil.FullPath, (string)row["Url"]);
            EmoticonEventArgs ee = new EmoticonEventArgs(
                id,
                (string)row["Name"],
                fullName
            );
            OnEmoticonClick(ee);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed off the UI thread, so the call is re-issued through
        /// Invoke before touching controls. The row read is whichever item is hovered when the
        /// timer fires.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new ElapsedEventHandler(TimerElapsed), sender, e);
            }
            else
            {
                DataRow row = lstEmoticon.GetDataRow(lstEmoticon.PreSelectedIndex);
                if (row == null) return;
                if (row.IsNull("Name")) return;
                // A Name of "smile" is shown as "/smile/", placed 10 px below the pointer for 2000
                // ms.
                string name = string.Format("/{0}/", (string)row["Name"]);
                Point pt = lstEmoticon.PointToClient(Control.MousePosition);
                pt.Offset(0, 10);
                try
                {
                    toolTip.Show(name, lstEmoticon, pt, 2000);
                }
                catch
                {
                    CreateToolTip();
                    toolTip.Show(name, lstEmoticon, pt, 2000);
                }
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Single quotes are doubled to keep the RowFilter literal intact, so a tab named a'b gives
        /// Tab='a''b'. A null name gives Tab=''.
        /// </summary>
        private static void SetEmoticonTab(string tabName)
        {
            if (dvEmoticon == null) return;
            dvEmoticon.RowFilter = string.Format("{0}='{1}'", "Tab", (tabName ?? string.Empty).Replace("'", "''"));
        }

        private void OnEmoticonClick(EmoticonEventArgs e)
        {
            if (_emoticonClick != null)
            {
                _emoticonClick(this, e);
            }
        }
        #endregion

        #region Execute
        /// <summary>
        /// dtTab is built at most once, even if the emoticon part later fails. The tab view keeps
        /// only rows with show true and sorts them by the idx string.
        /// </summary>
        private static void StaticInitialize()
        {
            if (IsUseable) return;

            if (dtTab == null)
            {
                dtTab = new DataTable();
                dtTab.Columns.Add("name", typeof(string));
                dtTab.Columns.Add("idx", typeof(string));
                dtTab.Columns.Add("show", typeof(bool));
                ReadEmoticonTab();

                DataView dtV = new DataView(dtTab);
                dtV.RowFilter = "show = 1";
                dtV.Sort = "idx";
                dvTab = dtV;
            }

            if (EmoticonUtil.Emoticons == null) return;
            DataView dv = new DataView(EmoticonUtil.Emoticons);
            dv.Sort = "Idx";
            dvEmoticon = dv;
            ReadEmoticonImage();
            IsUseable = true;
        }

        /// <summary>
        /// A missing name or file is logged and leaves dtTab with no rows. For each tab element,
        /// the code reads the idx and show attributes and the text that follows.
        /// </summary>
        private static void ReadEmoticonTab()
        {
            string fileName = EmoticonUtil.TabFileName;
            if (string.IsNullOrEmpty(fileName))
            {
                LogUtil.DLog.ERROR("[EmoticonControl.ReadEmoticonTab] TabFile Name is Empty");
                return;
            }

            fileName = string.Format("{0}{1}", FullPath, fileName);

            FileInfo info = new FileInfo(fileName);
            if (!info.Exists)
            {
                LogUtil.DLog.ERROR(string.Format("[EmoticonControl.ReadEmoticonTab] TabFile Not Found - FileName : {0}", fileName));
                return;
            }

            // XmlReader 생성
            System.Xml.NameTable nameTable = new System.Xml.NameTable();
            // Pre-adding the element names to the reader's NameTable lets it reuse these strings
            // for matching names.
            nameTable.Add("tabs");
            nameTable.Add("tab");
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings()
            {
                IgnoreComments = true,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true,
                NameTable = nameTable
            };

            // TAB 파일을 읽어 테이블을 채운다
            string idx = string.Empty;
            bool show = false;
            string tabName = string.Empty;
            // BeginLoadData suspends notifications and constraint checks while rows are added in
            // bulk, and EndLoadData restores them.
            dtTab.BeginLoadData();
            using (System.Xml.XmlReader xR = System.Xml.XmlReader.Create(info.OpenRead(), settings))
            {
                xR.MoveToContent();
                while (xR.Read())
                {
                    if (xR.NodeType != System.Xml.XmlNodeType.Element) continue;
                    if (!string.Equals(xR.Name, "tab")) continue;

                    // idx, show and tabName are declared outside the loop. A tab element with no
                    // attributes or no text therefore reuses the previous element's values.
                    if (xR.HasAttributes)
                    {
                        idx = xR.GetAttribute("idx");

                        // A missing or unparsable show attribute gives false, so that tab is
                        // filtered out of dvTab.
                        if (!bool.TryParse(xR.GetAttribute("show"), out show)) show = false;
                    }
                    // Element nodes carry no value, so this reads one node ahead and takes it as
                    // the tab name only when it is text.
                    if (!xR.HasValue && xR.Read())
                    {
                        if (xR.NodeType == System.Xml.XmlNodeType.Text && xR.HasValue) tabName = xR.Value;
                    }

                    DataRow row = dtTab.NewRow();
                    row[0] = tabName;
                    row[1] = idx;
                    row[2] = show;
                    dtTab.Rows.Add(row);
                }

                xR.Close();
            }
            dtTab.EndLoadData();
        }

        /// <summary>
        /// Each row whose file exists at FullPath\Url gets a Bitmap in its Image column. Rows whose
        /// file is missing keep their current Image value, and OnDrawItem skips them if that value
        /// is null.
        /// </summary>
        private static bool ReadEmoticonImage()
        {
            if (EmoticonUtil.Emoticons == null)
            {
                LogUtil.DLog.WARN("[EmoticonControl.ReadEmoticonImage] EmoticonTable is NULL");
                return false;
            }

            DataTable et = EmoticonUtil.Emoticons;
            et.BeginLoadData();
            foreach (DataRow row in et.Rows)
            {
                string fileName = string.Format(@"{0}\{1}", EmoticonUtil.FullPath, row["Url"]);
                if (!File.Exists(fileName)) continue;
                FileInfo info = new FileInfo(fileName);
                Bitmap image = new Bitmap(info.OpenRead());
                row["Image"] = image;
            }
            et.EndLoadData();

            return true;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Runs InternalDispose and releases the designer components only when disposing is true,
        /// then always calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                InternalDispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstTab = new Dorverix.Windows.Forms.SmartButtonListBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lstEmoticon = new Dorverix.CafeMessenger.EmoticonListBox();
            this.pnlCaption = new System.Windows.Forms.Panel();
            this.btnPin = new Dorverix.Windows.Forms.SkinButton();
            this.pnlCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstTab
            // 
            this.lstTab.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 0));
            this.lstTab.BorderRound = new Dorverix.Windows.Forms.Skin.SkinBorderRound(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0F, 0F), new Dorverix.Windows.Forms.Skin.BorderRound(0, 0F, 0F));
            this.lstTab.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.BottomLine;
            this.lstTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.lstTab.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.lstTab.FaceImage = null;
            this.lstTab.GradientDirection = System.Windows.Forms.FlowDirection.LeftToRight;
            this.lstTab.Location = new System.Drawing.Point(0, 20);
            this.lstTab.Name = "lstTab";
            this.lstTab.Size = new System.Drawing.Size(45, 188);
            this.lstTab.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lstTab.TabIndex = 0;
            // 
            // lstEmoticon
            // 
            this.lstEmoticon.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstEmoticon.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lstEmoticon.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstEmoticon.ColumnWidth = 22;
            this.lstEmoticon.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstEmoticon.FullRowSelect = true;
            this.lstEmoticon.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstEmoticon.ItemHeight = 22;
            this.lstEmoticon.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstEmoticon.Location = new System.Drawing.Point(50, 20);
            this.lstEmoticon.MultiColumn = true;
            this.lstEmoticon.Name = "lstEmoticon";
            this.lstEmoticon.Size = new System.Drawing.Size(182, 185);
            this.lstEmoticon.TabIndex = 1;
            this.lstEmoticon.ViewHotLight = true;
            // 
            // pnlCaption
            // 
            this.pnlCaption.Controls.Add(this.btnPin);
            this.pnlCaption.Location = new System.Drawing.Point(0, 0);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new System.Drawing.Size(200, 20);
            this.pnlCaption.TabIndex = 2;
            // 
            // btnPin
            // 
            this.btnPin.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 1));
            this.btnPin.BorderRound = new Dorverix.Windows.Forms.Skin.SkinBorderRound(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F), new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F));
            this.btnPin.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.NFace;
            this.btnPin.CustomBackgroundImage = null;
            this.btnPin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPin.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPin.FaceImage = null;
            this.btnPin.Image = null;
            this.btnPin.Location = new System.Drawing.Point(180, 0);
            this.btnPin.Name = "btnPin";
            this.btnPin.Size = new System.Drawing.Size(20, 20);
            this.btnPin.TabIndex = 0;
            // 
            // EmoticonControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlCaption);
            this.Controls.Add(this.lstEmoticon);
            this.Controls.Add(this.lstTab);
            this.Name = "EmoticonControl";
            this.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.Size = new System.Drawing.Size(235, 208);
            this.pnlCaption.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// Sets the same cell size, owner-draw mode and multi-column layout as the designer, so 22×22
    /// cells hold a centred emoticon image.
    /// </summary>
    internal class EmoticonListBox : SmartListBox
    {
        public EmoticonListBox() : base()
        {
            SuspendLayout();
            
            this.BorderStyle = BorderStyle.None;
            this.ColumnWidth = 22;
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.GridLinesColor = Color.FromArgb(203, 225, 252);
            this.ItemHeight = 22;
            this.ViewHotLight = true;
            this.MultiColumn = true;

            ResumeLayout();
        }

        /// <summary>
        /// The base draws the cell first, then the image is drawn on top. Any exception is logged
        /// instead of being thrown, so painting continues.
        /// </summary>
        protected override void OnDrawItem(SmartDrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index == -1) return;

            DataRow row = GetDataRow(e.Index);
            if (row == null)
            {
                LogUtil.DLog.ERROR("EmoticonListBox.OnDrawItem: Row is NULL");
                return;
            }

            if (row.IsNull("Image"))
            {
                LogUtil.DLog.ERROR("EmoticonListBox.OnDrawItem: row[EmoticonTable.ColImage] is NULL");
                return;
            }

            try
            {
                Bitmap image = (Bitmap)row["Image"];

                // HotLight 그림
                Rectangle bounds = e.Bounds;
                // Shrinking the bounds by 1 keeps the right and bottom edges of the hover
                // rectangle inside the cell.
                if ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight)
                {
                    bounds.Width -= 1;
                    bounds.Height -= 1;
                    e.Graphics.DrawRectangle(new Pen(SkinUtil.SkinColors.ControlDarkDark), bounds);
                }

                // The image is capped at 20×20 and centred. A 16×16 image in a 22×22 cell is
                // offset (22-16)/2 = 3 px on each axis, while a 32×32 image is drawn at 20×20 with
                // a 1 px offset.
                int imageWidth = Math.Min(image.Size.Width, 20);
                int imageHeight = Math.Min(image.Size.Height, 20);
                bounds = e.Bounds;
                bounds.X = bounds.X + (bounds.Width - imageWidth) / 2;
                bounds.Y = bounds.Y + (bounds.Height - imageHeight) / 2;
                bounds.Width = imageWidth;
                bounds.Height = imageHeight;
                // Bilinear filtering is set only when the width is over 20. An image that is only
                // too tall is scaled with the default mode.
                if (image.Size.Width > 20)
                {
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                }

                e.Graphics.DrawImage(image, bounds, new Rectangle(new Point(0, 0), image.Size), GraphicsUnit.Pixel);
            }
            catch (Exception x)
            {
                LogUtil.DLog.ERROR(string.Format("EmoticonListBox.OnDrawItem: Exception: {0}", x));
            }
        }
    }
}
