/*
 * Carries one list item's drawing data to a painter. It keeps its own copies of bounds, index,
 * state and colors, which code in this assembly can change after construction, plus an optional
 * gradient brush and selection colors. DrawBackground hands the whole object to the painter given
 * at construction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Gallatia.Windows.Forms.Painter;

namespace Gallatia.Windows.Forms {
    public class SmartDrawItemEventArgs : DrawItemEventArgs {
        protected const int COLOR_TOP = 0;
        protected const int COLOR_RIGHT = 1;
        protected const int COLOR_LEFT = 3;
        protected const int COLOR_BOTTOM = 2;

        /// <summary>
        /// Must be non-null before DrawBackground is called, since that call goes straight to it.
        /// </summary>
        IListBoxPainter _painter = null;

        Rectangle m_Bounds;
        Int32 m_Index;

        DrawItemState m_DrawItemState;
        Color m_ForeColor;
        Color m_BackColor;

        LinearGradientBrush m_BackBrush;
        Color[] m_SelectedColors;

        #region method
        /// <summary>
        /// Hides the read-only base property rather than overriding it, so code holding this object
        /// as a DrawItemEventArgs still sees the constructor's rectangle even after this setter
        /// changes it.
        /// </summary>
        public Rectangle Bounds {
            get { return m_Bounds; }
            internal set { m_Bounds = value; }
        }

        public Int32 Index {
            get { return m_Index; }
            internal set { m_Index = value; }
        }

        public DrawItemState State {
            get { return m_DrawItemState; }
            internal set { m_DrawItemState = value; }
        }

        public Color ForeColor {
            get { return m_ForeColor; }
            internal set { m_ForeColor = value; }
        }

        public Color BackColor {
            get { return m_BackColor; }
            internal set { m_BackColor = value; }
        }

        public LinearGradientBrush BackgroundBrush {
            get { return m_BackBrush; }
            internal set { m_BackBrush = value; }
        }

        /// <summary>
        /// Returns the stored array itself, so callers can change its elements; null unless the
        /// last constructor supplied it.
        /// </summary>
        public Color[] SelectedColor {
            get { return m_SelectedColors; }
        }

        public SmartDrawItemEventArgs(IListBoxPainter painter, Graphics graphics, Font font, Rectangle rect, Int32 index, DrawItemState state)
            : base(graphics, font, rect, index, state) {

            _painter = painter;

            m_Bounds = rect;
            m_Index = index;

            m_DrawItemState = state;
            // Takes the base class's colors for this state, so a Selected item starts with the
            // system highlight colors rather than the window colors.
            m_BackColor = base.BackColor;
            m_ForeColor = base.ForeColor;
        }

        public SmartDrawItemEventArgs(IListBoxPainter painter, Graphics graphics, Font font, Rectangle rect, Int32 index, DrawItemState state, Color foreColor, Color backColor)
            : base(graphics, font, rect, index, state, foreColor, backColor) {

            _painter = painter;

            m_Bounds = rect;
            m_Index = index;

            m_DrawItemState = state;
            // Keeps the colors exactly as passed, so a Selected state does not swap them for
            // highlight colors, unlike the first constructor.
            m_ForeColor = foreColor;
            m_BackColor = backColor;
        }

        public SmartDrawItemEventArgs(IListBoxPainter painter, Graphics graphics, Font font, Rectangle rect, Int32 index, DrawItemState state, Color foreColor, Color backColor, LinearGradientBrush backBrush, Color[] selectColors)
            : base(graphics, font, rect, index, state, foreColor, backColor) {

            _painter = painter;

            m_Bounds = rect;
            m_Index = index;

            m_DrawItemState = state;
            m_ForeColor = foreColor;
            m_BackColor = backColor;

            m_BackBrush = backBrush;
            m_SelectedColors = selectColors;
        }
        #endregion

        /// <summary>
        /// Replaces the base fill with the painter's own drawing, passing this object so the
        /// painter can read the brush and colors.
        /// </summary>
        public override void DrawBackground() {
            _painter.DrawBackground(this);
        }
    }
}
