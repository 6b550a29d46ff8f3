using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;

namespace CafeMessenger.Tests.Chat
{
    /// <summary>
    /// The chat window's input box, as ChattingControl sets it up (chat mode, the chat toolbar).
    /// ChattingControl itself also drops an empty text that Enter sends, but it hosts part 009's
    /// WPF view and cannot be made under Mono.
    /// </summary>
    public class ChatInputTests
    {
        private static void Type(RichTextBox box, string text)
        {
            box.Text = text;
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.A) });
        }

        [Fact]
        public void AnEmptyMessage_CannotBeSent()
        {
            using (Form form = new Form())
            {
                MessageInputControl input = new MessageInputControl() { ToolBarResName = "Sid.Tool_Chat_Main", IsChatMode = true, Dock = DockStyle.Fill };
                int sent = 0;
                input.SendButtonClick += (s, e) => sent++;
                form.Controls.Add(input);
                form.Show();
                Application.DoEvents();
                RichTextBox box = Field<RichTextBox>(input, "txtMessage");
                Button send = Field<Button>(input, "btnSend");

                send.PerformClick();
                Assert.Equal(new object[] { false, 0 }, new object[] { send.Enabled, sent });

                Type(box, "hello");
                send.PerformClick();
                Assert.Equal(new object[] { true, 1 }, new object[] { send.Enabled, sent });

                Type(box, "");
                send.PerformClick();
                Assert.Equal(new object[] { false, 1 }, new object[] { send.Enabled, sent });
            }
        }
    }
}
