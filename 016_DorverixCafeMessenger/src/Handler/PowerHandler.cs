/*
 * Applies permission rules to toolbar and menu items and to skin controls by setting their Enabled
 * and Visible or Visibility properties. Each item is reached through reflection, and its Tag must
 * hold a UxBarItem whose Auth text lists comma-separated keywords. Each keyword is evaluated
 * against the signed-in user's status and rights in MyInfo.Instance. With inherits true, items
 * that are already disabled or hidden are left alone, and names listed in paramEx flip that
 * setting for the matching item only. Bar sub-menus are walked recursively, and every linked item
 * inside is handled the same way.
 */
using System;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using DevExpress.XtraBars;
using Dorverix.Windows.Forms;
using System.Reflection;

namespace Dorverix.CafeMessenger.Handler
{
    /// <summary>
    /// Cafe Messenger에서 권한을 검사해 주는 클래스
    /// </summary>
    /// <remarks>PowerCheck를 호출하면 자동으로 BarItem의 Top 권한 Tag를 확인하여 사용여부를 설정한다.. 
    /// 사용권한은 Enabled(가능), Visible(보이기) 로 동작한다.</remarks>
    internal class PowerHandler
    {
        /// <summary>
        /// 지정된 개체 권한을 설정한다. 변수로 넘어온 개체만 프로세스한다.
        /// </summary>
        /// <param name="items">설정할 객체 모음</param>
        /// <param name="inherits">하위개체 권한검사 여부.</param>
        internal static void PowerCheck(BarItemLinkCollection items, bool inherits)
        {
            foreach (BarItemLink link in items)
            {
                // With no exception list, every link uses the given inherits.
                PowerHandler.InternalPowerCheck(link, inherits, null);
            }
        }

        /// <summary>
        /// 지정된 개체 권한을 설정한다. 변수로 넘어온 개체만 프로세스한다.
        /// </summary>
        /// <param name="items">설정할 객체 모음</param>
        /// <param name="inherits">하위개체 권한검사 여부.</param>
        /// <param name="paramEx">예외로할 객체 명</param>
        /// <remarks>inherits 속성 설정에 따라 객체를 제외할지 처리할지를 결정한다.</remarks>
        internal static void PowerCheck(BarItemLinkCollection items, bool inherits, string[] paramEx)
        {
            foreach (BarItemLink link in items)
            {
                PowerHandler.InternalPowerCheck(link, inherits, paramEx);
            }
        }

        /// <summary>
        /// 지정된 개체 권한을 설정한다. 변수로 넘어온 개체만 프로세스한다.
        /// </summary>
        /// <param name="items">설정할 객체 모음</param>
        /// <param name="inherits">하위개체 권한검사 여부.</param>
        internal static void PowerCheck(SkinInCollection items, bool inherits)
        {
            foreach (SkinInControl item in items)
            {
                PowerHandler.InternalPowerCheck(item, inherits);
            }
        }

        /// <summary>
        /// 지정된 개체 권한을 설정한다. 변수로 넘어온 개체만 프로세스한다.
        /// </summary>
        /// <param name="items">설정할 객체 모음</param>
        /// <param name="inherits">하위개체 권한검사 여부.</param>
        /// <param name="paramEx">예외로할 객체 명</param>
        internal static void PowerCheck(SkinInCollection items, bool inherits, string[] paramEx)
        {
            foreach (SkinInControl item in items)
            {
                // Names in paramEx are matched ignoring case and invert inherits for this control
                // only; a fresh copy is taken for each item, so the next item starts from the
                // original value.
                bool localinherits = inherits;
                if (paramEx != null)
                {
                    foreach (string param in paramEx)
                    {
                        if (string.Compare(item.Name, param, true) == 0)
                        {
                            localinherits = !localinherits;
                            break;
                        }
                    }
                }
                PowerHandler.InternalPowerCheck(item, localinherits);
            }
        }

