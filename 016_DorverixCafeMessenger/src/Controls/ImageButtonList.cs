/*
 * A user control that lays ImageButtons out in a row or column inside a centre panel. The two side
 * panels are docked but hidden, so the centre panel fills the whole control. The setters for
 * orientation, alignment, padding, width and height call RearrangeButtons, which resizes each
 * button and places it by its index through GetNextPosition. Add places a new button at the slot
 * given by the current count. Remove takes buttons out by name without moving the rest, so gaps
 * stay until a layout setter runs again. Lookups by name or index follow the centre panel's
 * control order.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
    public class ImageButtonList : UserControl
    {
        #region FIELD

        /// <summary>
        /// Defaults to Horizontal, the enum's zero value, so buttons form a row until this is
        /// changed.
        /// </summary>
        private Orientation _orientation;
        /// <summary>
        /// Defaults to Top. In GetNextPosition only Right and Bottom move the start slot; Left and
        /// Top keep the padding offsets.
        /// </summary>
        private TabAlignment _btnAlinement;
        private Padding _buttonPadding;
        /// <summary>
        /// Zero means Add and RearrangeButtons leave each button's own width. GetNextPosition still
        /// steps by this value, so with zero a horizontal row advances only by padding.
        /// </summary>
        private int _buttonWidth;
        private int _buttonHeight;

        private System.ComponentModel.IContainer components;
        private Panel pnlBtmRight;
        private Panel pnlTopLeft;
        private Panel pnlCenter;

        #endregion


        #region PROPERTY

        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                // Assigning the current value again does not trigger a relayout.
                if (_orientation != value)
                {
                    _orientation = value;
                    RearrangeButtons();
                }
            }
        }

        public TabAlignment ButtonAlignment
        {
            get
            {
                return _btnAlinement;
            }
            set
            {
                if (_btnAlinement != value)
                {
                    _btnAlinement = value;
                    RearrangeButtons();
                }
            }
        }

        public Padding ButtonPadding
        {
            get
            {
                return _buttonPadding;
            }
            set
            {
                // This setter has no equality check, so it rearranges on every assignment; the
                // constructor assigns zero padding through it.
                _buttonPadding = value;
                RearrangeButtons();
            }
        }

        public int ButtonWidth
        {
            get
            {
                return _buttonWidth;
            }
            set
            {
                if (_buttonWidth != value)
                {
                    _buttonWidth = value;
                    RearrangeButtons();
                }
            }
        }

        public int ButtonHeight
        {
            get
            {
                return _buttonHeight;
            }
            set
            {
                if (_buttonHeight != value)
                {
                    _buttonHeight = value;
                    RearrangeButtons();
                }
            }
        }

        public IEnumerable<ImageButton> Buttons
        {
            get
            {
                // The result is lazy and filters by type, so each enumeration sees the panel's
                // current children and skips any control that is not an ImageButton.
                return this.pnlCenter.Controls.OfType<ImageButton>();
            }
        }

        #endregion
        
        #region METHOD

        public ImageButtonList() : base()
        {
            // Must run before any layout property is set, because every layout setter calls
            // RearrangeButtons, which reads pnlCenter.
            InitializeComponent();
            this.ButtonPadding = new Padding(0);
        }

        /// <summary>
        /// Returns the top-left corner for the button at slot curBtnCount, based on alignment,
        /// orientation, padding and button size.
        /// </summary>
        private Point GetNextPosition(int curBtnCount)
        {
            int x, y;
            x = this.ButtonPadding.Left;
            y = this.ButtonPadding.Top;
            // The first switch picks the corner for slot 0. Right puts it against the right edge
            // and Bottom against the bottom edge, while Left and Top keep the padding offsets
            // already assigned.
            switch (this.ButtonAlignment)
            {
                case TabAlignment.Left:
                    x = this.ButtonPadding.Left;
                    break;
                case TabAlignment.Right:
                    x = this.Width - (ButtonPadding.Right + ButtonWidth);
                    break;
                case TabAlignment.Top:
                    y = this.ButtonPadding.Top;
                    break;
                case TabAlignment.Bottom:
                    y = this.Height - (ButtonPadding.Bottom + ButtonHeight);
                    break;
            }
            // Each earlier slot adds its size plus both paddings on the layout axis. Example:
            // Horizontal, Left, padding 2 on every side, width 40 gives x = 2 for slot 0, 2+4+40 =
            // 46 for slot 1 and 2+8+80 = 90 for slot 2.
            switch (this.Orientation)
            {
                case System.Windows.Forms.Orientation.Horizontal:
                    if (curBtnCount > 0)
                        x += (curBtnCount * (ButtonPadding.Right + ButtonPadding.Left));
                    x += (curBtnCount * ButtonWidth);
                    break;
                case System.Windows.Forms.Orientation.Vertical:
                    if (curBtnCount > 0)
                        y += (curBtnCount * (ButtonPadding.Top + ButtonPadding.Bottom));
                    y += (curBtnCount * ButtonHeight);
                    break;
            }
            return new Point(x, y);
        }

        private void RearrangeButtons()
        {            
            var curCount = 0;
            lock (this)
            {
                // Buttons get consecutive slots in enumeration order, so this pass closes any gaps
                // left by Remove.
                foreach (var btn in Buttons)
                {
                    // A zero size setting leaves that dimension of the button unchanged.
                    if (ButtonWidth != 0)
                        btn.Width = ButtonWidth;
                    if (ButtonHeight != 0)
                        btn.Height = ButtonHeight;
                    btn.Location = GetNextPosition(curCount++);
                }
            }
        }

        public ImageButton GetImageButton(string name)
        {
            ImageButton button = null;
            // The loop does not stop at a match, so with duplicate names the last match is
            // returned. It returns null when nothing matches.
            foreach (var ib in Buttons)
            {
                if (string.Equals(name, ib.Name))
                    button = ib;
            }
            return button;
        }

        public ImageButton GetImageButton(int inx)
        {
            // An index at or past the count returns null. A negative index passes this check and
            // the array access then throws.
            if (Buttons.Count() > inx)        
                return Buttons.ToArray()[inx];
            return null;
        }

        public void Add(ImageButton btn)
        {
            // A null button is ignored without error.
            if (btn == null)
                return;

            if (ButtonWidth != 0)
                btn.Width = ButtonWidth;
            if (ButtonHeight != 0)
                btn.Height = ButtonHeight;
            // The slot comes from the count before the button is added, so the new button follows
            // the last existing slot.
            btn.Location = GetNextPosition(Buttons.Count());

            this.pnlCenter.Controls.Add(btn);
        }

        public void Remove(string btnName)
        {
            // ToList takes a copy so buttons can be removed from the panel during the loop. Every
            // button with the name is removed, and the rest are not repositioned.
            foreach (var ib in Buttons.ToList())
            {
                if (string.Equals(btnName, ib.Name))
                    this.pnlCenter.Controls.Remove(ib);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The side panels are docked but hidden, so they take no space and the filled centre panel
        /// covers the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBtmRight = new Panel();
            this.pnlTopLeft = new Panel();
            this.pnlCenter = new Panel();
            this.SuspendLayout();

            this.pnlBtmRight.Dock = DockStyle.Right;
            this.pnlBtmRight.Location = new Point(241, 0);
            this.pnlBtmRight.Name = "pnlBtmRight";
            this.pnlBtmRight.Size = new Size(10, 48);
            this.pnlBtmRight.TabIndex = 0;
            this.pnlBtmRight.Visible = false;

            this.pnlTopLeft.Dock = DockStyle.Left;
            this.pnlTopLeft.Location = new Point(0, 0);
            this.pnlTopLeft.Name = "pnlTopLeft";
            this.pnlTopLeft.Size = new Size(10, 48);
            this.pnlTopLeft.TabIndex = 0;
            this.pnlTopLeft.Visible = false;

            this.pnlCenter.AutoSize = true;
            this.pnlCenter.Dock = DockStyle.Fill;
            this.pnlCenter.Location = new Point(10, 0);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new Size(231, 48);
            this.pnlCenter.TabIndex = 0;

            this.BackColor = Color.Transparent;
            this.Controls.Add(this.pnlCenter);
            this.Controls.Add(this.pnlTopLeft);
            this.Controls.Add(this.pnlBtmRight);
            this.Name = "ImageButtonList";
            this.Size = new Size(251, 48);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


    }
}
