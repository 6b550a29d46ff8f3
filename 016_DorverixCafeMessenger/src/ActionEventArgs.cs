/*
 * Carries one UI action request (the control that owns it, the raw sender, the bar item describing
 * it and an optional tag) so handlers can read the action name and mark it handled.
 */
using System;

using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger
{
    class ActionEventArgs : EventArgs
    {
        public Control Owner { get; private set; }

        public object Source { get; private set; }
        public UxBarItem BarItem { get; private set; }
        public String Action { get { return BarItem.Action; } }
        public Object Tag { get; private set; }

        public Boolean Handled { get; set; }
        public ActionEventArgs(Control owner, object source, UxBarItem item, object tag)
        {
            Owner = owner;

            Source = source;
            BarItem = item;
            Tag = tag;
        }

        public ActionEventArgs(Control owner, object source, UxBarItem item)
            : this(owner, source, item, null)
        {
        }

        public ActionEventArgs(Control owner, object source, String action)
            : this(owner, source, action, null)
        {
        }

        /// <summary>
        /// A bare action string is wrapped in a new UxBarItem built from "control" and the source's
        /// formatted text, so Action always comes from BarItem; a null source formats to an empty
        /// string.
        /// </summary>
        public ActionEventArgs(Control owner, object source, String action, object tag)
            : this(owner, source, new UxBarItem("control", String.Format("{0}",source), action), tag )
        {
        }
    }
}
