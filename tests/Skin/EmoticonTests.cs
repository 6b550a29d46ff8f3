using System;
using System.Drawing;
using System.IO;
using Dorverix.Windows.Forms;
using Xunit;

namespace CafeMessenger.Tests.Skin
{
    public class EmoticonTests
    {
        private static void LoadCatalogue()
        {
            string dir = Path.Combine(Path.GetTempPath(), "emo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (var bmp = new Bitmap(4, 4)) bmp.Save(Path.Combine(dir, "smile.png"));
            File.WriteAllText(Path.Combine(dir, "emoticon.xml"),
                "<images><tab name=\"face\"><item name=\"smile\" url=\"smile.png\">7</item><item name=\"cry\" url=\"none.png\">8</item></tab></images>");
            EmoticonUtil.FullPath = dir + Path.DirectorySeparatorChar;
            EmoticonUtil.Load("emoticon.xml");
        }

        [Fact]
        public void CatalogueFindsEmoticonsByTaggedNameAndById()
        {
            LoadCatalogue();
            Assert.Equal(2, EmoticonUtil.Emoticons.Rows.Count);

            var byName = new EmoticonEventArgs("/smile/");
            EmoticonUtil.FromName(this, byName);
            Assert.True(byName.HasData);
            Assert.Equal(7u, byName.Id);
            Assert.Equal(EmoticonUtil.FullPath + "smile.png", byName.ImageName);

            var byId = new EmoticonEventArgs(8, null, null);
            EmoticonUtil.FromId(this, byId);
            Assert.Equal("cry", byId.Name);
            // Its image file is missing, so there is nothing to draw.
            Assert.False(byId.HasData);
        }

        /// <summary>
        /// The catalogue shipped beside the exe, read as frmMain reads it, fills the emoticon
        /// drop-down; a picked emoticon goes into the text as its name.
        /// </summary>
        [Fact]
        public void ShippedCatalogue_FillsTheDropDownAndAPickGoesIntoTheText()
        {
            EmoticonUtil.FullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Emoticon") + Path.DirectorySeparatorChar;
            EmoticonUtil.TabFileName = "EmoticonTab.xml";
            EmoticonUtil.Load("Emoticon.xml");
            using (var dropDown = new Dorverix.CafeMessenger.EmoticonControl())
            using (var box = new EmoticonRichTextBox())
            {
                dropDown.EmoticonClick += (s, e) => box.InsertEmoticon(e);
                var list = (global::Gallatia.Windows.Forms.SmartListBox)typeof(Dorverix.CafeMessenger.EmoticonControl).GetField("lstEmoticon", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dropDown);
                Assert.Equal(3, ((System.Data.DataView)list.DataSource).Count);
                list.SelectedIndex = 0;
                Assert.Equal("/smile/", box.Text);
            }
        }

        [Fact]
        public void MessageBoxKeepsFontsLinesAndEmoticonsThroughHtml()
        {
            LoadCatalogue();
            using (var box = new EmoticonRichTextBox())
            using (var copy = new EmoticonRichTextBox())
            {
                box.GetEmoticonInfo += EmoticonUtil.FromName;
                box.Text = "Hi ";
                box.Select(box.TextLength, 0);
                box.InsertEmoticon(new EmoticonEventArgs(7, "smile", null));
                box.AppendText("\nBye");
                box.Select(0, 2);
                box.SelectionFont = new Font(box.Font, FontStyle.Bold);

                EmoticonRichTextBox.UseTinyTag = false;
                string html = box.WriteHTML(false);
                EmoticonRichTextBox.UseTinyTag = true;
                Assert.Contains("emoticon=\"7\"", html);
                Assert.Equal("Hi /smile/ Bye", EmoticonRichTextBox.ConvertHtmlToText(html, true));

                copy.GetEmoticonInfo += EmoticonUtil.FromId;
                copy.ReadHTML(html.Replace(" alt=\"/smile/\"", string.Empty));
                Assert.Equal("Hi /smile/\nBye", copy.WriteEmoticonText());
                copy.Select(0, 2);
                Assert.True(copy.SelectionFont.Bold);
                copy.Select(5, 2);
                Assert.False(copy.SelectionFont.Bold);
            }
        }

        // A button image placed before its text is drawn inside the button's bounds, at the
        // left of its middle row, not at the origin of the graphics.
        [Fact]
        public void ButtonImageBeforeTextIsDrawnInsideTheBounds()
        {
            using (var image = new Bitmap(6, 6))
            using (var canvas = new Bitmap(100, 50))
            using (var g = Graphics.FromImage(canvas))
            {
                using (var ig = Graphics.FromImage(image))
                    ig.Clear(Color.Red);
                Dorverix.Windows.Forms.ControlPaint.DrawButtonImageAndText(g, new Rectangle(10, 10, 80, 30),
                    System.Windows.Forms.Padding.Empty, System.Windows.Forms.Padding.Empty, System.Windows.Forms.TextImageRelation.ImageBeforeText,
                    image, ContentAlignment.MiddleLeft, "Ok", ContentAlignment.MiddleLeft,
                    SystemFonts.DefaultFont, Color.Black, Color.White, new StringFormat(), true);
                Assert.Equal(0, canvas.GetPixel(2, 2).A);
                Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(12, 25).ToArgb());
            }
        }

        [Fact]
        public void SkinButton_ARightClickNeitherClicksNorAnswersTheDialog()
        {
            using (var form = new System.Windows.Forms.Form())
            using (var button = new SkinButton() { DialogResult = System.Windows.Forms.DialogResult.OK })
            {
                form.Controls.Add(button);
                int clicks = 0;
                button.Click += (s, e) => clicks++;
                var onClick = typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                onClick.Invoke(button, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, 5, 5, 0) });
                Assert.Equal(new object[] { System.Windows.Forms.DialogResult.None, 0 }, new object[] { form.DialogResult, clicks });
                onClick.Invoke(button, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5, 5, 0) });
                Assert.Equal(new object[] { System.Windows.Forms.DialogResult.OK, 1 }, new object[] { form.DialogResult, clicks });
            }
        }
    }
}
