/*
 * Fans UI actions and session events out to a fixed list of handlers, created once in the static
 * constructor and each initialized right after the list is built. Login, logout and form
 * registration are forwarded to every handler in list order. Each action is logged and then posted
 * to every handler through that handler's own BeginInvoke.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Manager
{
    class ActionManager
    {
        public const string Act_File_Attatch = "attach_add";

        static private Control form;
        static private List<IActionHandler> handlers;

        private delegate void ActionHandler(object sender, ActionEventArgs e);

        static public bool IsForceCloseMdoe { get; set; }

        static ActionManager()
        {
            handlers = new List<IActionHandler>();

            handlers.Add(new CommonActionHandler());
            handlers.Add(new MessengerActionHandler());
            handlers.Add(new ChattingActionHandler());
            handlers.Add(new PhoneActionHandler());
            handlers.Add(new NotifyActionHandler());
            handlers.Add(new RemoteActionHandler());

            foreach (var h in handlers)
            {
                h.Initialize();
            }
        }

        static public void LoginSuccess()
        {
            foreach (var h in handlers)
            {
                h.LoginSuccess();
            }
        }

        static public void Logout()
        {
           foreach (var h in handlers)
            {
                h.Logout();
            }
        }
       
        /// <summary>
        /// The form is kept in a static field, and each handler receives it together with the same
        /// dests array.
        /// </summary>
        static public void SetForm(Control form, Object[] dests)
        {
            ActionManager.form = form;

            foreach (var h in handlers)
            {
                h.SetForm(form, dests);
            } 
        }

        static public void ActionProc(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO(String.Format("[{0}] Form : {1} / Action : {2}", "ActionManager.ActionProc", e.Owner == null ? "Owner Is Null" : e.Owner.Name,e.Action));

            foreach (var h in handlers)
            {
                // Every handler is given the same sender and the same ActionEventArgs instance,
                // whether or not another handler claims the action; a Handled flag set by one is
                // seen by any handler that reads it afterwards.
                h.BeginInvoke(new EventHandler<ActionEventArgs>(h.Proc), new object[] { sender, e });
            }
        }
    }
}
