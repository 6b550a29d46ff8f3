/*
 * Keeps the messenger client's shared, lazily built display settings and provides small UI and
 * formatting helpers. View types, custom view items, status maps and search types are read from
 * Localizer strings on first access and cached in static fields. The cached lists are handed out
 * as copies. Setting UserDisplayType or CustomViewItem rebuilds the matching selection list and
 * then raises its change event, and GetUserDisplayString reads those selections to build a user's
 * display text from a DataRow. The remaining helpers are stateless: sender and document names,
 * phone numbers, font strings, dialogs, window flashing and tree styles.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using Dorverix.Drawing;
using Dorverix.Windows;
using Dorverix.Windows.Forms;
using Dorverix.Windows.WM;
using Dorverix.Data;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger
{
    internal sealed class ClientUtils
    {
        #region Initialize


        public const string LauncherName = "CafeMessenger.Launcher.exe";
        internal const int CompanyGroupValue = 1;
        internal const int PersonalGroupValue = 2;
        internal const int MyChatGroupValue = 3;
        internal const int OpenUcGroupValue = 1000000;


        /// <summary>
        /// Filled only by LoadStatusItem, which StatusList calls while the map is empty. Until then
        /// GetStatusInfo answers every code with its fallback.
        /// </summary>
        static Dictionary<StatusType, StatusInfo> statusDic = new Dictionary<StatusType, StatusInfo>();
        static Dictionary<PhoneStatusType, PhoneStatusInfo> phoneStatusDic = new Dictionary<PhoneStatusType, PhoneStatusInfo>();
        /// <summary>
        /// Runs once, before the first use of any static member, so Localizer must be usable by
        /// then.
        /// </summary>
        static ClientUtils()
        {
            LoadColorTheme();
        }
        #endregion
        #region Event Method
        public static event EventHandler UserDisplayTypeChanged;
        public static event EventHandler CustomViewItemChanged;
        
        /// <summary>
        /// Loaded on first read. Each read returns a new array, so callers can't change the cached
        /// list. If the localized list is empty, the cached list stays empty but not null, and it
        /// isn't loaded again.
        /// </summary>
        public static ViewTypeInfo[] ViewTypeList
        {
            get
            {
                if (viewTypeList == null)
                {
                    LoadViewType();
                }
                return viewTypeList.ToArray();
            }
        }
        
        public static ViewTypeInfo[] CustomViewItemList
        {
            get
            {
                if (customViewItemList == null)
                {
                    LoadCustomViewItem();
                }
                return customViewItemList.ToArray();
            }
        }
        public static event EventHandler TreeStyleChanged;
        
        /// <summary>
        /// Stays null until TreeStyle is set, for example by LoadCurrentTreeStyle. GetTreeStyleInfo
        /// returns null while it is null.
        /// </summary>
        static DecoTreeInfoCollection treeStyle = null;

        static List<ViewTypeInfo> viewTypeList = null;
        static List<ViewTypeInfo> customViewItemList = null;
        /// <summary>
        /// Comma-separated view type names, or the value "custom". In that case
        /// GetUserDisplayString switches to the custom item list.
        /// </summary>
        static string userDisplayType = null;
        static string customViewItem = null;
        /// <summary>
        /// Built from userDisplayType by CreateSelectedUserDisplayTypeList. The list holds the same
        /// ViewTypeInfo objects as viewTypeList, not copies.
        /// </summary>
        static List<ViewTypeInfo> userDisplayTypeList = null;
        static List<ViewTypeInfo> customUserDisplayList = null;
        #endregion
        #region Property
        public static string UserDisplayType
        {
            get { return userDisplayType; }
            // The comparison is ordinal and treats null as equal only to null. Assigning the
            // current value does nothing and raises no event. Handlers run after the selection
            // list has been rebuilt, so they can read GetUserDisplayTypeList at once.
            set
            {
                if (string.Compare(userDisplayType, value) == 0)
                    return;

                userDisplayType = value;

                CreateSelectedUserDisplayTypeList();

                if (UserDisplayTypeChanged != null)
                {
                    UserDisplayTypeChanged(null, EventArgs.Empty); 
                }
            }
        }
        public static string CustomViewItem
        {
            get { return customViewItem; }
            // Same order as UserDisplayType: store the value, rebuild customUserDisplayList, then
            // raise CustomViewItemChanged with a null sender.
            set
            {
                if (string.Compare(customViewItem, value) == 0)
                    return;

                customViewItem = value;

                CreateSelectedCustomViewItemList();

                if (CustomViewItemChanged != null)
                {
                    CustomViewItemChanged(null, EventArgs.Empty);
                }
            }
        }
        
        public static StatusInfo[] StatusList
        {
            get
            {
                // A count of zero is the "not loaded" signal, so an empty map reloads on every
                // read.
                if (statusDic.Count == 0)
                {
                    LoadStatusItem();
                }
                StatusInfo[] arr = new StatusInfo[statusDic.Count];
                statusDic.Values.CopyTo(arr, 0);
                return arr;
            }
        }
        
        public static PhoneStatusInfo[] PhoneStatusList
        {
            get
            {
                if (phoneStatusDic.Count == 0)
                {
                    LoadPhoneStatusItem();
                }
                PhoneStatusInfo[] arr = new PhoneStatusInfo[phoneStatusDic.Count];
                phoneStatusDic.Values.CopyTo(arr, 0);
                return arr;
            }
        }
        
        public static DecoTreeInfoCollection TreeStyle
        {
            get { return ClientUtils.treeStyle; }
            // The check compares references, so a newly read collection with the same content
            // still counts as a change and raises TreeStyleChanged. The sender is a new
            // ClientUtils instance, not null.
            set
            {
                if (ClientUtils.treeStyle == value)
                    return;

                ClientUtils.treeStyle = value;
                if (TreeStyleChanged != null)
                {
                    TreeStyleChanged(new ClientUtils(), EventArgs.Empty);
                }
            }
        }

        #endregion

        /// <summary>
        /// The fixed tab names map to their group types. Any other name must match a GroupType
        /// member exactly, case included. A failed parse, including a null name, is logged, and the
        /// method returns GroupType.NULL.
        /// </summary>
        internal static GroupType GetGroupType(string tabName)
        {
            GroupType type = GroupType.NULL;

            switch (tabName)
            {
                case "buddy_list":
                    {
                        type = GroupType.RecentFile;
                        break;
                    }
                case "company":
                    {
                        type = GroupType.Company;
                        break;
                    }
                case "personal_address":
                    {
                        type = GroupType.PersonalAddress;
                        break;
                    }
                case "mygroup":
                    {
                        type = GroupType.MyGroup;
                        break;
                    }
                default:
                    {
                        try
                        {
                            type = (GroupType)Enum.Parse(typeof(GroupType), tabName);
                        }
                        catch (Exception e)
                        {
                            LogUtil.ERROR("[ClientUtils.GetGroupType] GroupType Parse Error!!!  Name : {0}  Ex:{1}", tabName, e);
                        }
                        break;
                    }
            }
            return type;
        }
        internal static DialogResult ShowMessage(IWin32Window owner, string msg, string caption)
        {
            return ShowMessage(owner, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }
        
        internal static DialogResult ShowMessage(IWin32Window owner, string msg, string caption, MessageBoxIcon msgBoxIcon)
        {

            return ShowMessage(owner, msg, caption, MessageBoxButtons.OK, msgBoxIcon);
        }
        
        /// <summary>
        /// All the overloads end here. The other two use an OK button and, unless an icon is given,
        /// no icon.
        /// </summary>
        internal static DialogResult ShowMessage(IWin32Window owner, string msg, string caption, MessageBoxButtons msgButtons, MessageBoxIcon msgBoxIcon)
        {
            return XtraMessageBox.Show(owner, msg, caption, msgButtons, msgBoxIcon);
        }
        
        /// <summary>
        /// The localized name is parsed case-insensitively. A value that isn't an ImeMode name
        /// throws. An empty value gives Alpha.
        /// </summary>
        internal static ImeMode GetDefaultImeMode()
        {
            string modeString = Localizer.GetString(StringID.DefaultImeMode);
            if (!string.IsNullOrEmpty(modeString))
                return (ImeMode)Enum.Parse(typeof(ImeMode), modeString, true);

            return ImeMode.Alpha;
        }
        /// <summary>
        /// Color_Theme_List holds comma-separated Localizer keys. Each key's value is parsed with
        /// ColorThemeInfo.FromString. An empty list string returns before DefaultColorTheme is
        /// applied.
        /// </summary>
        internal static void LoadColorTheme()
        {
            string colorList = Localizer.GetString(StringID.Color_Theme_List);
            if (string.IsNullOrEmpty(colorList))
                return;

            string[] arr = colorList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length > 0)
            {
                List<ColorThemeInfo> list = new List<ColorThemeInfo>();
                foreach (string sKey in arr)
                {
                    string value = Localizer.GetString(sKey.Trim());
                    // Keys whose value is blank are skipped. If every key is blank, the theme list
                    // in SkinUtil is left as it was.
                    if (!string.IsNullOrEmpty(value.Trim()))
                    {
                        ColorThemeInfo info = ColorThemeInfo.FromString(value);
                        list.Add(info);
                    }
                }
                if (list.Count > 0)
                {
                    SkinUtil.SetColorThemeInfoList(list.ToArray());
                }
            }
            SkinUtil.ColorThemeVer5 = Localizer.GetString(StringID.DefaultColorTheme);
        }
        #region User Display TypeList
        /// <summary>
        /// Lazily builds the selection from the current UserDisplayType. Callers get a copy.
        /// </summary>
        internal static ViewTypeInfo[] GetUserDisplayTypeList()
        {
            if (userDisplayTypeList == null)
            {
                CreateSelectedUserDisplayTypeList();
            }
            return userDisplayTypeList.ToArray();
        }
        internal static ViewTypeInfo[] GetCustomUserDisplayList()
        {
            if (customUserDisplayList == null)
            {
                CreateSelectedCustomViewItemList();
            }
            return customUserDisplayList.ToArray();
        }
        
        private static void CreateSelectedUserDisplayTypeList()
        {
            if (userDisplayTypeList == null)
            {
                userDisplayTypeList = new List<ViewTypeInfo>();
            }
            else
            {
                userDisplayTypeList.Clear();
            }
            // An empty UserDisplayType leaves the list cleared. GetUserDisplayTypeList reaches
            // here on first use and splits the current value. Names are trimmed and blank entries
            // dropped. Output order follows the names, not ViewTypeList. Unknown names are
            // skipped, and a repeated name is added twice.
            if (string.IsNullOrEmpty(userDisplayType))
                return;

            string[] names = userDisplayType.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string sName in names)
            {
                if (!string.IsNullOrEmpty(sName.Trim()))
                {
                    foreach (ViewTypeInfo info in ViewTypeList)
                    {
                        if (string.Equals(sName.Trim(), info.Name))
                        {
                            userDisplayTypeList.Add(info);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works like CreateSelectedUserDisplayTypeList, but it matches names against
        /// customViewItemList, which it loads here if no load has happened yet.
        /// </summary>
        private static void CreateSelectedCustomViewItemList()
        {
            if (customViewItemList == null)
            {
                LoadCustomViewItem();
            }
            if (customUserDisplayList == null)
            {
                customUserDisplayList = new List<ViewTypeInfo>();
            }
            else
            {
                customUserDisplayList.Clear();
            }
            if (string.IsNullOrEmpty(customViewItem))
                return;

            string[] names = customViewItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string sName in names)
            {
                if (!string.IsNullOrEmpty(sName.Trim()))
                {
                    foreach (ViewTypeInfo info in customViewItemList)
                    {
                        if (string.Equals(sName.Trim(), info.Name))
                        {
                            customUserDisplayList.Add(info);
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region User DisplayString
        public static string GetUserDisplayString(DataRow row)
        {
            return GetUserDisplayString(GetUserDisplayTypeList(), row);
        }
        /// <summary>
        /// Returns empty for an inactive row. When UserDisplayType is "custom", the infos argument
        /// is ignored and the custom selection is joined with the localized separator. Otherwise
        /// each info's value is appended with no separator. For example, values "A" and "(B)" give
        /// "A(B)".
        /// </summary>
        public static string GetUserDisplayString(ViewTypeInfo[] infos, DataRow row)
        {
            if (!row.DataRowIsActive())
                return string.Empty;

            if (string.Equals(UserDisplayType, "custom"))
            {
                return GetCustomUserDisplayString(GetCustomUserDisplayList(), row);
            }
            if (infos == null)
                return string.Empty;

            if (infos.Length == 0)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            Array.ForEach(infos, delegate(ViewTypeInfo info)
            {
                sb.Append(info.GetValue(row));
            });
            return sb.ToString();
        }
        #endregion

        #region StatusProperty

        /// <summary>
        /// A missing code gets a new StatusInfo built for RemovedCafeUser on each call, so the
        /// result isn't the cached instance.
        /// </summary>
        internal static StatusInfo GetStatusInfo(StatusType code)
        {
            if(statusDic.ContainsKey(code))
                return statusDic[code];


            return new StatusInfo( StatusType.RemovedCafeUser);
        }
        /// <summary>
        /// An unknown code falls back to a new PhoneStatusInfo for NA.
        /// </summary>
        internal static PhoneStatusInfo GetPhoneStatusInfo(PhoneStatusType code)
        {
            if (phoneStatusDic.ContainsKey(code))
                return phoneStatusDic[code];

            return new PhoneStatusInfo(PhoneStatusType.NA);
        }
        #endregion
        #region CustomUserDisplayString
        public static string GetCustomUserDisplayString(DataRow row)
        {
            return GetCustomUserDisplayString(GetCustomUserDisplayList(), row);
        }
        public static string GetCustomUserDisplayString(ViewTypeInfo[] infos, DataRow row)
        {
            string sSeperator = Localizer.GetString(StringID.Cust_ViewItem_Seperator);
            return GetCustomUserDisplayString(infos, row, sSeperator);
        }
        /// <summary>
        /// Values are joined with the separator, and empty values are kept. With separator " / "
        /// and values "A", "", "C", the result is "A /  / C".
        /// </summary>
        public static string GetCustomUserDisplayString(ViewTypeInfo[] infos, DataRow row, string seperator)
        {
            if (infos == null)
                return string.Empty;

            if (infos.Length == 0)
                return string.Empty;

            List<string> arr = new List<string>();

            Array.ForEach(infos, delegate(ViewTypeInfo info)
            {
                // The userid item is rebuilt as a copy so the cached info shared through
                // customViewItemList is never changed. Only the copy's uID element is made static
                // and given this row's origin user id.
                if (string.Compare(info.Name, "userid") == 0)
                {
                    ViewTypeInfo copyInfo = new ViewTypeInfo();
                    copyInfo.Caption = info.Caption;
                    copyInfo.Name = info.Name;
                    copyInfo.IsMaskedFalg = info.IsMaskedFalg;
                    foreach (var item in info.Items)
                    {
                        var copyItem = new ViewTypeInfo.Element();
                        copyItem.EmptyValue = item.EmptyValue;
                        copyItem.Format = item.Format;
                        copyItem.FormatProc = item.FormatProc;
                        copyItem.Name = item.Name;
                        copyItem.No = item.No;
                        copyItem.Postfix = item.Postfix;
                        copyItem.Prefix = item.Prefix;
                        copyItem.Type = item.Type;
                        copyItem.Value = item.Value;

                        if (string.Compare(item.Name, "uID") == 0)
                        {
                            copyItem.IsStatic = true;
                            copyItem.Value = UserTable.GetOriginUserId(row);
                        }
                        copyInfo.Items.Add(copyItem);
                    }
                    arr.Add(copyInfo.GetValue(row));
                }
                else
                {
                    arr.Add(info.GetValue(row));
                }
            });
            return string.Join(seperator, arr.ToArray());
        }
        #endregion

        #region ModeList - ViewType, CustomViewItem, Status, PhoneStatus
        /// <summary>
        /// Clears and refills the list in place. Arrays returned earlier keep the old items, and
        /// userDisplayTypeList still points at the old ViewTypeInfo objects until it is rebuilt.
        /// </summary>
        internal static void LoadViewType()
        {
            if (viewTypeList == null)
            {
                viewTypeList = new List<ViewTypeInfo>();
            }
            else
            {
                viewTypeList.Clear();
            }

            string viewItemList = Localizer.GetString(StringID.SchTbar_ViewType_View);
            if (string.IsNullOrEmpty(viewItemList))
                return;

            string[] arr = viewItemList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // Each entry is itself a Localizer key. Its value is parsed by
            // ViewTypeInfo.FromString, and null results are dropped, so the list can be shorter
            // than the key list.
            Array.ForEach(arr, delegate(string name)
            {
                ViewTypeInfo info = ViewTypeInfo.FromString(Localizer.GetString(name.Trim()));
                if (info != null)
                {
                    viewTypeList.Add(info);
                }
            });
        }
        /// <summary>
        /// Same scheme as LoadViewType, with the Cust_ViewItem_List key list.
        /// </summary>
        internal static void LoadCustomViewItem()
        {
            if (customViewItemList == null)
            {
                customViewItemList = new List<ViewTypeInfo>();
            }
            else
            {
                customViewItemList.Clear();
            }
            string viewItemList = Localizer.GetString(StringID.Cust_ViewItem_List);
            if (string.IsNullOrEmpty(viewItemList))
                return;
            string[] arr = viewItemList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            Array.ForEach(arr, delegate(string name)
            {
                ViewTypeInfo info = ViewTypeInfo.FromString(Localizer.GetString(name.Trim()));
                if (info != null)
                {
                    customViewItemList.Add(info);
                }
            });
        }
        /// <summary>
        /// Adds one StatusInfo for every StatusType value. The dictionary is cleared first, so Add
        /// can't meet a duplicate key from an earlier load.
        /// </summary>
        internal static void LoadStatusItem()
        {
            lock (statusDic)
            {
                statusDic.Clear();
            
                Array.ForEach(Enum.GetValues(typeof(StatusType)) as StatusType[], delegate(StatusType status)
                {
                    statusDic.Add(status, new StatusInfo(status));
                });
            }
        }
        /// <summary>
        /// Same as LoadStatusItem, for each PhoneStatusType value.
        /// </summary>
        internal static void LoadPhoneStatusItem()
        {
            lock (phoneStatusDic)
            {
                phoneStatusDic.Clear();

                Array.ForEach(Enum.GetValues(typeof(PhoneStatusType)) as PhoneStatusType[], delegate(PhoneStatusType phoneStatus)
                {
                    phoneStatusDic.Add(phoneStatus, new PhoneStatusInfo(phoneStatus));
                });
            }
        }
        #endregion
        #region Load UserSearchType
        static List<ComboBoxValue<UserSearchType>> userSearchTypeList = null;
        
        public static ComboBoxValue<UserSearchType>[] UserSearchTypeList
        {
            get
            {
                if (userSearchTypeList == null)
                {
                    userSearchTypeList = LoadUserSearchTypeItem();
                }
                return userSearchTypeList.ToArray();
            }
        }
        
        /// <summary>
        /// Adds one entry for every UserSearchType except All, in enum value order, each labelled
        /// with its localized search type text.
        /// </summary>
        internal static List<ComboBoxValue<UserSearchType>> LoadUserSearchTypeItem()
        {
            List<ComboBoxValue<UserSearchType>> list = new List<ComboBoxValue<UserSearchType>>();
            
            foreach (UserSearchType type in Enum.GetValues(typeof(UserSearchType)))
            {
                if (type != UserSearchType.All)
                {
                    list.Add(new ComboBoxValue<UserSearchType>(Localizer.GetSearchTypeText(type), type));
                }
            }
            return list;
        }

        #endregion

        #region ConvertPhoneNumber
        
        /// <summary>
        /// CafeExUser numbers use the CoreUtils default conversion. All other user types use the
        /// full-mode conversion.
        /// </summary>
        public static string ConvertPhoneNumber(UserType userType, string number)
        {
            if (userType == UserType.CafeExUser)
                return CoreUtils.ConvertPhoneNumber(number);

            return ConvertPhoneNumberFullMode(number);
        }
        
        public static string ConvertPhoneNumberFullMode(string number)
        {
            // The flag starts as true. It becomes false only when CoreUtils.Prefix is '0' and the
            // number's second character isn't '0'. For example, "0012" keeps it true and "0212"
            // sets it false. Numbers shorter than two characters keep true.
            bool isKorea = true;
            if (CoreUtils.Prefix == '0' && number.Length >= 2)
            {
                if (number.Substring(1, 1) == "0")
                {
                    isKorea = true;
                }
                else
                {
                    isKorea = false;
                }
            }
            CoreUtils.PhoneType type = CoreUtils.PhoneType.LocalNo;
            return CoreUtils.ConvertPhoneNumber(number, isKorea, CoreUtils.Prefix, MobileNumDisplayType.Global, ref type);
        }
        #endregion

        #region Font <-> String
        
        /// <summary>
        /// Writes five comma-separated fields: name, size, style as int, unit as int and hex color.
        /// FontFromString reads the same layout.
        /// </summary>
        internal static string FontToString(Font font, Color foreColor)
        {
            return string.Join(",", new string[] { 
                font.Name, 
                font.Size.ToString(),
                ((int)font.Style).ToString(),
                ((int)font.Unit).ToString(),
                ColorUtil.ColorToHexString(foreColor) });
        }
        internal static Font FontFromString(string sFont, ref Color foreColor)
        {
            Font currentFont = null;
            // Any field count other than five, for example from a font name that contains a comma,
            // gives the default pixel font with the skin's window text color. A five-field string
            // with a bad number throws from the parse.
            string[] arrString = sFont.Split(new char[] { ',' });
            if (arrString != null && arrString.Length == 5)
            {
                currentFont = new Font(arrString[0], float.Parse(arrString[1]), (FontStyle)int.Parse(arrString[2]), (GraphicsUnit)int.Parse(arrString[3]));
                foreColor = ColorUtil.ColorFromHexString(arrString[4]);
            }
            else
            {
                currentFont = new Font(SkinUtil.DefaultFontName, 12, FontStyle.Regular, GraphicsUnit.Pixel);
                foreColor = SkinUtil.SkinColors.WindowText;
            }
            return currentFont;
        }
        #endregion

        /// <summary>
        /// A non-empty name is looked up by name. Otherwise the lookup uses the id carried in the
        /// event arguments.
        /// </summary>
        internal static void GetEmoticonInfoFromName(object sender, EmoticonEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Name))
            {
                EmoticonUtil.FromName(sender, e);
            }
            else
            {
                EmoticonUtil.FromId(sender, e);
            }
        }

        #region 저장 폴더 선택 관련

        
        /// <summary>
        /// Returns the chosen folder, or null if the dialog doesn't end with OK.
        /// </summary>
        public static string ShowDownloadFolderSelect(IWin32Window owner, string path)
        {
            string selectedPath = null;

            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = Localizer.GetString("Sid.Frm_DownFolder_Select");
            dialog.ShowNewFolderButton = true;
            dialog.SelectedPath = path;

            DialogResult result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                selectedPath = dialog.SelectedPath;
            }


            return selectedPath;
        }
        
        public static string ShowDownloadFolderSelect(IWin32Window owner, string path, string fileName)
        {
            string selectedPath = null;
            // The extension is taken from the last dot and includes the dot. For example,
            // "a.tar.gz" gives ".gz", and a name without a dot gives an empty extension.
            int dotIndex = fileName.LastIndexOf(".");
            string fileExt = dotIndex >= 0 ? fileName.Substring(dotIndex) : string.Empty;


            SaveFileDialog dialog = CoreUtils.CreateSaveFileDialog();
            dialog.Filter = string.Format("{0}(*.*)|*.*", Localizer.GetString("Sid.Frm_Txt_AllFiles"));
            dialog.FilterIndex = 0;
            dialog.InitialDirectory = path;
            dialog.SupportMultiDottedExtensions = true;
            dialog.Title = Localizer.GetString("Sid.Frm_DownFolder_Select");
            dialog.FileName = fileName;
            dialog.AddExtension = true;
            dialog.DefaultExt = fileExt;


            DialogResult result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK)
            {
                // Returns the full chosen path, or null when the dialog is cancelled.
                selectedPath = dialog.FileName;
            }
            return selectedPath;
        }
        #endregion
        #region CheckIsActiveForm
        
        /// <summary>
        /// Checks only that the form exists and isn't disposed. It doesn't check visibility or
        /// focus.
        /// </summary>
        internal static bool CheckIsActiveForm(Form frm)
        {
            if (frm != null && !frm.IsDisposed)
                return true;

            return false;
        }
        #endregion
        #region FlashWindow

        
        
        internal static void FlashWindowEx(Control control)
        {
            // Flashes both caption and taskbar button (FlashFlag.All) ten times, with a timeout of
            // 0.
            FlashWindowEx(control, FlashFlag.All, 10, 0);
        }
        
        internal static void FlashWindowEx(Control control, FlashFlag flag, uint count, int timeout)
        {
            if (control == null)
                return;

            if (control.IsDisposed)
                return;

            // Without a created handle there is no window to flash, so the call does nothing.
            if (control.IsHandleCreated && !control.IsDisposed)
            {
                Win32.FlashWindowInfo info = new Win32.FlashWindowInfo();
                info.hWnd = control.Handle;
                info.dwFlags = (int)flag;
                info.uCount = count;
                info.dwTimeout = timeout;
                // cbSize must hold the marshalled size of the struct. The struct is then copied to
                // unmanaged memory because Win32.FlashWindowEx here takes a pointer. That memory
                // is freed right after the call.
                info.cbSize = (uint)Marshal.SizeOf(info);

                IntPtr pwfi = Marshal.AllocHGlobal(Marshal.SizeOf(info));
                Marshal.StructureToPtr(info, pwfi, true);
                Win32.FlashWindowEx(pwfi);
                Marshal.FreeHGlobal(pwfi);
            }
        }
        /// <summary>
        /// Sends the Stop flag with zero count and timeout to end flashing started by
        /// FlashWindowEx.
        /// </summary>
        internal static void FlashWindowStop(Control control)
        {
            if (control == null)
                return;

            if (control.IsHandleCreated && !control.IsDisposed)
            {
                Win32.FlashWindowInfo info = new Win32.FlashWindowInfo();
                info.hWnd = control.Handle;
                info.dwFlags = (int)FlashFlag.Stop;
                info.uCount = 0;
                info.dwTimeout = 0;
                info.cbSize = (uint)Marshal.SizeOf(info);

                IntPtr pwfi = Marshal.AllocHGlobal(Marshal.SizeOf(info));
                Marshal.StructureToPtr(info, pwfi, true);
                Win32.FlashWindowEx(pwfi);
                Marshal.FreeHGlobal(pwfi);
            }
        }

        #endregion


        #region Get User, Group Display String

        
        /// <summary>
        /// Only User, Group and Phone messages get a name. Every other class returns an empty
        /// string. For example, name "A" with position "B" gives "A B", and a blank position gives
        /// just "A".
        /// </summary>
        internal static string GetSenderName(MessageClass msgCls, string userName, string position)
        {
            string senderName = string.Empty;
            switch (msgCls)
            {
                case MessageClass.User:
                case MessageClass.Group:
                case MessageClass.Phone:
                {
                    
                    senderName = userName;
                    senderName += string.IsNullOrEmpty(position) ? "" : " " + position;
                    break;
                }
            }
            return senderName;
        }
        
        /// <summary>
        /// Reads the sender columns from a message row. The UserId flag adds " [id]" to the name.
        /// The Department flag adds " / group" to the position.
        /// </summary>
        internal static string GetSenderName(DataRow row, NameViewType view)
        {
            MessageClass msgCls = MessageTable.GetMessageClass(row);
            string name = row.GetString("sndNM");
            string position = row.GetString("sndPoz");

            if ((view & NameViewType.UserId) == NameViewType.UserId)
            {
                string userId = row.GetString("sndID");
                if (!string.IsNullOrEmpty(userId))
                {
                    name += string.Format(" [{0}]", userId);
                }
            }
            if ((view & NameViewType.Department) == NameViewType.Department)
            {
                string department = row.GetString("sndGrp");
                if (!string.IsNullOrEmpty(department))
                {
                    position += string.Format(" / {0}", department);
                }
            }
            return GetSenderName(msgCls, name, position);
        }
        /// <summary>
        /// Same as the row overload, except that the department is added to the position in square
        /// brackets, not after a slash.
        /// </summary>
        internal static string GetSenderName(ReceiveMessageInfo info, NameViewType view)
        {
            string name = info.Name;
            string position = info.Position;
            if ((view & NameViewType.UserId) == NameViewType.UserId)
            {
                if (!string.IsNullOrEmpty(info.ID))
                    name += string.Format(" [{0}]", info.ID);
            }
            if ((view & NameViewType.Department) == NameViewType.Department)
            {
                if (!string.IsNullOrEmpty(info.GroupName))
                    position += string.Format(" [{0}]", info.GroupName);
            }
            return GetSenderName(info.MessageClass, name, position);
        }
        
        internal static string GetSenderName(TinyUserInfo info, NameViewType view)
        {
            string name = info.Name;
            string position = info.Position;
            if ((view & NameViewType.UserId) == NameViewType.UserId)
            {
                // For a full UserInfo the origin user id is shown. Other TinyUserInfo objects show
                // their ID.
                var userInfo = info as UserInfo;
                if (userInfo != null)
                {
                    if (!string.IsNullOrEmpty(userInfo.OriginUserId))
                        name += string.Format(" [{0}]", userInfo.OriginUserId);
                }
                else
                {
                    if (!string.IsNullOrEmpty(info.ID))
                        name += string.Format(" [{0}]", info.ID);
                }
            }
            if ((view & NameViewType.Department) == NameViewType.Department)
            {
                if (!string.IsNullOrEmpty(info.GroupName))
                    position += string.Format(" / {0}", info.GroupName);
            }

            return GetSenderName(MessageClass.User, name, position);
        }
        #endregion


        #region Get DocumentName
        
        /// <summary>
        /// Anything that isn't a Receive message is cast to SendMessageInfo, so a different type
        /// there throws InvalidCastException.
        /// </summary>
        internal static string GetDocumentName(MessageInfoBase info)
        {
            if (info.MessageType == MessageType.Receive)
            {
                return GetDocumentName((ReceiveMessageInfo)info);
            }
            return GetDocumentName((SendMessageInfo)info);
        }
        
        /// <summary>
        /// Builds "label_sender_time" from the localized received-message label, the plain sender
        /// name and the date in file-name form.
        /// </summary>
        internal static string GetDocumentName(ReceiveMessageInfo info)
        {
            string documentName = string.Empty;

            documentName = string.Format("{0}_{1}_{2}",
                Localizer.GetString("Sid.Frm_Txt_RecvMsg")
                , GetSenderName(info, NameViewType.None)
                , CoreUtils.GetDateTime(info.Date, CoreUtils.Locale.CurrentLocale, CoreUtils.TimeView.FileName));
            return documentName;
        }
        
        internal static string GetDocumentName(SendMessageInfo info)
        {
            string documentName = string.Empty;
            documentName = string.Format("{0}_{1}_{2}",
                Localizer.GetString("Sid.Frm_Txt_SendMsg")
                , info.ReceiverName
                , CoreUtils.GetDateTime(info.Date, CoreUtils.Locale.CurrentLocale, CoreUtils.TimeView.FileName));

            return documentName;
        }
        #endregion
        #region Get Ensure Visible


        /// <summary>
        /// Places the popup under the bar link. If it would pass the bottom of the working area, it
        /// goes above the link with a 5-pixel gap. For example, if the link spans 680–700, the
        /// popup is 200 tall and the area ends at 800, then 900 &gt; 800, so y = 680 − 205 = 475.
        /// </summary>
        public static Point GetEnsureVisiblePoint(BarItemLink link, PopupControlContainer container)
        {
            int x, y;

            x = link.ScreenBounds.X;
            y = link.ScreenBounds.Bottom;

            var area = Screen.GetWorkingArea(link.ScreenBounds);

            if (y + container.Height > area.Bottom)
            {
                y = link.ScreenBounds.Top - (container.Height + 5);
            }

            return new Point(x, y);
        }
        #endregion
        #region Double Click Action
        
        /// <summary>
        /// Users who aren't UC users get None. Chatting is kept only when the target is online and
        /// isn't the user themselves. Otherwise it becomes WriteMessage. Any other requested action
        /// is returned unchanged.
        /// </summary>
        internal static DoubleClickAction GetUserDoubleClickAction(UserInfo info, DoubleClickAction clickAction)
        {
            DoubleClickAction action = DoubleClickAction.None;

            bool isCafeUser = info.IsUcUser;

            if (!isCafeUser)
            {
                return DoubleClickAction.None;
            }

            StatusValue user = DataManager.GetStatusValue(info.OriginUserId);

            switch (clickAction)
            {
                case DoubleClickAction.Chatting:
                    if (user.IsOnLine && isCafeUser)
                    {
                        if (string.Equals(info.OriginUserId, MyInfo.Instance.ID))
                        {
                            action = DoubleClickAction.WriteMessage;
                        }
                        else
                        {
                            action = DoubleClickAction.Chatting;
                        }
                    }
                    else
                    {
                        action = DoubleClickAction.WriteMessage;
                    }
                    break;
                case DoubleClickAction.WriteMessage:
                    action = DoubleClickAction.WriteMessage;
                    break;
                default:

                    action = clickAction;
                    break;
            }
            return action;
        }
        #endregion


        #region TreeStyle Method
        
        public static string CurrentTreeStyleFileName
        {
            // SettingPath is joined with no separator, so it has to end with one.
            get { return CoreUtils.SettingPath + "current" + Localizer.GetString("Sid.File_Ext_Design"); }
        }
        
        /// <summary>
        /// Returns null when the file doesn't exist. Otherwise it reads the collection from the XML
        /// file.
        /// </summary>
        public static DecoTreeInfoCollection GetCurrentTreeStyle()
        {
            DecoTreeInfoCollection designCollection = null;
            FileInfo info = new FileInfo(CurrentTreeStyleFileName);
            if (info.Exists)
            {
                designCollection = new DecoTreeInfoCollection();
                designCollection.ReadXml(CurrentTreeStyleFileName);
            }
            return designCollection;
        }
        
        public static void LoadCurrentTreeStyle()
        {
            // Assigning through the property raises TreeStyleChanged whenever the file is read,
            // because each read builds a new collection.
            TreeStyle = GetCurrentTreeStyle();
        }
        
        /// <summary>
        /// Maps the Default, Focus and Selected draw flags to node state flags. It then looks up
        /// the parent-node style for that combination, and the result can be null.
        /// </summary>
        public static DecoTreeInfo GetTreeStyleInfo(DrawItemState state)
        {
            if (TreeStyle == null)
                return null;

            int iState = (int)state;
            TreeNodeStates nodeState = 0;
            if ((iState & (int)DrawItemState.Default) == (int)DrawItemState.Default) nodeState |= TreeNodeStates.Default;
            if ((iState & (int)DrawItemState.Focus) == (int)DrawItemState.Focus) nodeState |= TreeNodeStates.Focused;
            if ((iState & (int)DrawItemState.Selected) == (int)DrawItemState.Selected) nodeState |= TreeNodeStates.Selected;

            int id = DecoTreeInfo.ConvertID(TreeNodeType.ParentNode, nodeState);
            DecoTreeInfo info = TreeStyle.Find(id);
            return info;
        }
        #endregion




        #region ReplaceFileName
        
        public static string ReplaceFileName(string value)
        {
            // Each of \ / : ? " < > | becomes an underscore. For example, "a/b:c" gives "a_b_c".
            return Regex.Replace(value, @"[\\/:?""<>|]", "_");
        }
        #endregion

        #region ShowMainForm
        
        /// <summary>
        /// Shows the window without waiting, then asks for it to come to the foreground. A zero
        /// handle is ignored.
        /// </summary>
        public static void BringToFront(IntPtr hWnd)
        {
            if (hWnd != IntPtr.Zero)
            {
                Win32.ShowWindowAsync(hWnd, 1);
                Win32.SetForegroundWindow(hWnd);
            }
        }
        #endregion
        #region MemCollect
        
        /// <summary>
        /// A full collection and a finalizer wait come first. Then the working set size is passed
        /// as -1, -1, which asks Windows to trim the process's working set. Failures are logged,
        /// not thrown.
        /// </summary>
        public static void MemCollect()
        {
            try
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Win32.SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
                
            }
            catch (Exception e)
            {
                LogUtil.DLog.ERROR("[ClientUtils.MemCollect] Memory Flushing Fail!! {0}", e);
            }
        }
        #endregion

        /// <summary>
        /// Makes a deep copy by binary serialization. If serialization or deserialization fails, it
        /// returns the same reference, so callers can't tell whether they got a copy.
        /// </summary>
        internal static object ObjectClone(object obj)
        {
            if (obj == null)
                return null;

            try
            {
                using (MemoryStream stream = new MemoryStream())
                {

                    BinaryFormatter formatter = new BinaryFormatter();

                    formatter.Serialize(stream, obj);
                    stream.Position = 0;
                    return formatter.Deserialize(stream);
                }
            }
            catch
            {
                return obj;
            }
        }
        /// <summary>
        /// A null array gives the text "null". Elements are joined with single spaces. While the
        /// text built so far is empty, no space is added, so a leading element with empty text adds
        /// nothing.
        /// </summary>
        internal static string ArrayToString(Object[] arr)
        {
            if (arr == null)
                return "null";
            string str = string.Empty;
            foreach (Object obj in arr)
            {
                str += string.IsNullOrEmpty(str) ? obj : " " + obj;
            }
            return str;
        }

    }
}
