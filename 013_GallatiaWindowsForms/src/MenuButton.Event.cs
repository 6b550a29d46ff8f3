/*
 * Declares the button-name choices and the delegate fields that back MenuButton's custom
 * change-event accessors; each field stays null until a handler is added.
 */
using System;

using System.Windows.Forms;
namespace Gallatia.Windows.Forms
{
    public sealed partial class MenuButton : SmartControlBase
    {
        public enum MenuButtonName : byte
        {
            User,
            Context,
            Pin,
            Close
        }

        private EventHandler checkedChanged = null;
        private EventHandler checkModeChanged = null;
        private EventHandler buttonNameChanged = null;

        private EventHandler activeFixedChanged = null;
        private EventHandler activeChanged = null;
    }
}
