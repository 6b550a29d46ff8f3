/*
 * Passes a tree node, its Graphics and the image rectangle to a handler that draws or chooses the
 * node's image. The handler may change ImageIndex, attach a Tag, or set Handled to report that it
 * did the drawing itself. The constructor starts Handled at false, so it reads true only if some
 * handler sets it.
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
    public class SmartDrawNodeImageEventArgs : EventArgs
    {
        private TreeNode _node;
        private Graphics _graphics;
        private Rectangle _bounds;
        private int _imgIndex;
        private bool _handled;
        private object _tag;

        public Graphics Graphics
        {
            get { return _graphics; }
        }
        public Rectangle Bounds
        {
            get { return _bounds; }
        }
        public int ImageIndex
        {
            get { return _imgIndex; }
            set { _imgIndex = value; }
        }
        public bool Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }
        public TreeNode Node
        {
            get { return _node; }
        }
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public SmartDrawNodeImageEventArgs(Graphics graphics, TreeNode node, Rectangle bounds, int imgIndex)
        {
            _node = node; 
            _graphics = graphics;
            _bounds = bounds;
            _imgIndex = imgIndex;
            _handled = false;
        }
    }
}
