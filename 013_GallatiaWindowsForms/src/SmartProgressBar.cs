/*
 * Draws a horizontal progress bar into an off-screen buffer and then copies that buffer onto the
 * control. The Minimum, Maximum and Value setters clamp against each other and call Draw. Draw
 * first calls CreateBufferedContext, which reallocates the buffer whenever the client size differs
 * from the last buffered size and then calls InitializeColor to rebuild the colors and the
 * gradient brush. Paint, size, parent and parent-color notifications redraw only once a buffer
 * context exists. Nothing is drawn until the control has a parent and a non-empty client area.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Gallatia.Windows.Forms
{
    public class SmartProgressBar : SmartControlBase
    {
        private BufferedGraphicsContext m_BufferedContext;
        private BufferedGraphics m_BufferedGc;
        /// <summary>
        /// Holds the client size the buffer was allocated for. While it is empty, no buffer has
        /// been made yet.
        /// </summary>
        private Size m_BufferedDisplaySize;

        public event EventHandler MinimumChanged;
        public event EventHandler MaximumChanged;
        public event EventHandler ValueChanged;

        /// <summary>
        /// The range starts as 0..100 with Value 0.
        /// </summary>
        private int m_Maximum = 100;
        private int m_Minimum;
        private int m_Value;

        /// <summary>
        /// InitializeColor sets these only in the Default design style. In any other style the
        /// brush stays null and Draw paints no fill.
        /// </summary>
        private Color m_BackColor;
        private Color m_GradientActColor1;
        private Color m_GradientActColor2;
        private LinearGradientBrush m_GradientBrush;

        public int Minimum
        {
            get { return this.m_Minimum; }
            // A value above Maximum becomes Maximum - 1, so with Maximum 100, setting 150 stores
            // 99. A value equal to Maximum is kept, which leaves an empty range, and Draw then
            // fills nothing.
            set
            {
                int lvalue = value;
                if (value > m_Maximum)
                {
                    lvalue = m_Maximum - 1;
                }

                if (this.m_Minimum != lvalue)
                {
                    this.m_Minimum = lvalue;
                    // Value is pulled up to the new minimum here without raising ValueChanged.
                    if (this.m_Value < this.m_Minimum)
                    {
                        this.m_Value = this.m_Minimum;
                    }
                    OnMinimumChanged();
                }

                // Redraws even when the minimum did not change.
                Draw(true);
            }
        }

        public int Maximum
        {
            get { return this.m_Maximum; }
            // This mirrors Minimum. With Minimum 10, setting 5 stores 11, and Value is lowered
            // without raising ValueChanged.
            set
            {
                int lvalue = value;
                if (value < m_Minimum)
                {
                    lvalue = m_Minimum + 1;
                }

                if (this.m_Maximum != lvalue)
                {
                    this.m_Maximum = lvalue;
                    if (this.m_Value > this.m_Maximum)
                    {
                        this.m_Value = this.m_Maximum;
                    }
                    OnMaximumChanged();
                }

                Draw(true);
            }
        }

        public int Value
        {
            get { return this.m_Value; }
            // The value is clamped into the range, so with 0..100 a value of 120 is stored as 100.
            // The redraw and ValueChanged happen even if the stored value is unchanged.
            set
            {
                if (value > m_Maximum)
                {
                    value = m_Maximum;
                }

                if (value < m_Minimum)
                {
                    value = m_Minimum;
                }

                m_Value = value;
                Draw(true);
                OnValueChanged();
            }
        }

        public SmartProgressBar()
        {
            base.TabStop = false;
        }

        protected override void Dispose(bool disposing)
        {
            // The buffer is released before its context is invalidated and disposed.
            if (disposing)
            {
                if (m_BufferedGc != null)
                {
                    m_BufferedGc.Dispose();
                }
                if (m_BufferedContext != null)
                {
                    m_BufferedContext.Invalidate();
                    m_BufferedContext.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, TabStop and TabIndex are hidden from the property grid, and their setters ignore
        /// what they are given.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            set { }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { }
        }


        /// <summary>
        /// The buffer is allocated only with a parent and a positive client width and height, and
        /// it is reallocated only when the size changes. The old buffer is disposed first, and
        /// InitializeColor then rebuilds the brush for the new height.
        /// </summary>
        private void CreateBufferedContext()
        {
            if (this.Parent != null)
            {
                Size szClient = this.ClientSize;
                if (!szClient.IsEmpty && this.ClientSize.Width > 0 && this.ClientSize.Height > 0)
                {
                    if (this.m_BufferedDisplaySize.IsEmpty || !this.m_BufferedDisplaySize.Equals(this.ClientSize))
                    {
                        if (this.m_BufferedContext == null)
                        {
                            this.m_BufferedContext = new BufferedGraphicsContext();
                        }
                        else
                        {
                            this.m_BufferedGc.Dispose();
                            m_BufferedContext.Invalidate();
                        }

                        this.m_BufferedGc = this.m_BufferedContext.Allocate(this.CreateGraphics(), this.DisplayRectangle);
                        this.m_BufferedDisplaySize = this.ClientSize;
                        InitializeColor();
                    }
                }
            }
        }

        /// <summary>
        /// The gradient runs vertically from the first color to the second over Height - 2 pixels.
        /// The 1-pixel width matters only horizontally, where a vertical gradient does not vary.
        /// </summary>
        private void InitializeColor()
        {
            if (DesignStyle != DesignStyle.Default)
            {
                return;
            }

            this.m_BackColor = Color.FromArgb(230, 230, 230);
            this.m_GradientActColor1 = Color.FromArgb(87, 141, 225);
            this.m_GradientActColor2 = Color.FromArgb(48, 110, 207);

            this.m_GradientBrush = new LinearGradientBrush(new Rectangle(0, 0, 1, this.Height - 2),
                    this.m_GradientActColor1, this.m_GradientActColor2,
                    LinearGradientMode.Vertical);
        }

        /// <summary>
        /// Every frame is built in full in the buffer and then copied to the screen in one step.
        /// </summary>
        private void Draw(bool directView)
        {
            CreateBufferedContext();
            if (this.Parent != null && this.m_BufferedContext != null && this.m_BufferedGc != null && this.m_BufferedGc.Graphics != null)
            {
                Color color1 = Color.FromArgb(178, 0, 0, 0);
                Color color2 = Color.FromArgb(200, 60, 60, 60);
                Color color3 = Color.FromArgb(200, 200, 200, 200);
                Color color4 = Color.FromArgb(150, 255, 255, 255);

                // The frame is cleared to the back color and outlined in the parent's back color.
                // Semi-transparent edge lines are then drawn: darker on the top and left, lighter
                // on the right and bottom.
                this.m_BufferedGc.Graphics.Clear(m_BackColor);

                m_BufferedGc.Graphics.DrawRectangle(new Pen(this.Parent.BackColor),
                                        0, 0, Width - 1, Height - 1);

                this.m_BufferedGc.Graphics.DrawLine(new Pen(color1),
                                        0, 0, Width - 1, 0);
                this.m_BufferedGc.Graphics.DrawLine(new Pen(color2),
                                        0, 0, 0, Height - 2);
                this.m_BufferedGc.Graphics.DrawLine(new Pen(color3),
                                        Width - 1, 0, Width - 1, Height - 2);
                this.m_BufferedGc.Graphics.DrawLine(new Pen(color4),
                                        0, Height - 1, Width - 1, Height - 1);


               
                // The range is Maximum - Minimum. When it is zero, the fill is skipped, which also
                // avoids dividing by zero.
                float fw = this.m_Maximum - this.m_Minimum;
                
                if (fw > 0)
                {
                    // The fill width is the inner width scaled by progress. With Width 102, a
                    // range of 0..3 and Value 1, this is 100 / 3 * 1 = 33.33, which the cast
                    // truncates to 33 pixels.
                    float w = (this.Width - 2) / fw * (this.m_Value - this.m_Minimum);
                    if (w > 0)
                    {
                        // The fill starts at (1, 1) inside the border and is Height - 2 tall.
                        Rectangle a = new Rectangle(1, 1, (int)w, Height - 2);

                        if (m_GradientBrush != null)
                        {
                            m_BufferedGc.Graphics.FillRectangle(m_GradientBrush, a);
                        }

                        // Edges are drawn on the fill: light on the top and left, dark on the
                        // right and bottom. Because the fill starts at x = 1, its right edge lies
                        // at x = a.Width.
                        color1 = Color.FromArgb(178, 255, 255, 255);
                        color2 = Color.FromArgb(178, 200, 200, 200);
                        color3 = Color.FromArgb(178, 60, 60, 60);
                        color4 = Color.FromArgb(178, 0, 0, 0);

                        m_BufferedGc.Graphics.DrawLine(
                                            new Pen(color1),
                                              1, 1, a.Width - 1, 1);
                        m_BufferedGc.Graphics.DrawLine(
                                            new Pen(color2),
                                              1, 1, 1, a.Height);

                        m_BufferedGc.Graphics.DrawLine(
                                            new Pen(color3),
                                              a.Width, 2, a.Width, a.Height);

                        m_BufferedGc.Graphics.DrawLine(
                                            new Pen(color4),
                                              1, a.Height, a.Width - 1, a.Height);
                       

                    }
                }

                // The buffer is rendered through a fresh Graphics from CreateGraphics rather than
                // one from a paint event, so Draw can also be called from the property setters.
                m_BufferedGc.Render(this.CreateGraphics());
            }
        }
        
        protected override void OnParentChanged(EventArgs e)
        {
            // At run time the buffer is created as soon as a parent is attached, so the first Draw
            // has something to render into.
            if (!this.DesignMode)
            {
                CreateBufferedContext();
            }

            if (this.m_BufferedContext != null)
            {
                Draw(false);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // e.Graphics is not used. Draw renders through its own Graphics and reallocates the
            // buffer if the size changed.
            if (m_BufferedContext != null)
            {
                Draw(false);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // At run time background painting does nothing, so the area is not erased separately
            // before Draw repaints all of it. In the designer the bar is drawn from here.
            if (this.DesignMode)
            {
                CreateBufferedContext();

                if (this.m_BufferedContext != null)
                {
                    Draw(false);
                }
            }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            if (this.m_BufferedContext != null)
            {
                Draw(false);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The client size has changed, so Draw reallocates the buffer before repainting.
            base.OnSizeChanged(e);
            if (this.m_BufferedContext != null)
            {
                Draw(false);
            }
        }

        private void OnMinimumChanged()
        {
            // Change events are raised only while the control has a parent and a handler is
            // attached.
            if (this.Parent != null && this.MinimumChanged != null)
            {
                this.MinimumChanged(this, EventArgs.Empty);
            }
        }

        private void OnMaximumChanged()
        {
            if (this.Parent != null && this.MaximumChanged != null)
            {
                this.MaximumChanged(this, EventArgs.Empty);
            }
        }

        private void OnValueChanged()
        {
            if (this.Parent != null && this.ValueChanged != null)
            {
                this.ValueChanged(this, EventArgs.Empty);
            }
        }
    }
}
