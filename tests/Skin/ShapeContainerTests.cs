using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Dorverix.Windows.Forms.VisualShape;
using Xunit;

namespace CafeMessenger.Tests.Skin
{
    public class ShapeContainerTests
    {
        /// <summary>
        /// Feeds mouse events to the editor as the window would.
        /// </summary>
        private class Editor : ShapeContainer
        {
            public void Mouse(string what, int x, int y)
            {
                var e = new MouseEventArgs(what == "move-free" ? MouseButtons.None : MouseButtons.Left, 1, x, y, 0);
                if (what == "down") OnMouseDown(e);
                else if (what == "up") OnMouseUp(e);
                else OnMouseMove(e);
            }
        }

        [Fact]
        public void EditorAddsSelectsAndMovesAShape()
        {
            using (var editor = new Editor { Size = new Size(300, 200) })
            {
                editor.CreateControl();
                var first = new TextShape { Location = new Point(10, 10), Size = new Size(100, 30), Text = "name" };
                var second = new RectangleShape { Location = new Point(150, 100), Size = new Size(60, 40) };
                editor.Controls.Add(first);
                editor.Controls.Add(second);

                editor.Mouse("down", 170, 120);
                Assert.Same(second, editor.SelectedShape);
                Assert.True(second.IsSelected);

                // A drag of 23, 17 snaps to the 10-pixel grid: 20, 20.
                editor.Mouse("move", 193, 137);
                editor.Mouse("up", 193, 137);
                Assert.Equal(new Point(170, 120), second.Location);
                Assert.Equal(new Point(10, 10), first.Location);
            }
        }

        [Fact]
        public void RotatedShapeIsHitWhereItIsDrawnAndItsHandlesResize()
        {
            var shape = new RectangleShape { Location = new Point(0, 40), Size = new Size(100, 20), Angle = 90 };
            Cursor cursor;
            ShapeHandleType handle;

            // Turned upright about its centre (50, 50): it covers x 40..60, y 0..100.
            Assert.True(shape.Contains(new Point(50, 5), out cursor, out handle));
            Assert.Equal(Cursors.SizeAll, cursor);
            Assert.False(shape.Contains(new Point(5, 50), out cursor, out handle));
            Assert.Equal(new Point(40, 0), shape.AlignLocation);
            Assert.Equal(new Size(-40, 40), shape.AlignOffset);

            // Selected, its unrotated top-left corner (0, 40) lies at (60, 0) on screen.
            shape.IsSelected = true;
            Assert.True(shape.Contains(new Point(60, 0), out cursor, out handle));
            Assert.Equal(ShapeHandleType.TopLeft, handle);
            Assert.Equal(Cursors.SizeNWSE, cursor);
        }

        [Fact]
        public void DocumentKeepsShapesButNotTheTextOfBoundFields()
        {
            var editor = new ShapeContainer();
            var bound = new TextShape { Name = "sp_name", Location = new Point(5, 6), Size = new Size(70, 20), Text = "Kim", HintText = "name", IsWriteValue = false };
            var memo = new TextShape { Location = new Point(5, 40), Text = "hello <world>", Angle = 30 };
            var image = new ImageShape { Location = new Point(100, 10) };
            using (var bmp = new Bitmap(40, 20)) image.SetImage(bmp);
            editor.Controls.Add(bound);
            editor.Controls.Add(memo);
            editor.Controls.Add(image);

            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text)) editor.WriteXml(writer);

            var loaded = new ShapeContainer();
            using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                loaded.ReadXml(reader);
            }

            Assert.Equal(3, loaded.Controls.Count);
            var boundCopy = (TextShape)((IList)loaded.Controls)[0];
            Assert.Equal("sp_name", boundCopy.Name);
            Assert.Equal("name", boundCopy.Text);
            Assert.Equal(new Rectangle(5, 6, 70, 20), boundCopy.ClientRectangle);
            var memoCopy = (TextShape)((IList)loaded.Controls)[1];
            Assert.Equal("hello <world>", memoCopy.Text);
            Assert.Equal(30f, memoCopy.Angle);
            var imageCopy = (ImageShape)((IList)loaded.Controls)[2];
            Assert.True(imageCopy.HasImage);
            Assert.Equal(image.Size, imageCopy.Size);
        }

        [Fact]
        public void DocumentWithARectangleLoadsItsOtherShapes()
        {
            var editor = new ShapeContainer();
            editor.Controls.Add(new RectangleShape { Location = new Point(5, 5), Size = new Size(20, 10) });
            editor.Controls.Add(new TextShape { Location = new Point(5, 40), Text = "memo" });
            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text)) editor.WriteXml(writer);

            // Only img and txt elements become shapes; the rectangle's element is passed over.
            var loaded = new ShapeContainer();
            Task load = Task.Run(() =>
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
                {
                    reader.MoveToContent();
                    loaded.ReadXml(reader);
                }
            });
            Assert.True(load.Wait(5000), "the load does not end");
            Assert.Equal("memo", ((TextShape)loaded.Controls.Cast<IShape>().Single()).Text);
        }
    }
}
