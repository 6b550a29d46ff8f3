/*
 * Base class for action handlers that share one static Control, set through SetForm, for
 * dispatching actions and making UI-thread calls. Proc forwards to the subclass's InternalProc,
 * and the hooks Initialize, LoginSuccess and Logout do nothing unless overridden. The Call helpers
 * wrap their data in ActionEventArgs with a new UxBarItem and pass it to ActionManager.ActionProc
 * together with the shared control. GetValue turns a tag into a list of strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraBars;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Data.Info;
using System.Reflection;

namespace Dorverix.CafeMessenger.Manager
{
    /// <summary>
    /// 기본 액션처리 객체
    /// </summary>
    abstract class BaseActionHandler : IActionHandler
    {
        /// <summary>
        /// Static, so it is shared by every subclass and holds whichever control the most recent
        /// SetForm call passed.
        /// </summary>
        protected static Control control;
        protected static CafeCommand Command
        {
            get
            {
                return SystemLoader.CafeCommand;
            }
        }
        protected static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }
        /// <summary>
        /// Matches on the runtime type's short name, so tag must not be null. A UserInfo array is
        /// read through item.BindingInfo: DestType DataRow takes the named column from each row,
        /// skipping DBNull, and Property reads a property of that name, skipping missing properties
        /// and null or empty values. A string becomes one entry and a string array is copied whole;
        /// any other type or binding gives an empty array.
        /// </summary>
        protected static string[] GetValue(UxBarItem item, object tag)
        {
            List<string> list = new List<string>();
            Type type = tag.GetType();
            if ((type.Name == "UserInfo[]"))
            {
                UserInfo[] infos = (UserInfo[])tag;
                if (((item.BindingInfo != null)
                            && (string.Compare(item.BindingInfo.DestType, "DataRow", true) == 0)))
                {
                    foreach (UserInfo info in infos)
                    {
                        if (!info.Row.IsNull(item.BindingInfo.ColumnName))
                        {
                            // Column values are cast to string, so a bound column holding another
                            // type throws.
                            list.Add(((string)(info.Row[item.BindingInfo.ColumnName])));
                        }
                    }
                }
                else if (((item.BindingInfo != null)
                            && (string.Compare(item.BindingInfo.DestType, "Property", true) == 0)))
                {
                    foreach (UserInfo info2 in infos)
                    {
                        type = info2.GetType();
                        PropertyInfo pi = type.GetProperty(item.BindingInfo.ColumnName);
                        if ((pi != null))
                        {
                            string value = ((string)(pi.GetValue(info2, null)));
                            if ((string.IsNullOrEmpty(value) == false))
                            {
                                list.Add(value);
                            }
                        }
                    }
                }
            }
            else
            {
                if ((string.Compare(type.Name, typeof(string).Name) == 0))
                {
                    list.Add(((string)(tag)));
                }
                else if ((string.Compare(type.Name, typeof(string[]).Name) == 0))
                {
                    string[] strs = (tag as string[]);
                    list.AddRange(strs);
                }
            }
            return list.ToArray();
        }
        public static void CallPlaySound(string source, string fileName)
        {
            UxBarItem item = new UxBarItem("control", source, "play_sound");
            ActionEventArgs args = new ActionEventArgs(control, null, item, fileName);
            ActionManager.ActionProc(control, args);
        }
        public static void CallOpenBrowser(string source, string url, string param)
        {
            UxBarItem item = new UxBarItem("control", source, "open_browser");
            ActionEventArgs args = new ActionEventArgs(control, null, item, new string[] {
                    url,
                    param});
            ActionManager.ActionProc(control, args);
        }
        protected static void CallUnifiedBox(string source, string target)
        {
            UxBarItem item = new UxBarItem("control", source, "unifiedbox");
            ActionEventArgs args = new ActionEventArgs(control, null, item, target);
            ActionManager.ActionProc(control, args);
        }
        protected static List<Form> ActiveWindowList = new List<Form>();
        public virtual void Initialize()
        {
        }
        public virtual void LoginSuccess()
        {
        }
        public virtual void Logout()
        {
        }
        public void SetForm(Control control, object[] dests)
        {
            // Setting the shared field here changes the target for all handlers before the
            // subclass hook runs.
            BaseActionHandler.control = control;
            InternalSetForm(dests);
        }
        protected virtual void InternalSetForm(object[] dests)
        {
        }
        protected abstract void InternalProc(object sender, ActionEventArgs e);
        public void Proc(object sender, ActionEventArgs e)
        {
            InternalProc(sender, e);
        }
        public IAsyncResult BeginInvoke(Delegate method, params object[] args)
        {
            // Returns null when no control was set or it has been disposed, so callers must check
            // the result; otherwise Control.BeginInvoke queues the delegate on the control's
            // thread.
            if ((control == null))
            {
                return null;
            }
            else
            {
                if (control.IsDisposed)
                {
                    return null;
                }
                else
                {
                    IAsyncResult result = control.BeginInvoke(method, args);
                    return result;
                }
            }
        }
    }
}