        /// <summary>
        /// Handles one link and, for a BarSubItem, each link inside it.
        /// </summary>
        private static void InternalPowerCheck(BarItemLink item, bool inherits, string[] paramEx)
        {
            bool localinherits = inherits;
            if (paramEx != null)
            {
                foreach (string param in paramEx)
                {
                    if (string.Compare(item.Item.Name, param, true) == 0)
                    {
                        localinherits = !localinherits;
                        break;
                    }
                }
            }

            PowerHandler.SetItemPower(item.Item, localinherits);
            // Children of a sub-menu are checked even when the parent item returned early. They
            // receive the caller's inherits and paramEx, not the flipped value, so each child is
            // matched against paramEx by its own name.
            if (item.Item is BarSubItem)
            {
                foreach (BarItemLink subLink in ((BarSubItem)item.Item).ItemLinks)
                {
                    PowerHandler.InternalPowerCheck(subLink, inherits, paramEx);
                }
            }
        }

        private static void InternalPowerCheck(SkinInControl item, bool inherits)
        {
            PowerHandler.SetItemPower(item, inherits);
        }

        private static void SetItemPower(object item, bool inherits)
        {
            // Items without an Enabled property are not touched at all.
            PropertyInfo piEnable = item.GetType().GetProperty("Enabled");
            if (piEnable == null)
            {
                return;
            }

            // With inherits, an item that is already disabled keeps all its current settings.
            if (inherits == true && (bool)piEnable.GetValue(item, null) == false)
            {
                return;
            }

            PropertyInfo piVisible = item.GetType().GetProperty("Visible");
            PropertyInfo piVisibility = item.GetType().GetProperty("Visibility");
            // With inherits, an item must expose Visible or Visibility and must currently be
            // shown; a false Visible or a Visibility of Never leaves it as it is.
            if (inherits == true)
            {
                if (piVisible == null && piVisibility == null)
                {
                    return;
                }

                if (piVisible != null && (bool)piVisible.GetValue(item, null) == false)
                {
                    return;
                }

                if (piVisibility != null && (BarItemVisibility)piVisibility.GetValue(item, null) == BarItemVisibility.Never)
                {
                    return;
                }
            }

            PropertyInfo piTag = item.GetType().GetProperty("Tag");
            if (piTag == null)
            {
                return;
            }
            
            // Items whose Tag is not a UxBarItem, or whose Auth is empty, keep their current
            // state.
            UxBarItem uxItem = piTag.GetValue(item, null) as UxBarItem;
            if (uxItem == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(uxItem.Auth))
            {
                return;
            }

            
            string[] barConds = uxItem.Auth.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // Both start true, and each keyword overwrites them rather than combining with them.
            // For "sms,online" with Sms allowed, usable ends up as the online state while visible
            // stays as sms set it.
            bool usable = true;
            bool visible = true;

            foreach (string cond in barConds)
            {
                // Once both are false the rest is skipped, so for "sms,online" with Sms denied the
                // item stays disabled and hidden.
                if (visible == false && usable == false)
                {
                    break;
                }

                // With no signed-in ID the item is disabled and the loop ends; visible keeps its
                // last value, which is true if this is the first keyword.
                if (string.IsNullOrEmpty(MyInfo.Instance.ID))
                {
                    usable = false;
                    break;
                }

                string c = cond.ToLower();
                switch (c)
                {
                    case "login":
                        {
                            StatusInfo si = ClientUtils.GetStatusInfo(MyInfo.Instance.Status);
                            // Invisible and MobileOnline count as logged in even if the status
                            // entry does not report online.
                            if (MyInfo.Instance.Status == StatusType.Invisible || MyInfo.Instance.Status == StatusType.MobileOnline)
                            {
                                usable = true;
                            }
                            else
                            {
                                // Other statuses use the IsOnline flag of the status entry from
                                // ClientUtils.
                                usable = si.IsOnline;
                            }
                        }
                        break;

                    case "online":
                        {
                            StatusInfo si = ClientUtils.GetStatusInfo(MyInfo.Instance.Status);
                            usable = si.IsOnline;
                        }
                        break;

                    case "phone":
                        // Needs an active phone and outbound call rights; visibility is not
                        // changed.
                        usable = MyInfo.Instance.IsPhoneActive ? MyInfo.Instance.Auth.CallOutbound : false;
                        break;

                    case "call":
                        // Usable follows the phone state while visibility follows outbound call
                        // rights, so the item can be shown but disabled.
                        usable = MyInfo.Instance.IsPhoneActive;
                        visible = MyInfo.Instance.Auth.CallOutbound;
                        break;

                    case "tel_auth":
                        usable = MyInfo.Instance.Auth.CallOutbound;
                        visible = usable;
                        break;

                    case "sms":
                        usable = MyInfo.Instance.Auth.Sms;
                        visible = usable;
                        break;

                    case "mms":
                        // MMS also needs SMS rights; without MMS support it is off.
                        usable = MyInfo.Instance.Auth.SupportMMS ? MyInfo.Instance.Auth.Sms : false;
                        visible = usable;
                        break;

                    case "namecard":
                        usable = MyInfo.Instance.Auth.UseNameCard ? MyInfo.Instance.Auth.Sms : false;
                        visible = usable;
                        break;

                    case "audit":
                        // Any audit level other than Unauthorize grants access.
                        usable = MyInfo.Instance.Auth.Audit != Auth_Audit.Unauthorize;
                        visible = usable;
                        break;

                    case "dept_man":
                        usable = MyInfo.Instance.Auth.GroupManager;
                        visible = usable;
                        break;

                    case "snd_broadcast":
                        usable = MyInfo.Instance.Auth.VoiceBroadcast;
                        visible = usable;
                        break;

                    case "contack_import":
                        usable = MyInfo.Instance.Auth.ContactImport;
                        visible = usable;
                        break;

                    case "contack_export":
                        usable = MyInfo.Instance.Auth.ContactExport;
                        visible = usable;
                        break;

                    case "voice_rec":
                        // Automatic and Manual recording enable the item; a value not listed here
                        // leaves usable as the previous keyword set it.
                        switch (MyInfo.Instance.Auth.VoiceRecord)
                        {
                            case Auth_VoiceRecord.Unauthorize:
                                usable = false;
                                break;
                            case Auth_VoiceRecord.Automatic:
                            case Auth_VoiceRecord.Manual:
                                usable = true;
                                break;
                        }
                        visible = usable;
                        break;

                    case "voice_rec_none_ment":
                        // Only Manual recording enables this one.
                        switch (MyInfo.Instance.Auth.VoiceRecord)
                        {
                            case Auth_VoiceRecord.Unauthorize:
                            case Auth_VoiceRecord.Automatic:
                                usable = false;
                                break;
                            case Auth_VoiceRecord.Manual:
                                usable = true;
                                break;
                        }
                        visible = usable;
                        break;

                    case "remote":
                        usable = MyInfo.Instance.Auth.Remote;
                        visible = usable;
                        break;

                    case "screen_share":
                        usable = MyInfo.Instance.Auth.ScreenShare;
                        visible = usable;
                        break;

                    case "message":
                        usable = MyInfo.Instance.Auth.Message;
                        visible = usable;
                        break;

                    case "user_info":
                        usable = MyInfo.Instance.Auth.ShowUserInfo;
                        visible = usable;
                        break;

                    case "chatting":
                        usable = MyInfo.Instance.Auth.Chat;
                        visible = usable;
                        break;

                    // Both keywords depend on the organization right.
                    case "user_join":
                    case "buddy_add":
                        usable = MyInfo.Instance.Auth.Organization;
                        visible = usable;
                        break;

                    case "chat_tel":
                        // Enabled when either chat rights or outbound call rights are granted.
                        usable = MyInfo.Instance.Auth.Chat ? true : MyInfo.Instance.Auth.CallOutbound;
                        visible = usable;
                        break;

                    default:
                        // Unknown keywords are only logged and leave usable and visible unchanged.
                        LogUtil.DLog.INFO("PowerHandler.SetBarItemPower: Condition: {0}", cond);
                        break;
                }
            }

            // Enabled is always written once the checks above pass.
            piEnable.SetValue(item, usable, null);

            // Visible takes priority; for Visibility, the flag maps to Always or Never.
            if (piVisible != null)
            {
                piVisible.SetValue(item, visible, null);
            }
            else if (piVisibility != null)
            {
                piVisibility.SetValue(item, visible ? BarItemVisibility.Always : BarItemVisibility.Never, null);
            }
        }
    }
}
