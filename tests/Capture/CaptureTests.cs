using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Core;
using Dorverix.Windows.Forms;
using Xunit;

namespace CafeMessenger.Tests.Capture
{
    /// <summary>
    /// The screen capture job: frmImageCaptureEditAble opened for a chat window as ChattingControl
    /// opens it (the chat window itself hosts WPF views and can't open under Mono), its region
    /// dragged on the clipping overlay, annotated on its DrawControl and saved by its send button.
    /// </summary>
    public class CaptureTests
    {
        /// <summary>A mouse event, then the paint that follows it on screen (the shapes take their points there).</summary>
        private static void Mouse(Control control, string what, int x, int y)
        {
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            control.Refresh();
        }

        private static void Drag(Control control, Point from, Point to)
        {
            Mouse(control, "Down", from.X, from.Y);
            Mouse(control, "Move", to.X, to.Y);
            Mouse(control, "Up", to.X, to.Y);
        }

        [Fact]
        public void Capture_IsTakenAnnotatedAndSavedThroughTheCaptureWindow()
        {
            string folder = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid().ToString("N"));
            CoreUtils.SetMyDocumentPath(folder);
            try
            {
                using (Form chatWindow = new Form())
                using (frmImageCaptureEditAble capture = new frmImageCaptureEditAble(chatWindow))
                using (Timer timer = new Timer() { Interval = 50 })
                {
                    chatWindow.Show();
                    // The clipping overlay is modal: the region is dragged on it once it shows.
                    timer.Tick += (s, e) =>
                    {
                        ClippingForm clip = Application.OpenForms.OfType<ClippingForm>().FirstOrDefault(f => f.Visible);
                        if (clip == null)
                            return;
                        timer.Stop();
                        Drag(clip, new Point(220, 150), new Point(20, 30));
                    };
                    timer.Start();

                    capture.Start();

                    Assert.True(capture.Visible);
                    DrawControl pic = (DrawControl)typeof(frmImageCaptureEditAble).GetField("pic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(capture);
                    Assert.Equal(new Size(198, 118), pic.Image.Size);
                    pic.Refresh();
                    Rectangle shown = pic.ImgRect;
                    capture.ShapeMode = ShapeModes.Rectangle;
                    Drag(pic, new Point(shown.X + 10, shown.Y + 20), new Point(shown.X + 60, shown.Y + 70));
                    // A press outside the selected rectangle burns it into the image.
                    Mouse(pic, "Move", shown.X + 150, shown.Y + 100);
                    Mouse(pic, "Down", shown.X + 150, shown.Y + 100);
                    typeof(frmImageCaptureEditAble).GetMethod("btnChatSend_ItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(capture, new object[] { null, null });

                    Assert.Equal(DialogResult.OK, capture.DialogResult);
                    Assert.True(Directory.Exists(folder));
                    Assert.Equal(capture.ImageFileName, Assert.Single(Directory.GetFiles(folder)));
                    using (Bitmap saved = new Bitmap(capture.ImageFileName))
                    {
                        Assert.Equal(new Size(198, 118), saved.Size);
                        Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(35, 20).ToArgb());
                        Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(60, 45).ToArgb());
                    }
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ClippingForm_CropsTheDraggedRegionInsideItsFrameWhicheverWayItIsDragged()
        {
            using (Bitmap screen = new Bitmap(100, 100))
            using (ClippingForm clip = new ClippingForm())
            {
                for (int x = 0; x < 100; x++)
                    for (int y = 0; y < 100; y++)
                        screen.SetPixel(x, y, Color.FromArgb(x, y, 0));
                clip.SetCaptureImage((Bitmap)screen.Clone());

                Drag(clip, new Point(50, 60), new Point(10, 20));

                using (Bitmap region = clip.GetCaptureImage())
                {
                    Assert.Equal(new Size(38, 38), region.Size);
                    Assert.Equal(Color.FromArgb(11, 21, 0).ToArgb(), region.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.FromArgb(48, 58, 0).ToArgb(), region.GetPixel(37, 37).ToArgb());
                }
            }
        }

        [Fact]
        public void DrawHistory_UndoesAndRedoesAndANewShapeDropsWhatWasUndone()
        {
            DrawHistory history = new DrawHistory();
            bool undo = false, redo = false;
            history.UndoBtnEnableCheck += (s, e) => undo = e.BtnEnable;
            history.RedoBtnEnableCheck += (s, e) => redo = e.BtnEnable;
            Image captured = new Bitmap(1, 1), first = new Bitmap(1, 1), second = new Bitmap(1, 1), third = new Bitmap(1, 1);
            history.HistoryAdd(captured);
            history.HistoryAdd(first);
            history.HistoryAdd(second);

            Assert.Same(first, history.Undo());
            Assert.Equal(new[] { true, true }, new[] { undo, redo });
            Assert.Same(captured, history.Undo());
            Assert.Equal(new[] { false, true }, new[] { undo, redo });
            Assert.Same(first, history.Redo());
            history.HistoryAdd(third);

            Assert.Equal(new[] { captured, first, third }, history.HistoryList);
            Assert.Same(first, history.Undo());
        }

        /// <summary>A new capture starts the history again, as SetPicture does: nothing is left to undo or redo.</summary>
        [Fact]
        public void DrawHistory_ANewCaptureLeavesNothingToUndo()
        {
            DrawHistory history = new DrawHistory();
            bool undo = false, redo = false;
            history.UndoBtnEnableCheck += (s, e) => undo = e.BtnEnable;
            history.RedoBtnEnableCheck += (s, e) => redo = e.BtnEnable;
            history.HistoryAdd(new Bitmap(1, 1));
            history.HistoryAdd(new Bitmap(1, 1));
            history.HistoryAdd(new Bitmap(1, 1));
            history.Undo();

            history.Clear();
            history.HistoryAdd(new Bitmap(1, 1));
            Assert.Equal(new[] { false, false }, new[] { undo, redo });
        }
    }
}
