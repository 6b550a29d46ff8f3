/*
 * Carries everything a custom tree-node draw handler needs: the target Graphics, the node, its
 * item, background and text rectangles, a DrawItemDesign, an index, the TreeNodeStates and a
 * move-mode flag. The constructor fixes all of these and exposes them read-only. DrawBackground
 * then paints the node's background from these values. For a highlighted node it picks alpha
 * levels from the state flags and composites the result through an offscreen bitmap.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

using Dorverix.Windows.Forms.Skin;
using Dorverix.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    public class SmartDrawNodeEventArgs : EventArgs
    {
        private Rectangle _backBounds;
        private Rectangle _bounds;
        private DrawItemDesign _design; 
        private Graphics _graphics;
        private int _level;
        private int _index;
        private TreeNode _node;
        private TreeNodeStates _state;
        private Rectangle _textBounds;
        private bool _isMoveMode;

        public Rectangle BackgroundBounds
        {
            get { return _backBounds; }
        }
        public Rectangle Bounds
        {
            get { return _bounds; } 
        }
        public DrawItemDesign Design
        {
            get { return _design; }
        }
        public Graphics Graphics
        {
            get { return _graphics; }
        }
        /// <summary>
        /// Reads the node's own Level on each call, so the value follows the node even if it is
        /// moved after the args are built.
        /// </summary>
        public int Level
        {
            get { return _node.Level; }
        }
        public int Index
        {
            get { return _index; }
        }
        public TreeNode Node
        {
            get { return _node; }
        }
        public TreeNodeStates State
        {
            get { return _state; }
        }
        public Rectangle TextBounds
        {
            get { return _textBounds; }
        }
        public bool IsMoveMode
        {
            get { return _isMoveMode; }
            // The setter is private, so only the constructor decides the flag.
            private set { _isMoveMode = value; } 
        }

        public SmartDrawNodeEventArgs(Graphics graphics, TreeNode node, Rectangle bounds, Rectangle backBounds, Rectangle txtBounds, DrawItemDesign design, int index, TreeNodeStates state, bool isMoveMode)
        {
            _graphics = graphics;
            _node = node;
            _bounds = bounds;
            _backBounds = backBounds;
            _textBounds = txtBounds;
            _design = design;
            _index = index;
            _state = state;
            IsMoveMode = isMoveMode;
        }

        #region Action Methods
         
        /// <summary>
        /// Paints the highlighted look only when a design is set and the node is Selected, Hot or
        /// Indeterminate. Every other case gets a flat wash of the skin Window color at alpha 100
        /// over BackgroundBounds.
        /// </summary>
        public void DrawBackground()
        {
            if (_design != null)
            {
                if ((State & TreeNodeStates.Selected) == TreeNodeStates.Selected || (State & TreeNodeStates.Hot) == TreeNodeStates.Hot || (State & TreeNodeStates.Indeterminate) == TreeNodeStates.Indeterminate)
                {
                    // While in move mode, a node that is only hot under the pointer gets no
                    // background at all, so hovering does not show. A selected node still paints.
                    if (IsMoveMode && (State & TreeNodeStates.Selected) != TreeNodeStates.Selected && (State & TreeNodeStates.Hot) == TreeNodeStates.Hot)
                    { 
                        return;
                    }

                    Rectangle rect = BackgroundBounds;
                    // Drawing into a bitmap the size of BackgroundBounds lets the fill and border
                    // be built at the origin and placed with one DrawImage. The width and height
                    // must be positive or the Bitmap constructor throws.
                    Bitmap bit = new Bitmap(rect.Width, rect.Height);
                    Rectangle brect = new Rectangle(0, 0, rect.Width, rect.Height);
                    Graphics bg = Graphics.FromImage(bit); 

                    Color back;
                    Color start;
                    Color end;
                    Color bColor;

                    // These are the values left in place when the node is hot but neither selected
                    // nor indeterminate: fills at alpha 50 and the border at alpha 140.
                    back = Color.FromArgb(50, _design.BackColor);
                    start = Color.FromArgb(50, _design.StartColor);
                    end = Color.FromArgb(50, _design.EndColor);
                    bColor = Color.FromArgb(140, _design.BorderColor);

                    // The branches are checked in order, so a selected node uses the selected
                    // alphas even when Indeterminate is also set. For example, Selected|Hot gives
                    // 200 for all four colors, and Selected alone gives 140.
                    if ((State & TreeNodeStates.Selected) == TreeNodeStates.Selected && 
                        (State & TreeNodeStates.Hot) == TreeNodeStates.Hot)
                    {
                        back = Color.FromArgb(200, _design.BackColor);
                        start = Color.FromArgb(200, _design.StartColor);
                        end = Color.FromArgb(200, _design.EndColor);
                        bColor = Color.FromArgb(200, _design.BorderColor);
                    }
                    else if ((State & TreeNodeStates.Selected) == TreeNodeStates.Selected &&
                        (State & TreeNodeStates.Hot) != TreeNodeStates.Hot)
                    {
                        back = Color.FromArgb(140, _design.BackColor);
                        start = Color.FromArgb(140, _design.StartColor);
                        end = Color.FromArgb(140, _design.EndColor);
                        bColor = Color.FromArgb(140, _design.BorderColor);
                    }
                    else if ((State & TreeNodeStates.Indeterminate) == TreeNodeStates.Indeterminate)
                    {
                        // Indeterminate without Selected draws a fully transparent fill (alpha 0)
                        // and an opaque border, leaving only an outline.
                        back = Color.FromArgb(0, _design.BackColor);
                        start = Color.FromArgb(0, _design.StartColor);
                        end = Color.FromArgb(0, _design.EndColor);
                        bColor = Color.FromArgb(255, _design.BorderColor);
                    }

                    if (_design.UseGradient)
                    {
                        // The gradient runs vertically from StartColor to EndColor over a band
                        // starting at y 1 and Height-3 pixels tall; for a 24-pixel row that band
                        // is 21 pixels.
                        LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 1, 1, rect.Height - 3), start, end, LinearGradientMode.Vertical);
                        int idx = _design.Blend.Count;
                        bg.FillRectangle(brush, brect);
                    }
                    else
                    {
                        bg.FillRectangle(new SolidBrush(back), brect);
                    }
                    // DrawRectangle covers one pixel more than its width and height, so shrinking
                    // by one keeps the right and bottom border edges inside the bitmap.
                    brect.Width -= 1;
                    brect.Height -= 1;
                    bg.DrawRectangle(new Pen(bColor), brect);
                    bg.Dispose();
                    // The bitmap is composited onto the caller's Graphics at BackgroundBounds, so
                    // the translucent colors blend with whatever was already drawn there.
                    Graphics.DrawImage(bit, rect);
                    bit.Dispose();
                }
                else
                { 
                    Graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, SkinUtil.SkinColors.Window)), BackgroundBounds);
                }
            }
            else
            {
                Graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, SkinUtil.SkinColors.Window)), BackgroundBounds);
            }
        }
        #endregion
    }
}
