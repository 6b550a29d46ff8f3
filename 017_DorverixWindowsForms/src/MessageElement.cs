/*
 * Wraps a plain string as a sliding text element whose LinkURL is always empty. SlidingLinkText
 * shows it but never treats it as a clickable link.
 */
namespace Dorverix.Windows.Forms
{
    class MessageElement : ISlidingTextElement
    {
        string _msg = string.Empty;
        
        public MessageElement(string msg)
        {
            _msg = msg;
        }

        #region ISlidingTextElement Members
        public string Contents
        {
            get { return _msg; }
        }
        #endregion

        #region IElementLinkable Members

        public string LinkURL
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
