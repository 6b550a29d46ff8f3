/*
 * Hosts a set of shapes on a Windows Forms canvas and lets the user select, lasso, move, resize,
 * rotate, copy and paste them with mouse and keyboard, and saves or loads the set as XML. The
 * container owns three lists: the shape collection, the current selection and a clipboard. The
 * nested ShapeAction shares those lists, hooks the container's own mouse events and keeps the drag
 * state. During a drag it edits ghost clones and applies them to the real shapes only on mouse up.
 * Keyboard input reaches ShapeAction through ProcessCmdKey, OnKeyDown and OnKeyUp, and the
 * modifier keys held at each mouse press are kept for that whole gesture. ReadXml and WriteXml use
 * one layout: a root element, an optional custom element, then a "shapes" element holding one
 * child per shape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace Dorverix.Windows.Forms.VisualShape
{
    public class ShapeContainer : SkinControlBase
    {
        // Construction
        public ShapeContainer()
            : base()
        {
            // Marking the control selectable lets it take focus, which keyboard shortcuts and
            // modifier tracking need.
            SetStyle(ControlStyles.Selectable, true);
            _controls = new ShapeCollection();
            _selectedItems = new List<IShape>();
            _clipboardItems = new List<IShape>();
            // ShapeAction is built last because its properties read the three lists created above
            // and its constructor subscribes to this control's mouse events.
            _action = new ShapeAction(this);
        }

        #region KeyState
        /// <summary>
        /// Each key-state property forwards to ShapeAction and reports false while _action is still
        /// unassigned, which is the case for any call made before the constructor body finishes.
        /// </summary>
        public bool AltKey
        {
            get
            {
                if (_action == null) return false;
                return _action.AltKey;
            }
        }

        public bool ControlKey
        {
            get
            {
                if (_action == null) return false;
                return _action.ControlKey;
            }
        }

        public bool ShiftKey
        {
            get
            {
                if (_action == null) return false;
                return _action.ShiftKey;
            }
        }

        /// <summary>
        /// The Mem* values are the modifier states copied at the last mouse press; the selection
        /// and copy decisions for a whole drag use them, not the live states.
        /// </summary>
        public bool MemAltKey
        {
            get
            {
                if (_action == null) return false;
                return _action.MemAltKey;
            }
        }

        public bool MemControlKey
        {
            get
            {
                if (_action == null) return false;
                return _action.MemControlKey;
            }
        }

        public bool MemShiftKey
        {
            get
            {
                if (_action == null) return false;
                return _action.MemShiftKey;
            }
        }

        /// <summary>
        /// The key-change events fire only when a ShapeAction setter sees an actual change of
        /// value, never on repeated key-down messages for a key already held.
        /// </summary>
        public event EventHandler AltKeyChanged;

        public event EventHandler ControlKeyChanged;

        public event EventHandler ShiftKeyChanged;

        public event EventHandler MemAltKeyChanged;

        public event EventHandler MemControlKeyChanged;

        public event EventHandler MemShiftKeyChanged;
        #endregion

        #region Lasso and Move
        /// <summary>Shape container의 선택 영역 표시되고 있는 지를 알리는 속성</summary>
        public bool LassoEnabled
        {
            get
            {
                if (_action == null) return false;
                return _action.IsLasso;
            }
        }

        public bool ShapeIsMove
        {
            get
            {
                if (_action == null) return false; return _action.IsMove;
            }
        }

        /// <summary>
        /// The lasso, move and selection events are posted with BeginInvoke (see OnIsLassoChanged),
        /// so their handlers run after the current mouse handler has returned.
        /// </summary>
        internal event EventHandler IsLassoChanged;
        internal event EventHandler IsMoveChanged;

        public event EventHandler SelectedShapeChanged;

        public event EventHandler<ShapeCancelEventArgs> ShapeDeleting;
        #endregion


        /// <summary>다루고자 하는 Root Tag 이름, "root" 기분으로 자신의 이름을 사용 가능합니다.</summary>
        /// <remarks>Xml 읽기전에 반드시 변경해 주지 않으면, "root"를 찾습니다. 만약 없다면 Shape 데이터는 처리하지 않습니다.</remarks>
        public string TagName
        {
            // Any null or empty value set here falls back to "root", so ReadXml and WriteXml
            // always have an element name to match or write.
            get { return !string.IsNullOrEmpty(_tagName) ? _tagName : "root"; }
            set { _tagName = value; }
        }

        /// <summary>다루고자 하는 사용자 정의 Tag 이름</summary>
        /// <remarks>전체 구성에서 shapes, item 등의 이름을 제외해주기 바랍니다. elements, measure, base 등의 이름을 할당해 주려면 ReadXmlValue를 재정의하여 reader.Name을 확인 할 수 있습니다.</remarks>
        public string CustomTagName
        {
            // Falls back to "base" for null or empty, in the same way as TagName.
            get { return !string.IsNullOrEmpty(_customTagName) ? _customTagName : "base"; }
            set { _customTagName = value; }
        }

        public ShapeCollection Controls
        {
            get { return _controls; }
        }

        public List<IShape> SelectedShapes
        {
            get { return _selectedItems; }
        }

        public List<IShape> ClipboardShapes
        {
            get { return _clipboardItems; }
        }

        /// <summary>
        /// Returns the last entry of the selection list, which is the most recently added shape,
        /// because mouse selection and paste both append; it is null when nothing is selected.
        /// </summary>
        public IShape SelectedShape
        {
            get
            {
                if (_selectedItems == null) return null;
                if (_selectedItems.Count == 0) return null;

                return _selectedItems[_selectedItems.Count - 1];
            }
        }

        protected static int ConvertUnitStepSize(int delta)
        {
            // Rounds a pixel delta to the nearest multiple of ShapeMoveUnitSize (10). For example
            // 14 gives 1.4, which rounds to 1 and becomes 10, and -7 gives -10. Math.Round on a
            // decimal rounds halves to even, so 15 becomes 20 and 25 also becomes 20.
            return (int)(Math.Round((decimal)(delta / (float)ShapeMoveUnitSize)) * ShapeMoveUnitSize);
        }

        /// <summary>선택된 항목들을 제거합니다.</summary>
        public void SelectedShapeRemove()
        {
            // Removes every selected shape from the collection at once. Unlike the Delete-key path
            // in ShapeAction, it raises no ShapeDeleting or SelectedShapeChanged event and leaves
            // the removed shapes' IsSelected flags unchanged.
            if (_selectedItems.Count > 0)
            {
                foreach (IShape shape in _selectedItems)
                    _controls.Remove(shape);

                _selectedItems.Clear();
                Invalidate();
            }
        }

        protected void InternalRemoveInSelectedShape(IShape shape)
        {
        }

        protected void InternalAddInSelectedShape(IShape shape)
        {
        }

        protected void InternalClearInSelectedShape()
        {
        }

        /// <summary>
        /// Handles shortcuts before OnKeyDown sees them. Returning true for copy, paste and the
        /// arrow keys marks them handled, so they do not also reach OnKeyDown. Ctrl+A and any other
        /// key return false and still flow on. The result of base.ProcessCmdKey is ignored.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool bResult = false;
            switch (keyData)
            {
                // Ctrl+A selects every shape but returns false, so ShapeAction.KeyDown still
                // records the Control modifier.
                case Keys.A | Keys.Control:
                    if (_action != null) _action.ShapeAllSelect();
                    break;
                case Keys.C | Keys.Control:
                    bResult = true;
                    _action.ShapeCopy();
                    break;

                case Keys.V | Keys.Control:
                    bResult = true;
                    _action.ShapePaste();
                    break;
                // Ctrl+B does nothing and is not marked handled.
                case Keys.B | Keys.Control:
                    break;

                // Ctrl+arrow nudges the selection by 1 pixel and plain arrows by 4, with no
                // snapping to the 10-pixel unit.
                case Keys.Up | Keys.Control:        // move up(ctrl)
                    bResult = true;
                    _action.ShapeMove(0, -1);
                    break;
                case Keys.Right | Keys.Control:     // move right(ctrl)
                    bResult = true;
                    _action.ShapeMove(1, 0);
                    break;
                case Keys.Down | Keys.Control:      // move down(ctrl)
                    bResult = true;
                    _action.ShapeMove(0, 1);
                    break;
                case Keys.Left | Keys.Control:      // move left(ctrl)
                    bResult = true;
                    _action.ShapeMove(-1, 0);
                    break;
                case Keys.Up:                       // move up
                    bResult = true;
                    _action.ShapeMove(0, -4);
                    break;
                case Keys.Right:                    // move right
                    bResult = true;
                    _action.ShapeMove(4, 0);
                    break;
                case Keys.Down:                     // move down
                    bResult = true;
                    _action.ShapeMove(0, 4);
                    break;
                case Keys.Left:                     // move left
                    bResult = true;
                    _action.ShapeMove(-4, 0);
                    break;
            }
            // base.ProcessCmdKey is called for every key, including the keys handled above, but
            // only bResult decides the return value.
            base.ProcessCmdKey(ref msg, keyData);

            return bResult;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // ShapeAction.KeyDown sets the modifier flags and deletes the selection on a bare
            // Delete key.
            _action.KeyDown(this, e);

        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Modifier flags are cleared only here, on key up, because KeyDown can only set them.
            _action.KeyUp(this, e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Taking focus when the pointer enters lets modifier keys pressed before the first
            // click reach this control, which matters for Ctrl-copy and Shift-constrained drags.
            if (!Focused) Focus();

        }

        /// <summary>
        /// The six key-change raisers run their handlers synchronously and are called only from
        /// ShapeAction's property setters.
        /// </summary>
        protected virtual void OnAltKeyChanged(EventArgs e)
        {
            if (AltKeyChanged != null)
            {
                AltKeyChanged(this, e);
            }
        }

        protected virtual void OnControlKeyChanged(EventArgs e)
        {
            if (ControlKeyChanged != null)
            {
                ControlKeyChanged(this, e);
            }
        }

        protected virtual void OnShiftKeyChanged(EventArgs e)
        {
            if (ShiftKeyChanged != null)
            {
                ShiftKeyChanged(this, e);
            }
        }

        protected virtual void OnMemAltKeyChanged(EventArgs e)
        {
            if (MemAltKeyChanged != null)
            {
                MemAltKeyChanged(this, e);
            }
        }

        protected virtual void OnMemControlKeyChanged(EventArgs e)
        {
            if (MemControlKeyChanged != null)
            {
                MemControlKeyChanged(this, e);
            }
        }

        protected virtual void OnMemShiftKeyChanged(EventArgs e)
        {
            if (MemShiftKeyChanged != null)
            {
                MemShiftKeyChanged(this, e);
            }
        }

        /// <summary>
        /// Posted asynchronously with BeginInvoke, which needs the control's window handle to
        /// exist; handlers therefore see the state after the mouse handler that caused the change
        /// has finished.
        /// </summary>
        protected virtual void OnIsLassoChanged(EventArgs e)
        {
            if (IsLassoChanged != null)
            {
                BeginInvoke(IsLassoChanged, this, e);
            }
        }

        protected virtual void OnIsMoveChanged(EventArgs e)
        {
            if (IsMoveChanged != null)
            {
                BeginInvoke(IsMoveChanged, this, e);
            }
        }

        /// <summary>
        /// Also posted with BeginInvoke, so a handler reading SelectedShapes sees the list after
        /// the whole mouse-down or mouse-up step has updated it.
        /// </summary>
        protected virtual void OnSelectedShapeChanged(EventArgs e)
        {
            if (SelectedShapeChanged != null)
            {
                BeginInvoke(SelectedShapeChanged, this, e);
            }
        }

        /// <summary>
        /// Raised synchronously so a handler can set Cancel before ShapeAction removes the shape.
        /// </summary>
        protected virtual void OnShapeDeleting(ShapeCancelEventArgs e)
        {
            if (ShapeDeleting != null)
            {
                ShapeDeleting(this, e);
            }
        }

        /// <summary>
        /// Keeps each shape's current horizontal alignment and replaces only the vertical part by
        /// combining the two through the ControlPaint helper. The loop casts every selected item to
        /// ShapeBase, so any selected IShape that is not a ShapeBase throws.
        /// </summary>
        public void ShapeTextVerticalAlign(StringAlignment align)
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count == 0) return;

            ContentAlignment con;
            foreach (ShapeBase shape in _selectedItems)
            {
                con = ControlPaint.StringAlignToContentAlign(align, shape.TextHAlign);
                shape.TextAlign = con;
            }
        }

        /// <summary>
        /// The mirror of the method above: keeps each shape's vertical alignment and replaces the
        /// horizontal part.
        /// </summary>
        public void ShapeTextHorizontalAlign(StringAlignment align)
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count == 0) return;

            ContentAlignment con;
            foreach (ShapeBase shape in _selectedItems)
            {
                con = ControlPaint.StringAlignToContentAlign(shape.TextVAlign, align);
                shape.TextAlign = con;
            }
        }

        /// <summary>
        /// The align methods use the first selected shape, _selectedItems[0], as the reference and
        /// move all the others; with fewer than two shapes they do nothing. Each target's
        /// AlignOffset turns the reference's alignment edge back into a Location value for that
        /// target.
        /// </summary>
        public void ShapeLeftAlign()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count < 2) return;

            Point firstPt = _selectedItems[0].AlignLocation;

            for (int i = 1; i < _selectedItems.Count; i++)
            {
                IShape target = _selectedItems[i];
                target.Location = new Point(firstPt.X + target.AlignOffset.Width, target.Location.Y);
            }

            Invalidate();
        }

        public void ShapeCenterAlign()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count < 2) return;

            Point firstPt = _selectedItems[0].AlignLocation;
            Size firstSize = _selectedItems[0].AlignSize;

            for (int i = 1; i < _selectedItems.Count; i++)
            {
                IShape target = _selectedItems[i];
                // Centers on the reference's alignment box. For example, a reference at X 50 with
                // width 100 and a target of width 40 gives x = 30, so the target's box starts at
                // 80 and both centers sit at 100. Integer division drops the half pixel when the
                // width difference is odd.
                int x = (firstSize.Width - target.AlignSize.Width) / 2;

                target.Location = new Point(firstPt.X + x + target.AlignOffset.Width, target.Location.Y);
            }

            Invalidate();
        }

        public void ShapeRightAlign()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count < 2) return;

            Point firstPt = _selectedItems[0].AlignLocation;
            Size firstSize = _selectedItems[0].AlignSize;
            // The reference's right edge; with X 50 and width 100 it is 150, so a target of width
            // 40 gets its box starting at 110.
            int x = firstPt.X + firstSize.Width;

            for (int i = 1; i < _selectedItems.Count; i++)
            {
                IShape target = _selectedItems[i];
                target.Location = new Point(x + target.AlignOffset.Width - target.AlignSize.Width, target.Location.Y);
            }

            Invalidate();
        }

        public void ShapeTopAlign()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count < 2) return;

            // Top alignment changes only Y and keeps each target's current X.
            Point firstPt = _selectedItems[0].AlignLocation;

            for (int i = 1; i < _selectedItems.Count; i++)
            {
                IShape target = _selectedItems[i];
                target.Location = new Point(target.Location.X, firstPt.Y + target.AlignOffset.Height);
            }

            Invalidate();
        }

        public void ShapeMiddleAlign()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count < 2) return;

            Point firstPt = _selectedItems[0].AlignLocation;
            Size firstSize = _selectedItems[0].AlignSize;

            for (int i = 1; i < _selectedItems.Count; i++)
            {
                IShape target = _selectedItems[i];
                // Vertical counterpart of the centering above: half the height difference,
                // truncated for odd values.
                int y = (firstSize.Height - target.AlignSize.Height) / 2;

                target.Location = new Point(target.Location.X, firstPt.Y + y + target.AlignOffset.Height);
            }

            Invalidate();
        }

        public void ShapeBottomAlign()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count < 2) return;

            Point firstPt = _selectedItems[0].AlignLocation;
            Size firstSize = _selectedItems[0].AlignSize;
            // The reference's bottom edge; each target's box is placed so that its height ends on
            // it.
            int y = firstPt.Y + firstSize.Height;

            for (int i = 1; i < _selectedItems.Count; i++)
            {
                IShape target = _selectedItems[i];
                target.Location = new Point(target.Location.X, y + target.AlignOffset.Height - target.AlignSize.Height);
            }

            Invalidate();
        }

        /// <summary>
        /// Only the most recently selected shape is moved in the z-order, even when several shapes
        /// are selected.
        /// </summary>
        public void ShapeSendToBack()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count == 0) return;

            this.ShapeSendToBack(_selectedItems[_selectedItems.Count - 1]);
        }

        public void ShapeSendToBack(IShape shape)
        {
            // Reordering happens inside ShapeCollection; the invalidation repaints in the new
            // order because OnPaintCanvas draws shapes in collection enumeration order.
            _controls.SendToBack(shape);
            Invalidate();
        }

        /// <summary>
        /// Like ShapeSendToBack, this acts only on the last selected shape.
        /// </summary>
        public void ShapeBringToFront()
        {
            if (_selectedItems == null) return;
            if (_selectedItems.Count == 0) return;

            this.ShapeBringToFront(_selectedItems[_selectedItems.Count - 1]);
        }

        public void ShapeBringToFront(IShape shape)
        {
            _controls.BringToFront(shape);
            Invalidate();
        }

        // Shape 관련
        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            // Painting order sets the layering: background hook first, then shapes in collection
            // order so later ones cover earlier ones, then ShapeAction's overlay of selection
            // handles, drag ghosts and the lasso on top of everything.
            e.Graphics.Clear(this.BackColor);
            this.OnPaintBackCanvas(e);

            foreach (IShape shape in this.Controls)
                shape.PaintShape(e);

            _action.PaintShape(e);

            base.OnPaintCanvas(e);
        }

        /// <summary>
        /// Same drawing as OnPaintCanvas without ShapeAction's overlay, so a saved image shows no
        /// handles, ghosts or lasso.
        /// </summary>
        protected void PaintCanvasForImageSave(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);
            this.OnPaintBackCanvas(e);

            foreach (IShape shape in this.Controls)
                shape.PaintShape(e);
        }

        protected virtual void OnPaintBackCanvas(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Loads shapes from a file into this container. A missing file or an open failure returns
        /// quietly, and the failure is only written to the console. The loaded shapes are appended
        /// to the existing collection, since nothing here clears it first.
        /// </summary>
        public void ReadXml(string fileName)
        {
            if (!File.Exists(fileName))
                return;

            FileInfo file = new FileInfo(fileName);
            FileStream fs = null;
            try
            {
                fs = file.OpenRead();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERR] ShapeContainer.ReadXml\r\n{0}", ex.ToString());
                return;
            }

            // Skipping comments and whitespace means the name checks in ReadXml only ever meet
            // elements, end tags and text.
            XmlReaderSettings st = new XmlReaderSettings();
            st.IgnoreComments = true;
            st.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(fs, st);
            // MoveToContent places the reader on the root element, which the first test in
            // ReadXml(XmlReader) relies on to enter its loop without reading past the root.
            reader.MoveToContent();

            ReadXml(reader);

            // Errors while closing are swallowed; the shapes already read are kept and the canvas
            // is still repainted.
            try
            {
                reader.Close();
                fs.Close();
                fs.Dispose();
            }
            catch (Exception) { }

            Invalidate();
        }

        protected virtual void ReadXmlAttribute(XmlReader reader)
        {
        }

        /// <summary>
        /// Reads the root element, its custom element and its "shapes" element from a reader that
        /// may be shared with a caller. While the reader sits on the root's start tag, the loop
        /// condition short-circuits and does not call Read, so the body has to move off the root
        /// itself: the self-closing case returns, and the normal case reads past the start tag
        /// below.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            while ((reader.Name == this.TagName && reader.NodeType == XmlNodeType.Element) || reader.Read())
            {
                // Reaching the root end tag, or a self-closing root, ends the load. The reader is
                // moved past it so a caller that shares the reader can carry on with the next sibling.
                if (reader.Name == this.TagName && (reader.NodeType == XmlNodeType.EndElement || (reader.NodeType == XmlNodeType.Element && reader.IsEmptyElement)))  // root 끝
                {
                    reader.Read();  // root 뒤로
                    return;
                }

                // Only non-empty elements are dispatched; empty ones are passed over by the next
                // Read in the loop condition.
                if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
                {
                    if (reader.Name == this.TagName)
                    {
                        // The control's Name comes from the root's "name" attribute; when the
                        // attribute is absent, GetAttribute gives null.
                        this.Name = reader.GetAttribute("name");
                        this.ReadXmlAttribute(reader);
                        // After this Read the reader is on the root's first child. The tests below
                        // are separate ifs and not else-ifs, so that child is checked in the same
                        // pass and a custom or "shapes" element placed directly after the root
                        // start tag is not stepped over.
                        reader.Read();
                    }

                    // ReadXmlValue is expected to consume the custom element. The base version
                    // reads nothing, so the outer loop then walks through that element's content
                    // one node at a time.
                    if (reader.Name == this.CustomTagName)
                    {
                        ReadXmlValue(reader);
                    }

                    // ReadShapeXml returns with the reader on the "shapes" end tag or on a node
                    // named like the root, and the loop's next Read moves on from there.
                    if (reader.Name == "shapes")
                    {
                        this.ReadShapeXml(reader);
                    }
                }
            }
        }

        protected virtual void ReadXmlValue(XmlReader reader)
        {

        }

        /// <summary>
        /// Reads the children of a non-empty "shapes" element. The first Read moves from the
        /// "shapes" start tag to its first child. The loop calls no Read for "img" or "txt", so it
        /// depends on ImageShape.ReadXml and TextShape.ReadXml leaving the reader past their own
        /// element. It stops at the first node named "shapes" or the root tag name, normally the
        /// "shapes" end tag.
        /// </summary>
        private void ReadShapeXml(XmlReader reader)
        {
            reader.Read();
            do
            {
                ImageShape img;
                TextShape txt;

                // Only "img" and "txt" elements become shapes. Any other node inside "shapes" is
                // skipped.
                switch (reader.Name)
                {
                    case "img":
                        img = new ImageShape();
                        img.ReadXml(reader);
                        this.Controls.Add(img);
                        break;
                    case "txt":
                        txt = new TextShape();
                        txt.ReadXml(reader);
                        this.Controls.Add(txt);
                        break;
                    default:
                        // Unknown elements are skipped together with their subtree, and any other
                        // node just advances; the "shapes" and root names are left in place so the
                        // while condition can end the loop.
                        if (reader.Name != "shapes" && reader.Name != this.TagName)
                            reader.Skip();
                        break;
                }
            }
            while (reader.Name != "shapes" && reader.Name != this.TagName);
        }

        /// <summary>
        /// Always rewrites the file from scratch: an existing file is deleted and a missing
        /// directory is created before the stream is opened.
        /// </summary>
        public void WriteXml(string fileName)
        {
            FileInfo file = new FileInfo(fileName);
            if (file.Exists)
                file.Delete();

            if (!Directory.Exists(file.DirectoryName))
                Directory.CreateDirectory(file.DirectoryName);

            FileStream fs = file.Create();

            XmlWriterSettings set = new XmlWriterSettings();
            set.Encoding = Encoding.UTF8;
            set.Indent = true;
            set.IndentChars = "    ";
            // With Auto conformance the writer accepts the output of WriteXml(XmlWriter), which
            // starts directly with an element and makes no WriteStartDocument call.
            set.ConformanceLevel = ConformanceLevel.Auto;

            XmlWriter write = XmlWriter.Create(fs, set);

            WriteXml(write);

            // Close errors are logged and rethrown, unlike ReadXml, which swallows them, so a
            // failed save reaches the caller.
            try
            {
                write.Close();
                fs.Close();
                fs.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERR] ShapeContainer.WriteXml:\r\n{0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Writes the layout that ReadXml(XmlReader) expects: the root tag with an optional "name",
        /// then the hook attributes, the hook content, and a "shapes" element with one child per
        /// shape. WriteXmlAttribute must run before WriteXmlValue and before the "shapes" element,
        /// because attributes can only be written while the start tag is still open.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(this.TagName);

            if (!string.IsNullOrEmpty(this.Name))
                writer.WriteAttributeString("name", this.Name);

            this.WriteXmlAttribute(writer);

            this.WriteXmlValue(writer);

            writer.WriteStartElement("shapes");
            // Shapes are written in the same enumeration order that painting uses.
            foreach (IShape shape in _controls)
            {
                shape.WriteXml(writer);
                // Each shape's output is flushed to the stream as soon as it is written.
                writer.Flush();
            }
            writer.WriteEndElement();   // shapes

            writer.WriteEndElement();
        }

        protected virtual void WriteXmlAttribute(XmlWriter writer)
        {
        }

        protected virtual void WriteXmlValue(XmlWriter writer)
        {
            
        }

        #region ShapeAction

        /// <summary>
        /// Holds the mouse-gesture state for one owner: modifier flags, the lasso, the drag
        /// threshold and the ghost copies. It works directly on the owner's collection, selection
        /// and clipboard lists, and raises the owner's events through the owner's On* methods.
        /// </summary>
        class ShapeAction
        {
            #region GhostShape
            /// <summary>
            /// Pairs a real shape with a clone marked IsGhost. Drags change only the clone, and
            /// Move copies its geometry back. The constructor casts the clone to ShapeBase, so
            /// every shape being dragged must be a ShapeBase.
            /// </summary>
            private class GhostShape
            {
                #region property
                public IShape SourceShape { get; private set; }

                public IShape Shape { get; private set; }
                #endregion

                #region constructor
                public GhostShape(IShape source)
                {
                    this.SourceShape = source;
                    this.Shape = (IShape)source.Clone();
                    ((ShapeBase)Shape).IsGhost = true;
                }
                #endregion

                #region function

                /// <summary>
                /// Commits only location, size and angle from the clone; no other property of the
                /// clone is copied back.
                /// </summary>
                public void Move()
                {
                    SourceShape.Location = Shape.Location;
                    SourceShape.Size = Shape.Size;
                    SourceShape.Angle = Shape.Angle;
                }

                #endregion
            }
            #endregion

            #region class
            /// <summary>
            /// Flag set built from the Mem* modifiers. Callers compare with ==, so each combination
            /// must match exactly: Ctrl plus Shift is CtrlShift (0x6), which is not equal to Ctrl
            /// (0x4).
            /// </summary>
            [Flags]
            private enum KeyStatus
            {
                None = 0, Alt = 0x1, Shift = 0x2, Ctrl = 0x4, CtrlShift = Ctrl | Shift
            }

            /// <summary>
            /// Chosen at mouse down from two facts: whether anything was already selected (Past)
            /// and whether the press hit a shape (Current). PastCurrentEql means the hit shape was
            /// already selected, and PastCurrent means it was not.
            /// </summary>
            private enum ActionType
            {
                None, Past, Current, PastCurrentEql, PastCurrent
            }

            #endregion

            #region member
            private ShapeContainer _owner;

            private bool _altKey;
            private bool _ctrlKey;
            private bool _shiftKey;

            private bool _memAltKey;
            private bool _memCtrlKey;
            private bool _memShiftKey;

            /// <summary>
            /// Separates hovering, where MouseMove only updates the cursor, from dragging.
            /// </summary>
            private bool _isMouseDown;

            private bool _isLasso;
            private bool _isMove;

            /// <summary>
            /// The mouse-down point. Every drag delta is measured from here, not from the previous
            /// move, so each MouseMove rebuilds the ghost geometry from the untouched source shape.
            /// </summary>
            private Point _startPoint;
            private Point _pastPoint;
            private Point _endPoint;

            private IShape _currShape;
            /// <summary>
            /// Decided in MouseDown and read in MouseMove and MouseUp to pick the behaviour for the
            /// whole gesture.
            /// </summary>
            private ActionType _act;

            private List<GhostShape> _ghostItems;
            /// <summary>
            /// The handle returned by the hit test at mouse down; it picks the resize or rotate
            /// branch in GhostShapeSizeChange.
            /// </summary>
            private ShapeHandleType _handleType;

            private Bitmap _memBmp;
            #endregion

            #region property
            /// <summary>
            /// These three properties return the owner's own lists, so every change made through
            /// them is a change to the container's state.
            /// </summary>
            public ShapeCollection Controls { get { return _owner._controls; } }

            public List<IShape> SelectedItems { get { return _owner._selectedItems; } }

            public List<IShape> ClipboardItems { get { return _owner._clipboardItems; } }

            #region KeyState
            /// <summary>
            /// Like the other five key-state setters, this one raises the owner's change event only
            /// when the value actually changes.
            /// </summary>
            public bool AltKey
            {
                get
                {
                    return _altKey;
                }
                set
                {
                    if (_altKey != value)
                    {
                        _altKey = value;
                        _owner.OnAltKeyChanged(EventArgs.Empty);
                    }
                }
            }

            public bool ControlKey
            {
                get
                {
                    return _ctrlKey;
                }
                set
                {
                    if (_ctrlKey != value)
                    {
                        _ctrlKey = value;
                        _owner.OnControlKeyChanged(EventArgs.Empty);
                    }
                }
            }

            public bool ShiftKey
            {
                get
                {
                    return _shiftKey;
                }
                set
                {
                    if (_shiftKey != value)
                    {
                        _shiftKey = value;
                        _owner.OnShiftKeyChanged(EventArgs.Empty);
                    }
                }
            }

            public bool MemAltKey
            {
                get
                {
                    return _memAltKey;
                }
                set
                {
                    if (_memAltKey != value)
                    {
                        _memAltKey = value;
                        _owner.OnMemAltKeyChanged(EventArgs.Empty);
                    }
                }
            }

            public bool MemControlKey
            {
                get
                {
                    return _memCtrlKey;
                }
                set
                {
                    if (_memCtrlKey != value)
                    {
                        _memCtrlKey = value;
                        _owner.OnMemControlKeyChanged(EventArgs.Empty);
                    }
                }
            }

            public bool MemShiftKey
            {
                get
                {
                    return _memShiftKey;
                }
                set
                {
                    if (_memShiftKey != value)
                    {
                        _memShiftKey = value;
                        _owner.OnMemShiftKeyChanged(EventArgs.Empty);
                    }
                }
            }

            /// <summary>
            /// Built from the Mem* copies taken at mouse down, not from the live keys. So a Ctrl
            /// held at the press still counts at MouseUp even if it was released during the drag.
            /// </summary>
            private KeyStatus KeyValue
            {
                get
                {
                    KeyStatus ret = KeyStatus.None;

                    if (MemAltKey) ret |= KeyStatus.Alt;
                    if (MemControlKey) ret |= KeyStatus.Ctrl;
                    if (MemShiftKey) ret |= KeyStatus.Shift;

                    return ret;
                }
            }
            #endregion

            #region Lasso2.0
            public bool IsLasso
            {
                get
                {
                    return this._isLasso;
                }
                set
                {
                    if (_isLasso != value)
                    {
                        _isLasso = value;
                        _owner.OnIsLassoChanged(EventArgs.Empty);
                    }
                }
            }

            public bool IsMove
            {
                get
                {
                    return this._isMove;
                }
                set
                {
                    if (_isMove != value)
                    {
                        _isMove = value;
                        _owner.OnIsMoveChanged(EventArgs.Empty);
                    }
                }
            }

            /// <summary>
            /// Normalizes the drag rectangle to positive width and height. For example, a start of
            /// (100,80) and an end of (60,120) give w = -40, which becomes x 60 and w 40, so the
            /// result is (60,80,40,40). It is empty when either point equals Point.Empty, that is
            /// (0,0), which includes a press with no move, because _endPoint is only set in
            /// MouseMove.
            /// </summary>
            public Rectangle LassoRectangle
            {
                get
                {
                    if (!_startPoint.IsEmpty && !_endPoint.IsEmpty)
                    {
                        int x = _startPoint.X;
                        int y = _startPoint.Y;
                        int w = _endPoint.X - _startPoint.X;
                        int h = _endPoint.Y - _startPoint.Y;

                        if (w < 0)
                        {
                            x += w;
                            w *= -1;
                        }

                        if (h < 0)
                        {
                            y += h;
                            h *= -1;
                        }

                        return new Rectangle(x, y, w, h);
                    }

                    return Rectangle.Empty;
                }
            }
            #endregion
            #endregion

            #region constructor
            /// <summary>
            /// Subscribes to the owner's mouse events. Since the owner creates this object in its
            /// constructor, the handlers are active from then on.
            /// </summary>
            public ShapeAction(ShapeContainer owner)
            {
                this._owner = owner;
                this._owner.MouseDown += new MouseEventHandler(MouseDown);
                this._owner.MouseUp += new MouseEventHandler(MouseUp);
                this._owner.MouseMove += new MouseEventHandler(MouseMove);

                _ghostItems = new List<GhostShape>();
            }

            #endregion

            #region function
            /// <summary>
            /// Only sets modifier flags; KeyUp clears them. Delete goes through the cancellable
            /// SelectedShapeRemove below, not the container's version.
            /// </summary>
            internal void KeyDown(object sender, KeyEventArgs e)
            {
                if (e.Alt) AltKey = true;
                if (e.Control) ControlKey = true;
                if (e.Shift) ShiftKey = true;

                // The exact match means Delete with any modifier held does not remove anything.
                if (e.KeyData == Keys.Delete)
                    this.SelectedShapeRemove();
            }

            internal void KeyUp(object sender, KeyEventArgs e)
            {
                // Masking to the low byte removes the modifier bits from KeyData. For example,
                // releasing Ctrl while Shift is held reports ControlKey plus Shift, which masks to
                // ControlKey. Keys.Menu is the Alt key.
                int key = (int)e.KeyData & 0xff;
                switch ((Keys)key)
                {
                    case Keys.Menu:
                        AltKey = false;
                        break;
                    case Keys.ControlKey:
                        ControlKey = false;
                        break;
                    case Keys.ShiftKey:
                        ShiftKey = false;
                        break;
                }
            }

            /// <summary>
            /// Starts a gesture. It copies Ctrl and Shift into the Mem* flags, resets ghosts and
            /// flags through Clear, hit-tests the press point for a shape, a cursor and a handle,
            /// then picks one of five cases from the selection count and the hit.
            /// </summary>
            private void MouseDown(object sender, MouseEventArgs e)
            {
                _isMouseDown = true;

                MemControlKey = ControlKey;
                MemShiftKey = ShiftKey;

                _startPoint = e.Location;
                _pastPoint = e.Location;

                // Clear runs before the case logic so that any IsLasso or IsMove left over is
                // reset, and the settings below start fresh.
                Clear();

                Cursor currCursor = Cursors.Default;
                int count = SelectedItems.Count;
                IShape select = Controls.GetShapeAtPoint(e.Location, out currCursor, out _handleType);
                KeyStatus keyvalue = KeyValue;

                // The cursor from the hit test is stored on the owner; MouseMove later checks
                // whether it is Cursors.SizeAll to choose between moving and resizing.
                _owner.Cursor = currCursor;

                bool bFind = false;
                if (count != 0 && select != null)
                    bFind = SelectedItems.Contains(select);

                if (count == 0 && select == null) // 1. 처음, 아무것도 선택되어 있지 않고.  선택을 하려고 했는데 눌러지지 않음
                {
                    _act = ActionType.None;

                    // A press on empty space with nothing selected starts a lasso.
                    IsLasso = true;
                }
                else if (count == 0 && select != null)    // 2. 처음, 아무것도 선택되어 있지 않고 새로 선택함
                {
                    _act = ActionType.Current;

                    select.IsSelected = true;
                    SelectedItems.Add(select);
                    _owner.OnSelectedShapeChanged(EventArgs.Empty);
                }
                else if (count != 0 && select == null)  // 3. 선택된 것이 있지만 다른 것을 선택하려했으나 아무것도 잡히지 않음
                {
                    _act = ActionType.Past;

                    IsLasso = true;

                    // A press on empty space clears the selection unless Shift was held (Shift or
                    // Ctrl+Shift), in which case the existing selection is kept so the lasso can
                    // add to it or toggle within it.
                    if (keyvalue == KeyStatus.None || keyvalue == KeyStatus.Ctrl)
                    {
                        foreach (IShape siten in SelectedItems)
                            siten.IsSelected = false;

                        SelectedItems.Clear();
                        _owner.OnSelectedShapeChanged(EventArgs.Empty);
                    }
                }
                else if (count != 0 && select != null && bFind != false)    // case 4. 선택된 것이 있고, 선택한 것과 동일한 것임
                {
                    // A press on a shape that is already selected changes nothing yet; MouseUp
                    // decides between move, copy and deselect.
                    _act = ActionType.PastCurrentEql;
                }
                else if (count != 0 && select != null && !bFind)   // case 5. 선택된 것이 있지만 다른 것을 선택함
                {
                    _act = ActionType.PastCurrent;

                    // Without modifiers a press on an unselected shape replaces the selection;
                    // with any modifier the shape is added to it.
                    if (keyvalue == KeyStatus.None)
                    {
                        foreach (IShape siten in SelectedItems)
                            siten.IsSelected = false;

                        SelectedItems.Clear();
                    }

                    select.IsSelected = true;
                    SelectedItems.Add(select);
                    _owner.OnSelectedShapeChanged(EventArgs.Empty);
                }

                _owner.Invalidate();

                // Remembered for MouseUp, which uses it to deselect on a modifier click.
                _currShape = select;
            }

            /// <summary>
            /// Without the button held this only updates the hover cursor. With the button held it
            /// measures the total drag from _startPoint, turns on move mode once the drag threshold
            /// is passed, and then updates the lasso end or the ghosts according to _act.
            /// </summary>
            private void MouseMove(object sender, MouseEventArgs e)
            {
                Cursor currCur;
                ShapeHandleType handle;

                if (!_isMouseDown)
                {
                    currCur = Cursors.Default;
                    Controls.GetShapeAtPoint(e.Location, out currCur, out handle);

                    _owner.Cursor = currCur;
                    return;
                }

                int dx = 0;
                int dy = 0;

                dx = e.Location.X - _startPoint.X;
                dy = e.Location.Y - _startPoint.Y;

                if (!this.IsMove)
                {
                    // The threshold is strict: a drag of 3 pixels on both axes does not count, 4
                    // pixels on either axis does. Ghosts are cloned from the selection as it is at
                    // that moment, once per gesture.
                    if (Math.Abs(dx) > ShapeMoveMinimumSize || Math.Abs(dy) > ShapeMoveMinimumSize)
                    {
                        this.IsMove = true;

                        foreach (IShape obj in SelectedItems)
                            _ghostItems.Add(new GhostShape(obj));
                    }
                }

                switch (_act)
                {
                    // Lasso cases only track the current corner; the rectangle is evaluated at
                    // mouse up.
                    case ActionType.None:   // 아무것도 잡지 못했으니 이동중 영역을 잡기, 이전, 이후 위치가 필요, 알파로 사각형
                    case ActionType.Past:   // 이전에 잡은거 있으니 현재 위치만 수집
                        _endPoint = e.Location;
                        break;

                    case ActionType.Current:    // 현재 아무것도 선택되지 않았으므로
                    case ActionType.PastCurrentEql:
                    case ActionType.PastCurrent:    // 1. 현재 선택된게 있지만 기타 shape를 잡음
                        // Move mode applies when the hit test showed SizeAll; any other cursor
                        // means a resize or rotate handle.
                        if (_owner.Cursor == Cursors.SizeAll)   // move mode
                        {
                            if (!AltKey)
                            {
                                dx = ConvertUnitStepSize(dx);
                                dy = ConvertUnitStepSize(dy);
                            }

                            // Shift keeps only the larger axis after snapping. For example, dx 23
                            // and dy -8 snap to 20 and -10, and Shift then sets dy to 0.
                            if (ShiftKey)
                            {
                                if (Math.Abs(dx) > Math.Abs(dy)) dy = 0;
                                else dx = 0;
                            }

                            foreach (GhostShape item in _ghostItems)
                            {
                                // Each ghost is placed at its source's unchanged location plus the
                                // total delta; the real shapes stay put until MouseUp.
                                Point prevPt = item.SourceShape.Location;
                                item.Shape.Location = new Point(prevPt.X + dx, prevPt.Y + dy);
                            }
                        }
                        else    // size mode
                        {
                            dx = e.Location.X - _startPoint.X;
                            dy = e.Location.Y - _startPoint.Y;

                            // Resizing snaps to the 10-pixel unit too, unless Alt is held.
                            if (!AltKey)
                            {
                                dx = ConvertUnitStepSize(dx);
                                dy = ConvertUnitStepSize(dy);
                            }

                            foreach (GhostShape item in _ghostItems)
                            {
                                GhostShapeSizeChange(item, e.Location, dx, dy);
                            }
                        }
                        break;
                }
                _pastPoint = e.Location;

                // Repainting starts only after the threshold; IsMove is set for every ActionType,
                // so this covers lasso drags as well as ghost drags.
                if (IsMove)
                    _owner.Invalidate();
            }

            /// <summary>
            /// Ends a gesture by acting on _act with the modifiers kept from the press, then
            /// repaints, clears ghosts and lasso state, and resets the three points so
            /// LassoRectangle is empty until the next drag.
            /// </summary>
            private void MouseUp(object sender, MouseEventArgs e)
            {
                _isMouseDown = false;

                KeyStatus keyValue = KeyValue;

                switch (_act)
                {
                    case ActionType.None:
                    case ActionType.Past:
                        // Shift alone at the press makes the lasso toggle each enclosed shape; any
                        // other combination only adds enclosed shapes.
                        bool inverse = keyValue == KeyStatus.Shift;
                        LassoInShapeSelect(inverse);

                        break;
                    case ActionType.Current: // case 2. 선택된것 0, 새로 선택한것 1
                        // A fresh selection that was dragged commits its ghosts; a plain click
                        // leaves only the new selection.
                        if (IsMove)
                            ShapeMove();
                        break;
                    case ActionType.PastCurrentEql: // case 4. 선택된 것이 있고, 선택한 것과 동일한 것임
                        if (IsMove)
                        {
                            // Dragging an already-selected shape copies instead of moving when
                            // Ctrl alone was held in move mode, or Ctrl+Shift in any mode. The
                            // copies take the ghost positions and the originals stay where they
                            // were.
                            if ((_owner.Cursor == Cursors.SizeAll && keyValue == KeyStatus.Ctrl) || keyValue == KeyStatus.CtrlShift)
                            {
                                ShapeCopyAndPaste();
                            }
                            else
                            {
                                ShapeMove();
                            }
                        }
                        else if (_currShape != null && (keyValue != KeyStatus.None && SelectedItems.Contains(_currShape)))    // 1. 보조 키를 눌렀을 경우만
                        {
                            _currShape.IsSelected = false;
                            SelectedItems.Remove(_currShape);

                            _owner.OnSelectedShapeChanged(EventArgs.Empty);
                        }

                        break;
                    case ActionType.PastCurrent:    // case 5. 선택된 것이 있지만 다른 것을 선택함
                        if (IsMove)
                        {
                            // For a newly added shape, any Ctrl combination copies and everything
                            // else moves; unlike the case above this does not check the cursor.
                            if (keyValue == KeyStatus.Ctrl || keyValue == KeyStatus.CtrlShift)
                            {
                                ShapeCopyAndPaste();
                            }
                            else
                            {
                                ShapeMove();
                            }

                        }
                        break;
                }

                _owner.Invalidate();

                // Clear must come after the switch, because the commit reads the ghosts and
                // LassoInShapeSelect needs IsLasso still true.
                this.Clear();

                _startPoint = Point.Empty;
                _pastPoint = Point.Empty;
                _endPoint = Point.Empty;
            }

            /// <summary>
            /// Computes a ghost's new bounds from its source's location and size plus the snapped
            /// delta for the handle grabbed at mouse down. With Ctrl, the opposite edge moves the
            /// other way, so the size changes by twice the delta around a fixed center: MiddleRight
            /// with dx 10 moves x by -10 and adds 20 to the width. dPt, the current mouse point, is
            /// used only by the rotate branch.
            /// </summary>
            private void GhostShapeSizeChange(GhostShape shape, Point dPt, int dx, int dy)
            {
                int temp_x = 0;
                int temp_y = 0;
                int temp_w = 0;
                int temp_h = 0;
                Point ptShape = shape.SourceShape.Location;
                Size szShape = shape.SourceShape.Size;
                switch (_handleType)
                {
                    case ShapeHandleType.TopLeft:
                        // Shift keeps the aspect ratio, and only for the top-left handle, using
                        // whichever axis changed more in proportion. For a 200x100 shape with dx
                        // 20 and dy 5, the ratios are 0.1 and 0.05, so dy becomes 20 / 200 * 100 =
                        // 10.
                        if (ShiftKey)
                        {
                            if (Math.Abs((float)dx / (float)szShape.Width) > Math.Abs((float)dy / (float)szShape.Height))
                            {
                                dy = (int)((float)dx / (float)szShape.Width * szShape.Height);
                            }
                            else
                            {
                                dx = (int)((float)dy / (float)szShape.Height * szShape.Width);
                            }
                        }

                        temp_x = ptShape.X + dx;
                        temp_y = ptShape.Y + dy;
                        temp_w = szShape.Width - (ControlKey ? dx * 2 : dx);
                        temp_h = szShape.Height - (ControlKey ? dy * 2 : dy);
                        break;
                    case ShapeHandleType.TopCenter:
                        temp_x = ptShape.X;
                        temp_y = ptShape.Y + dy;
                        temp_w = szShape.Width;
                        temp_h = szShape.Height - (ControlKey ? dy * 2 : dy);
                        break;
                    case ShapeHandleType.TopRight:
                        temp_x = ptShape.X - (ControlKey ? dx : 0);
                        temp_y = ptShape.Y + dy;
                        temp_w = szShape.Width + (ControlKey ? dx * 2 : dx);
                        temp_h = szShape.Height - (ControlKey ? dy * 2 : dy);
                        break;
                    case ShapeHandleType.MiddleLeft:
                        temp_x = ptShape.X + dx;
                        temp_y = ptShape.Y;
                        temp_w = szShape.Width - (ControlKey ? dx * 2 : dx);
                        temp_h = szShape.Height;
                        break;
                    case ShapeHandleType.MiddleRight:
                        temp_x = ptShape.X - (ControlKey ? dx : 0);
                        temp_y = ptShape.Y;
                        temp_w = szShape.Width + (ControlKey ? dx * 2 : dx);
                        temp_h = szShape.Height;
                        break;
                    case ShapeHandleType.BottomLeft:
                        temp_x = ptShape.X + dx;
                        temp_y = ptShape.Y - (ControlKey ? dy : 0);
                        temp_w = szShape.Width - (ControlKey ? dx * 2 : dx);
                        temp_h = szShape.Height + (ControlKey ? dy * 2 : dy);
                        break;
                    case ShapeHandleType.BottomCenter:
                        temp_x = ptShape.X;
                        temp_y = ptShape.Y - (ControlKey ? dy : 0);
                        temp_w = szShape.Width;
                        temp_h = szShape.Height + (ControlKey ? dy * 2 : dy);
                        break;
                    case ShapeHandleType.BottomRight:
                        temp_x = ptShape.X - (ControlKey ? dx : 0);
                        temp_y = ptShape.Y - (ControlKey ? dy : 0);
                        temp_w = szShape.Width + (ControlKey ? dx * 2 : dx);
                        temp_h = szShape.Height + (ControlKey ? dy * 2 : dy);
                        break;
                    // Rotation keeps the source bounds and changes only the ghost's angle.
                    case ShapeHandleType.Rotate:
                        temp_x = ptShape.X;
                        temp_y = ptShape.Y;
                        temp_w = szShape.Width;
                        temp_h = szShape.Height;

                        ShapeBase sh = (ShapeBase)shape.SourceShape;
                        PointF center = sh.RotationAxisPoint;
                        // The start point is passed through RotateNewPoint with the shape's
                        // ReverseRadians around its RotationAxisPoint, and the drag offset is then
                        // taken from the current point to that result.
                        PointF cpt = ShapeBase.RotateNewPoint(sh.ReverseRadians, center, _startPoint);
                        dx = dPt.X - (int)cpt.X;
                        dy = dPt.Y - (int)cpt.Y;
                        double val, val2;

                        int ySpan = (int)center.Y + 20;
                        double Opposite = ptShape.Y + dy - ySpan;
                        double Adjacent = dx;

                        // Atan2 gives a direction in radians, which is converted to degrees,
                        // shifted by 270 and wrapped into 0 to 360. For example, a raw 0 degrees
                        // gives -270, which wraps to 90.
                        double rad = Math.Atan2(Opposite, Adjacent);
                        val = rad * 180 / Math.PI;  // Adsolute angle
                        val = (float)((val - 270) % 360);
                        val2 = val < 0 ? 360 + val : val;
                        // Unless Alt is held, the angle snaps to 15-degree steps: 97 divided by 15
                        // is about 6.47, which rounds to 6, giving 90.
                        if (!AltKey)
                            val2 = (float)(Math.Round(val2 / 15.0) * 15.0);

                        shape.Shape.Angle = (float)val2;
                        break;
                }

                // Dragging an edge past the opposite edge gives a negative size, which is flipped
                // here. For example, x 100 with w -30 becomes x 70 with w 30.
                if (temp_w < 0)
                {
                    temp_x += temp_w;
                    temp_w *= -1;
                }

                if (temp_h < 0)
                {
                    temp_y += temp_h;
                    temp_h *= -1;
                }

                shape.Shape.Location = new Point(temp_x, temp_y);
                shape.Shape.Size = new Size(temp_w, temp_h);
            }

            /// <summary>
            /// Rebuilds the selection as every shape in collection order and marks each one
            /// selected. It does nothing when the two counts already match.
            /// </summary>
            public void ShapeAllSelect()
            {
                if (Controls.Count == SelectedItems.Count)
                    return;            

                SelectedItems.Clear();
                foreach (IShape shape in Controls)
                {
                    shape.IsSelected = true;
                    SelectedItems.Add(shape);
                }

                _owner.OnSelectedShapeChanged(EventArgs.Empty);
                _owner.Invalidate();
            }

            /// <summary>선택된 항목들을 제거합니다.</summary>
            public void SelectedShapeRemove()
            {
                if (SelectedItems.Count > 0)
                {
                    // Iterates over a snapshot, because SelectedItems is changed inside the loop.
                    // Each shape raises ShapeDeleting on its own; a cancelled shape stays in the
                    // collection and in the selection. SelectedShapeChanged fires even when every
                    // removal was cancelled.
                    IShape[] removeItems = SelectedItems.ToArray();
                    foreach (IShape shape in removeItems)
                    {
                        ShapeCancelEventArgs ev = new ShapeCancelEventArgs(shape);
                        _owner.OnShapeDeleting(ev);
                        if (!ev.Cancel)
                        {
                            Controls.Remove(shape);
                            SelectedItems.Remove(shape);
                        }
                            
                    }
                    _owner.OnSelectedShapeChanged(EventArgs.Empty);
                    _owner.Invalidate();
                }
            }

            /// <summary>
            /// Keyboard nudge: moves every selected shape by the exact delta with no snapping, and
            /// repaints.
            /// </summary>
            public void ShapeMove(int dx, int dy)
            {
                if (SelectedItems.Count == 0)
                    return;

                foreach (IShape shape in SelectedItems)
                {
                    Point pt = shape.Location;

                    shape.Location = new Point(pt.X + dx, pt.Y + dy);
                }
                _owner.Invalidate();
            }

            /// <summary>
            /// Applies the lasso at mouse up. Only ShapeBase shapes whose ClientRectangle lies
            /// entirely inside the normalized rectangle are counted; a partial overlap does
            /// nothing. SelectedShapeChanged is raised only if the selection actually changed.
            /// </summary>
            private void LassoInShapeSelect(bool inverse)
            {
                if (!IsLasso)
                    return;

                bool changed = false;
                Rectangle lasso = LassoRectangle;
                ShapeBase shape;
                foreach (IShape sh in Controls)
                {
                    shape = sh as ShapeBase;

                    if (shape != null)
                    {
                        if (lasso.Contains(shape.ClientRectangle))
                        {
                            if (inverse)
                            {
                                if (SelectedItems.Contains(shape))
                                {
                                    shape.IsSelected = false;
                                    SelectedItems.Remove(shape);

                                    changed = true;
                                }
                                else
                                {
                                    shape.IsSelected = true;
                                    SelectedItems.Add(shape);
                                    changed = true;

                                }
                            }
                            else
                            {
                                if (!SelectedItems.Contains(shape))
                                {
                                    shape.IsSelected = true;
                                    SelectedItems.Add(shape);
                                    changed = true;
                                }
                            }
                        }
                    }
                }

                if (changed)
                {
                    _owner.OnSelectedShapeChanged(EventArgs.Empty);
                }
            }

            /// <summary>
            /// Commits each ghost's location, size and angle to its source shape.
            /// </summary>
            private void ShapeMove()
            {
                foreach (GhostShape shape in _ghostItems)
                    shape.Move();
            }

            /// <summary>
            /// Replaces the clipboard with clones of the selection, taken at copy time, not with
            /// the selected objects themselves.
            /// </summary>
            public void ShapeCopy()
            {
                if (SelectedItems == null) return;
                if (SelectedItems.Count == 0) return;

                if (ClipboardItems.Count > 0)
                    ClipboardItems.Clear();

                foreach (IShape shape in SelectedItems)
                {
                    ClipboardItems.Add((IShape)(ShapeBase)shape.Clone());
                }
            }

            /// <summary>
            /// Clears the selection, then adds a clone of each clipboard item shifted by
            /// ShapeMoveUnitSize and selects it. Each shifted location is also written back to the
            /// clipboard item, so repeated pastes cascade: the first lands at +10, the second at
            /// +20 from the copied position. An empty clipboard still clears the selection.
            /// </summary>
            public void ShapePaste()
            {
                foreach (IShape shape in this.SelectedItems)
                    shape.IsSelected = false;

                SelectedItems.Clear();

                foreach (IShape shape in ClipboardItems)
                {
                    ShapeBase clone = (ShapeBase)shape.Clone();
                    clone.IsSelected = true;
                    clone.Location = new Point(clone.Location.X + ShapeMoveUnitSize, clone.Location.Y + ShapeMoveUnitSize);
                    shape.Location = clone.Location;
                    // The clone's cached rectangle is recomputed after it has been moved and
                    // before it joins the collection.
                    clone.CalulateContainsRectangle();
                    Controls.Add(clone);
                    SelectedItems.Add(clone);
                }

                _owner.OnSelectedShapeChanged(EventArgs.Empty);
                _owner.Invalidate();
            }

            /// <summary>
            /// Turns each ghost into a real shape at its dragged position: the clone drops the
            /// IsGhost flag and replaces the selection. The originals keep their positions because
            /// their ghosts are never committed.
            /// </summary>
            private void ShapeCopyAndPaste()
            {
                foreach (IShape shape in this.SelectedItems)
                    shape.IsSelected = false;

                SelectedItems.Clear();

                foreach (GhostShape gshape in _ghostItems)
                {
                    ShapeBase clone = (ShapeBase)gshape.Shape.Clone();
                    clone.IsSelected = true;
                    clone.IsGhost = false;
                    clone.CalulateContainsRectangle();
                    Controls.Add(clone);
                    SelectedItems.Add(clone);
                }

                _owner.OnSelectedShapeChanged(EventArgs.Empty);
            }

            /// <summary>
            /// Draws the interaction overlay on top of the shapes: handles for each selected shape,
            /// the ghost clones during a drag, and the lasso as a translucent green fill (alpha 50
            /// of 255) with a 2-pixel border (alpha 125).
            /// </summary>
            public void PaintShape(PaintEventArgs e)
            {
                foreach (IShape sh in SelectedItems)
                {
                    if (sh == null) return;

                    ShapeBase shape = sh as ShapeBase;

                    shape.PaintHandle(e);
                }

                foreach (GhostShape gs in _ghostItems)
                {
                    if (gs != null)
                        gs.Shape.PaintShape(e);
                }

                if (IsLasso)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(50, 165, 241, 0)), LassoRectangle);
                    e.Graphics.DrawRectangle(new Pen(Color.FromArgb(125, 129, 188, 1), 2.0f), LassoRectangle);
                }
            }

            /// <summary>
            /// Shared reset run at both mouse down and mouse up: it drops the ghosts and turns off
            /// lasso and move mode, and those setters raise their change events only if the flags
            /// were on.
            /// </summary>
            public void Clear()
            {
                _ghostItems.Clear();
                if (_memBmp != null)
                {
                    _memBmp.Dispose();
                    _memBmp = null;
                }

                this.IsLasso = false;
                this.IsMove = false;
            }
            #endregion
        }
        #endregion

        #region LassoInfo
        /// <summary>
        /// Keeps lasso start and end points; unlike ShapeAction.LassoRectangle, its LassoRectangle
        /// does not normalize, so a drag up or to the left gives a negative width or height.
        /// </summary>
        private class LassoInfo
        {
            private bool _isLasso;

            public bool IsLasso
            {
                get { return _isLasso; }
                set { _isLasso = value; }
            }

            private Point _startPoint = Point.Empty;
            public Point StartPoint
            {
                get { return _startPoint; }
                set { _startPoint = value; }
            }

            private Point _endPoint = Point.Empty;
            public Point EndPoint
            {
                get { return _endPoint; }
                set { _endPoint = value; }
            }

            public Rectangle LassoRectangle
            {
                get
                {
                    if (!_startPoint.IsEmpty && !_endPoint.IsEmpty)
                    {
                        int x = _startPoint.X;
                        int y = _startPoint.Y;
                        int w = _endPoint.X - _startPoint.X;
                        int h = _endPoint.Y - _startPoint.Y;

                        return new Rectangle(x, y, w, h);
                    }

                    return Rectangle.Empty;
                }
            }

            /// <summary>
            /// Starting a lasso resets the end point, so the rectangle stays empty until End is
            /// called.
            /// </summary>
            public void Start(Point pt)
            {
                _isLasso = true;
                _startPoint = pt;
                _endPoint = Point.Empty;
            }

            public void End(Point pt)
            {
                _endPoint = pt;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Drag threshold in pixels; a move counts as a drag only once it exceeds this on either
        /// axis.
        /// </summary>
        private const int ShapeMoveMinimumSize = 3;
        /// <summary>
        /// Also the offset applied to each pasted shape.
        /// </summary>
        private const int ShapeMoveUnitSize = 10;                   // 10 미만의 이동은 10으로 강제가 많은 어플리케이션

        /******************************************************************************
          * shape or shape baesd instrument
          * 기본 단위 객체이며 이를 추상화 시킨 것이 shapecontainer이다.
          * ****************************************************************************/
        private ShapeCollection _controls;
        /// <summary>
        /// Same default as the fallback in the TagName getter.
        /// </summary>
        private string _tagName = "root";
        private string _customTagName = "base";
        private List<IShape> _selectedItems;
        private List<IShape> _clipboardItems;
        private ShapeAction _action;
        #endregion
    }
}
