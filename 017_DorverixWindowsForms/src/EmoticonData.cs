namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// How an emoticon is written in text: its name between a start and an end tag, e.g.
    /// "/smile/". Tagged text longer than maxLen (tags included) is not taken for an emoticon.
    /// </summary>
    public class EmoticonData
    {
        public string startTag = "/";

        public string endTag = "/";

        public int maxLen = 20;
    }
}
