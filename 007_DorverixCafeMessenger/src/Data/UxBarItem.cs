/*
 * Describes one toolbar or menu entry: it is written to and read from a compact JSON object with
 * short keys, and turned into DevExpress bar items or a WinForms menu item. FromString parses the
 * JSON and fills the properties. It then splits the visible and enable condition strings on commas
 * into private lists and parses the data-binding string into a nested DataBindingInfo.
 * HasVisibleCondition, HasEnableCondition, VisibleConditions, EnableConditions and BindingInfo
 * read only what FromString built, so objects made through the constructors have no condition
 * lists and no BindingInfo. The static Create* factories turn Align, ItemType, PaintStyle and
 * Shortcut strings into library values with Enum.Parse, which throws on names it does not know,
 * and put the UxBarItem itself in Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Dorverix.Net.Json;
using System.Drawing;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// UxBarItem
    /// DevExpress의 BarItem에 대한 정보를 담고 있는 클래스입니다.
    /// 정보를 바를 구성할 때 이 클래스를 채워서 사용합니다.
    /// </summary>
    public sealed class UxBarItem
    {
        /// <summary>
        /// JSON 문자열의 각 Attribute 이름에 대한 정의
        /// </summary>
        private const string Attr_Action = "ac";
        /// <summary>
        /// ToJsonString writes each property under one of these keys and FromString reads it back
        /// under the same key. Changing a key value means strings written earlier are no longer
        /// found under the new key for that property.
        /// </summary>
        private const string Attr_Align = "al";
        private const string Attr_Caption = "c";
        private const string Attr_Glyph = "y";
        private const string Attr_Hint = "h";
        private const string Attr_ItemType = "t";
        private const string Attr_IsBegin = "b";
        private const string Attr_Name = "n";
        private const string Attr_Shortcut = "s";
        private const string Attr_ShortcutDisplayString = "d";
        private const string Attr_IsInternal = "r";
        private const string Attr_Visible = "v";
        private const string Attr_Message = "m";
        private const string Attr_Auth = "au";
        private const string Attr_VisibleCondition = "vc";
        private const string Attr_EnableCondition = "ec";
        private const string Attr_DataBinding = "db";
        private const string Attr_PaintStyle = "ps";

        /// <summary>
        /// BarItem 종류
        /// </summary>
        public const string BarItemTypeButton = "button";
        /// <summary>
        /// The factory switches compare these values with ItemType.ToLower(), so they must stay
        /// lowercase to match anything. An item type not listed here keeps the library's default
        /// button style.
        /// </summary>
        public const string BarItemTypeCheck = "check";
        public const string BarItemTypeDropDown = "dropdown";

        /// <summary>
        /// 내부 멤버 변수
        /// </summary>
        private string _align;
        /// <summary>
        /// Null until FromString splits a non-empty VisibleConiditon into it. Setting
        /// VisibleConiditon later does not rebuild this list, so the two can drift apart.
        /// </summary>
        private List<string> _visibleConditionList;
        private List<string> _enableConditionList;

        /// <summary>
        /// 클릭시 수행될 Action
        /// </summary>
        private string _action;
        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// 정렬 방식
        /// </summary>
        public string Align
        {
            // Null or empty falls back to "Default", so ParseAlign always gets a name it can parse
            // when no alignment was given. It also means ToJsonString writes "Default" rather than
            // an empty value.
            get { if (string.IsNullOrEmpty(_align)) return "Default"; return _align; }
            set { _align = value; }
        }

        /// <summary>
        /// 버튼 캡션
        /// </summary>
        private string _caption;
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// 이미지 이름 (Name@ResourceName)
        /// </summary>
        private string _glyphName;
        public string GlyphName
        {
            get { return _glyphName; }
            set { _glyphName = value; }
        }

        /// <summary>
        /// 도움말 값
        /// </summary>
        private string _hint;
        public string Hint
        {
            get { return _hint; }
            set { _hint = value; }
        }

        /// <summary>
        /// true == 앞에 구분선 표시
        /// </summary>
        private bool _isBegin;
        public bool IsBegin
        {
            get { return _isBegin; }
            set { _isBegin = value; }
        }

        /// <summary>
        ///  BarItem 종류를 구분 하기 위한 문자열
        /// </summary>
        private string _itemType;
        public string ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        /// <summary>
        /// BarItem의 Name
        /// </summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Keys의 값 (예: Ctrl,Alt,Z)
        /// </summary>
        private string _shortcut;
        public string Shortcut
        {
            get { return _shortcut; }
            set { _shortcut = value; }
        }

        /// <summary>
        /// ShortcutDisplayString 
        /// DevExpress의 BarItem.ItemShortcut.DisplayString을 대신
        /// </summary>
        private string _shortcutDisplayString;
        public string ShortcutDisplayString
        {
            get { return _shortcutDisplayString; }
            set { _shortcutDisplayString = value; }
        }

        /// <summary>
        /// 기본 내장형 항목인지 구분
        /// </summary>
        private bool _isInternal;
        public bool IsInternal
        {
            get { return _isInternal; }
            set { _isInternal = value; }
        }

        /// <summary>
        /// Paint 스타일
        /// </summary>
        private String _paintStyle;
        public String PaintStyle
        {
            get { return _paintStyle; }
            set { _paintStyle = value; }
        }


        /// <summary>
        /// 표시 여부
        /// </summary>
        private bool _visible;
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// xmessage
        /// </summary>
        private String _message;
        public String Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// 보안 체크 여부 Y or N
        /// </summary>
        private String _auth;
        public String Auth
        {
            get { return _auth; }
            set { _auth = value; }
        }

        /// <summary>
        /// 연결된 DevExpress의 BarItem
        /// </summary>
        private object _item;
        public object Item
        {
            get { return _item; }
            set { _item = value; }
        }
        
        /// <summary>
        /// 표시 조건
        /// </summary>
        private string _visibleCondition;
        /// <summary>
        /// Raw comma-separated text, e.g. "admin,guest". Condition checks use the list built from
        /// it in FromString, not this string.
        /// </summary>
        public string VisibleConiditon
        {
            get { return _visibleCondition; }
            set { _visibleCondition = value; }
        }

        private string _enableCondition;
        /// <summary>
        /// 활성화 조건
        /// </summary>
        public string EnableCondition
        {
            get { return _enableCondition; }
            set { _enableCondition = value; }
        }

        /// <summary>
        /// 표시 조건 배열
        /// </summary>
        public string[] VisibleConditions
        {
            // List.ToArray returns a new array on every call, so changing the returned array does
            // not change the item. The result is null for any object whose list FromString never
            // built.
            get
            {
                if (_visibleConditionList == null) return null;
                return _visibleConditionList.ToArray();
            }
        }

        /// <summary>
        /// 활성화 조건 배열
        /// </summary>
        public string[] EnableConditions
        {
            // Same rules as VisibleConditions: a fresh copy on each call, or null when no enable
            // list exists.
            get
            {
                if (_enableConditionList == null) return null;
                return _enableConditionList.ToArray();
            }
        }

        /// <summary>
        /// Data Binding 정보
        /// </summary>
        private string _dataBinding;
        public string DataBinding
        {
            get { return _dataBinding; }
            set { _dataBinding = value; }
        }
        /// <summary>
        /// True for any non-empty DataBinding text, even when BindingInfo is null because the
        /// object came from a constructor rather than FromString.
        /// </summary>
        public bool HasDataBinding
        {
            get
            {
                return !string.IsNullOrEmpty(DataBinding);
            }
        }
        /// <summary>
        /// Assigned only in FromString, through DataBindingInfo.Create. Every constructor leaves it
        /// null.
        /// </summary>
        private DataBindingInfo _bindingInfo;
        public DataBindingInfo BindingInfo
        {
            get { return _bindingInfo; }
            private set { _bindingInfo = value; }
        }

        #region 생성자
        public UxBarItem()
        {
        }
        /// <summary>
        /// Passes empty strings for the text fields, false for isBegin and true for visible. No
        /// constructor sets IsInternal or ShortcutDisplayString, so they stay false and null.
        /// </summary>
        public UxBarItem(string itemType, string name, string action)
            : this(itemType, name, action, string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        public UxBarItem(string itemType, string name, string action, string caption, string hint, string glyphname)
            : this(itemType, name, action, caption, hint, glyphname, false, string.Empty, string.Empty, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }
        public UxBarItem(string itemType, string name, string action, string caption, string hint, string glyphname, bool isBegin)
            : this(itemType, name, action, caption, hint, glyphname, isBegin, string.Empty, string.Empty, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }
        /// <summary>
        /// Assigns properties only. Unlike FromString, it builds no condition lists and no
        /// BindingInfo, so HasVisibleCondition returns false here even when visibleCondition holds
        /// text.
        /// </summary>
        public UxBarItem(string itemType, string name, string action, string caption, string hint, string glyphname, bool isBegin, string shortcut, string paintStyle, bool visible, string message, string auth, string visibleCondition, string enableCondition, string databinding)
        {
            ItemType = itemType;
            Name = name;
            Action = action;
            Caption = caption;
            Hint = hint;
            GlyphName = glyphname;
            IsBegin = isBegin;
            Shortcut = shortcut;
            PaintStyle = paintStyle;
            Visible = visible;
            Message = message;
            Auth = auth;
            VisibleConiditon = visibleCondition;
            EnableCondition = enableCondition;
            DataBinding = databinding;
        }
        #endregion 생성자

        /// <summary>
        /// 표시 조건 검사
        /// </summary>
        /// <param name="condition">표시 조건</param>
        /// <returns>표시 가능 여부</returns>
        public bool HasVisibleCondition(string condition)
        {
            // The lookup is an exact, case-sensitive match on entries that were split but not
            // trimmed. For "a, b" the list holds "a" and " b", so HasVisibleCondition("b") returns
            // false.
            if (_visibleConditionList == null) return false;
            // Input made only of commas, such as ",,", is non-empty, so a list is created, but
            // RemoveEmptyEntries leaves it with zero entries.
            if (_visibleConditionList.Count == 0) return false;
            return _visibleConditionList.Contains(condition);
        }
        
        /// <summary>
        /// 활성화 조건 검사
        /// </summary>
        /// <param name="condition">활성화 조건</param>
        /// <returns>활성화 여부</returns>
        public bool HasEnableCondition(string condition)
        {
            // Works like HasVisibleCondition, but on the list split from EnableCondition.
            if (_enableConditionList == null) return false;
            if (_enableConditionList.Count == 0) return false;
            return _enableConditionList.Contains(condition);
        }

        /// <summary>
        /// JSON 문자열로 변환
        /// </summary>
        /// <returns>JSON 문자열</returns>
        public string ToJsonString()
        {
            // Booleans are written as JSON booleans and every other value as a string, in the same
            // shape FromString expects for each key. IsInternal and ShortcutDisplayString are
            // written too, though only FromString or a setter can give them values.
            JsonObjectCollection container = new JsonObjectCollection();
            container.Add(new JsonStringValue(Attr_Action, this.Action));
            container.Add(new JsonStringValue(Attr_Align, this.Align));
            container.Add(new JsonStringValue(Attr_Caption, this.Caption));
            container.Add(new JsonStringValue(Attr_Glyph, this.GlyphName));
            container.Add(new JsonStringValue(Attr_Hint, this.Hint));
            container.Add(new JsonBooleanValue(Attr_IsBegin, this.IsBegin));
            container.Add(new JsonBooleanValue(Attr_IsInternal, this.IsInternal));
            container.Add(new JsonStringValue(Attr_ItemType, this.ItemType));
            container.Add(new JsonStringValue(Attr_Name, this.Name));
            container.Add(new JsonStringValue(Attr_Shortcut, this.Shortcut));
            container.Add(new JsonStringValue(Attr_PaintStyle, this.PaintStyle));
            container.Add(new JsonBooleanValue(Attr_Visible, this.Visible));
            container.Add(new JsonStringValue(Attr_Message, this.Message));
            container.Add(new JsonStringValue(Attr_Auth, this.Auth));
            container.Add(new JsonStringValue(Attr_VisibleCondition, this.VisibleConiditon));
            container.Add(new JsonStringValue(Attr_EnableCondition, this.EnableCondition));
            container.Add(new JsonStringValue(Attr_DataBinding, this.DataBinding));
            container.Add(new JsonStringValue(Attr_ShortcutDisplayString, this.ShortcutDisplayString));

            return container.ToString();
        } 

        /// <summary>
        /// UxBarItem 클래스 아이템 생성
        /// </summary>
        /// <param name="value">JSON 문자열</param>
        /// <returns>UxBarItem</returns>
        public static UxBarItem FromString(string value)
        {
            // Stays null if parsing or the cast fails. Once the object is created, a later
            // exception still returns it, holding only the properties filled before the throw.
            UxBarItem result = null;
            try
            {
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse(value);

                // An explicit cast, so a JSON root that is not an object collection throws
                // InvalidCastException, which the catch below logs.
                JsonObjectCollection container = (JsonObjectCollection)obj;

                result = new UxBarItem();

                result.Action = JsonUtil.GetStringValue(container[UxBarItem.Attr_Action]);
                result.Align = JsonUtil.GetStringValue(container[UxBarItem.Attr_Align]);
                result.Caption = JsonUtil.GetStringValue(container[UxBarItem.Attr_Caption]);
                result.GlyphName = JsonUtil.GetStringValue(container[UxBarItem.Attr_Glyph]);
                result.Hint = JsonUtil.GetStringValue(container[UxBarItem.Attr_Hint]);

                // IsBegin and IsInternal are read with the one-argument overload. Only Visible,
                // below, passes true as an extra argument.
                result.IsBegin = JsonUtil.GetBooleanValue(container[UxBarItem.Attr_IsBegin]);
                result.IsInternal = JsonUtil.GetBooleanValue(container[UxBarItem.Attr_IsInternal]);
                result.ItemType = JsonUtil.GetStringValue(container[UxBarItem.Attr_ItemType]);
                result.Name = JsonUtil.GetStringValue(container[UxBarItem.Attr_Name]);
                result.Shortcut = JsonUtil.GetStringValue(container[UxBarItem.Attr_Shortcut]);
                result.PaintStyle = JsonUtil.GetStringValue(container[UxBarItem.Attr_PaintStyle]);
                // The extra true argument here matches the constructors, which all default Visible
                // to true.
                result.Visible = JsonUtil.GetBooleanValue(container[UxBarItem.Attr_Visible], true);
                result.Message = JsonUtil.GetStringValue(container[UxBarItem.Attr_Message]);
                result.Auth = JsonUtil.GetStringValue(container[UxBarItem.Attr_Auth]);
                result.VisibleConiditon = JsonUtil.GetStringValue(container[UxBarItem.Attr_VisibleCondition]);
                result.EnableCondition = JsonUtil.GetStringValue(container[UxBarItem.Attr_EnableCondition]);
                result.DataBinding = JsonUtil.GetStringValue(container[UxBarItem.Attr_DataBinding]);

                // Splitting "admin,,guest" gives ["admin", "guest"]. Empty pieces are dropped but
                // spaces are kept.
                if (!string.IsNullOrEmpty(result.VisibleConiditon))
                    result._visibleConditionList = new List<string>(result.VisibleConiditon.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

                if (!string.IsNullOrEmpty(result.EnableCondition))
                    result._enableConditionList = new List<string>(result.EnableCondition.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                
                // BindingInfo is built right after DataBinding is read. If Create throws, the
                // steps after this one are skipped and ShortcutDisplayString stays unset.
                if (result.HasDataBinding)
                {
                    result.BindingInfo = DataBindingInfo.Create(result.DataBinding);
                }

                // Read last, after the condition and binding parsing, so any exception in those
                // steps leaves this value null in the returned object.
                result.ShortcutDisplayString = JsonUtil.GetStringValue(container[UxBarItem.Attr_ShortcutDisplayString]);
            }
            catch (Exception exp)
            {
                // Logs the raw input and the exception, then falls through to return whatever
                // result was built, possibly null.
                LogUtil.ERROR(string.Format("UxBarItem.FromString Exception Value: {0} \r\nException: {1}", value, exp));
            }

            return result;
        }

        /// <summary>
        /// DevExpress BarItem의 정렬 방식 문자열을 DevExpress의 BarItemLinkAlignment로 변환
        /// </summary>
        public static BarItemLinkAlignment ParseAlign(string value)
        {
            // Case-insensitive, so "right" gives BarItemLinkAlignment.Right. An unknown name
            // throws ArgumentException to the caller.
            return (BarItemLinkAlignment)Enum.Parse(typeof(BarItemLinkAlignment), value, true);
        }

        /// <summary>
        /// DevExpress BarItem의 정렬 방식 문자열을 ToolStripItemAlignment로 변환
        /// </summary>
        public static ToolStripItemAlignment ParseToolStripItemAlign(string value)
        {
            // Default and Left map to Left, and Right maps to Right. Any other defined alignment
            // name falls through to Left.
            BarItemLinkAlignment parsed = (BarItemLinkAlignment)Enum.Parse(typeof(BarItemLinkAlignment), value, true);
            switch (parsed)
            {
                case BarItemLinkAlignment.Default:
                case BarItemLinkAlignment.Left:
                    return ToolStripItemAlignment.Left;
                case BarItemLinkAlignment.Right:
                    return ToolStripItemAlignment.Right;
            }
            return ToolStripItemAlignment.Left;
        }

        /// <summary>
        /// 키 스트링 파싱
        /// </summary>
        public static Keys ParseKeys(string value)
        {
            Keys result = Keys.None;

            // "Control, Shift, Z" splits into three parts, each trimmed and parsed
            // case-sensitively, then OR-ed into Keys.Control | Keys.Shift | Keys.Z. An empty
            // string gives Keys.None, and a name that is not a Keys member throws
            // ArgumentException.
            string[] items = value.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
            foreach (String item in items)
            {
                result = result | (Keys)Enum.Parse(typeof(Keys), item.Trim());
            }

            return result;
        }

        /// <summary>
        /// BarItem 생성
        /// </summary>
        public static DevExpress.XtraBars.BarItem CreateBarLargeButtonItem(UxBarItem item, Image glyph, Image largeGlyph)
        {
            // Tag keeps the source UxBarItem, which is how code holding the created bar item can
            // get its description back. Visible maps to Always or Never.
            DevExpress.XtraBars.BarItem result = new BarLargeButtonItem()
            {
                Alignment = ParseAlign(item.Align),
                Caption = item.Caption,
                Glyph = glyph,
                LargeGlyph = largeGlyph,
                Hint = item.Hint,
                Name = item.Name,
                Tag = item,
                Visibility = (item.Visible) ? BarItemVisibility.Always : BarItemVisibility.Never
            };
            // ToLower is called on ItemType without a null check, so a null ItemType throws
            // NullReferenceException here. The `as` casts below always succeed because result was
            // just created as this type.
            switch (item.ItemType.ToLower())
            {
                case BarItemTypeButton:
                    break;

                case BarItemTypeCheck:
                    (result as BarLargeButtonItem).ButtonStyle = BarButtonStyle.Check;
                    break;

                case BarItemTypeDropDown:
                    (result as BarLargeButtonItem).ButtonStyle = BarButtonStyle.DropDown;
                    break;
            }

            if (!string.IsNullOrEmpty(item.PaintStyle))
            {
                // Unlike ParseAlign, this Enum.Parse is case-sensitive, so PaintStyle must match a
                // BarItemPaintStyle member name exactly, or ArgumentException is thrown.
                object paintStyle = Enum.Parse(typeof(BarItemPaintStyle), item.PaintStyle);
                if (paintStyle != null)
                {
                    BarItemPaintStyle style = (BarItemPaintStyle)paintStyle;
                    result.PaintStyle = style;
                }
            }
            if (!string.IsNullOrEmpty(item.Shortcut))
            {
                // The display string is applied only together with a shortcut. Without Shortcut,
                // ShortcutDisplayString is ignored.
                result.ItemShortcut = new BarShortcut(ParseKeys(item.Shortcut));
                if(!string.IsNullOrEmpty(item.ShortcutDisplayString))
                    result.ShortcutKeyDisplayString = item.ShortcutDisplayString;
            }

            return result;
        }

        /// <summary>
        /// BarItem 생성
        /// </summary>
        public static DevExpress.XtraBars.BarItem CreateBarButtonItem(UxBarItem item, Image glyph, Image largeGlyph)
        {
            // Same mapping as CreateBarLargeButtonItem, but it produces a regular BarButtonItem.
            // Glyph and LargeGlyph are both assigned.
            DevExpress.XtraBars.BarItem result = new BarButtonItem()
            {
                Alignment = ParseAlign(item.Align),
                Caption = item.Caption,
                Glyph = glyph,
                LargeGlyph = largeGlyph,
                Hint = item.Hint,
                Name = item.Name,
                Tag = item,
                Visibility = (item.Visible) ? BarItemVisibility.Always : BarItemVisibility.Never
            };
            switch (item.ItemType.ToLower())
            {
                case BarItemTypeButton:
                    break;

                case BarItemTypeCheck:
                    (result as BarButtonItem).ButtonStyle = BarButtonStyle.Check;
                    break;

                case BarItemTypeDropDown:
                    (result as BarButtonItem).ButtonStyle = BarButtonStyle.DropDown;
                    break;
            }

            if (!string.IsNullOrEmpty(item.PaintStyle))
            {
                object paintStyle = Enum.Parse(typeof(BarItemPaintStyle), item.PaintStyle);
                if (paintStyle != null)
                {
                    BarItemPaintStyle style = (BarItemPaintStyle)paintStyle;
                    result.PaintStyle = style;
                }
            }
            if (!string.IsNullOrEmpty(item.Shortcut))
            {
                result.ItemShortcut = new BarShortcut(ParseKeys(item.Shortcut));
                if (!string.IsNullOrEmpty(item.ShortcutDisplayString))
                    result.ShortcutKeyDisplayString = item.ShortcutDisplayString;
            }

            return result;
        }

        /// <summary>
        /// BarItem 생성
        /// </summary>
        public static BarItem CreateBarSubItem(UxBarItem item, Image glyph, Image largeGlyph)
        {
            // Builds a sub-menu item. There is no ItemType switch here, so ItemType may be null
            // for this factory and is never read.
            BarItem result = new BarSubItem()
            {
                Alignment = ParseAlign(item.Align),
                Caption = item.Caption,
                Glyph = glyph,
                LargeGlyph = largeGlyph,
                Hint = item.Hint,
                Name = item.Name,
                Tag = item,
                Visibility = (item.Visible) ? BarItemVisibility.Always : BarItemVisibility.Never
            };

            // Same case-sensitive PaintStyle parsing as the button factories.
            if (!string.IsNullOrEmpty(item.PaintStyle))
            {
                object paintStyle = Enum.Parse(typeof(BarItemPaintStyle), item.PaintStyle);
                if (paintStyle != null)
                {
                    BarItemPaintStyle style = (BarItemPaintStyle)paintStyle;
                    result.PaintStyle = style;
                }
            }
            if (!string.IsNullOrEmpty(item.Shortcut))
            {
                result.ItemShortcut = new BarShortcut(ParseKeys(item.Shortcut));
                if (!string.IsNullOrEmpty(item.ShortcutDisplayString))
                    result.ShortcutKeyDisplayString = item.ShortcutDisplayString;
            }

            return result;
        }

        /// <summary>
        /// Menu 생성
        /// </summary>
        public static ToolStripItem CreateToolStripMenuItem(UxBarItem item, Image glyph)
        {
            // The WinForms menu variant: alignment goes through ParseToolStripItemAlign, and only
            // one image is taken. Hint, PaintStyle and ItemType are not read here.
            ToolStripMenuItem result = new ToolStripMenuItem()
            {
                Alignment = ParseToolStripItemAlign(item.Align),
                Text = item.Caption,
                Image = glyph,
                Name = item.Name,
                Tag = item,
                Visible = item.Visible
            };
            if (!string.IsNullOrEmpty(item.Shortcut))
            {
                // The same ParseKeys rules apply, so the shortcut text uses Keys member names
                // joined by commas.
                result.ShortcutKeys = ParseKeys(item.Shortcut);
                if (!string.IsNullOrEmpty(item.ShortcutDisplayString))
                    result.ShortcutKeyDisplayString = item.ShortcutDisplayString;
            }

            return result;
        }

        /// <summary>
        /// Data Binding 정보
        /// </summary>
        public class DataBindingInfo
        {
            /// <summary>
            /// DestType 
            /// - DataRow
            /// 
            /// Example:
            /// DestType = "DataRow"
            /// </summary>
            private string _destType;
            /// <summary>
            /// Set only by Create: "DataRow" when the binding text starts with '@', otherwise null.
            /// </summary>
            public string DestType
            {
                get { return _destType; }
                private set { _destType = value; }
            }

            /// <summary>
            /// BindingItem 또는 Column Visible Condition
            /// 
            /// Example:
            /// ColumnName = "ItemId"
            /// ColumnName = "ItemCount"
            /// </summary>
            private string _columnName;
            public string ColumnName
            {
                get { return _columnName; }
                private set { _columnName = value; }
            }

            /// <summary>
            /// 색 변경
            /// 
            /// Format = {"red", "green", "blue"}
            /// 
            /// Example:
            /// Format = "GradationColor:red"
            /// Format = "GradationColor:green"
            /// Format = "GradationColor:blue"
            /// </summary>
            private string _format;
            public string Format
            {
                get { return _format; }
                private set { _format = value; }
            } 

            /// <summary>
            /// Data Binding 정보를 분석하여 값으로 분리
            /// </summary>
            /// <param name="value">Data Binding 정보</param>
            /// <returns>DataBindingInfo</returns>
            public static DataBindingInfo Create(string value)
            {
                // Example "@ItemCount:red": the '@' sets DestType to "DataRow", the rest splits on
                // ':' into ["ItemCount", "red"], so ColumnName is "ItemCount" and Format is "red".
                // Format is set only when there are exactly two parts, so
                // "@ItemCount:GradationColor:red" leaves Format null.
                if (string.IsNullOrEmpty(value)) return null;
                DataBindingInfo result = new DataBindingInfo();
                if (value.Length > 0)
                {
                    // The first character is always treated as a type marker. Only '@' sets
                    // DestType, but Substring(1) removes whatever character is there, so "ItemId"
                    // gives ColumnName "temId".
                    switch(value[0])
                    {
                        case '@':
                            result.DestType = "DataRow";
                            break;
                    }
                    value = value.Substring(1);
                    string[] splitted = value.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    // If nothing is left after the marker, or only colons remain (for example "@"
                    // or "@::"), the split is empty and this index throws
                    // IndexOutOfRangeException. Called from FromString, that exception is logged
                    // there.
                    result.ColumnName = splitted[0];
                    if (splitted.Length == 2)
                        result.Format = splitted[1];
                }
                return result;
            }
        }
    }
}
