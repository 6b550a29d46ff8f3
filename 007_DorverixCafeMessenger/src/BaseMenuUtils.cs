/*
 * Builds DevExpress menus, popup menus and toolbars from named text resources, and later refreshes
 * their fonts and icons. A public Create method picks an icon size and passes the resource name to
 * InternalReadBarItem. That method fetches the text through the GetString hook. Text starting with
 * a brace becomes one bar item via CreateBarItem; other text is split as an "owner:child,child"
 * list, and each name is read again recursively. The protected GetString, GetIconImage and
 * CustomSetBarItemSizeMode hooks and the builders registered with AddCreateBarItemAction are
 * shared static state, so they must be set before menus are built. ResetMenuSizeMode walks the
 * built links again to swap fonts and icons.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    using Dorverix.CafeMessenger.Data;

    public class BaseMenuUtils
    {
        /// <summary>
        /// Builder for a bar item whose children are made in code rather than from resources. It
        /// receives the new item as itemOwner and that item's link collection to fill.
        /// </summary>
        public delegate void CreateBarItemDelegate(DevExpress.XtraBars.BarManager manager, DevExpress.XtraBars.BarItem itemOwner, DevExpress.XtraBars.BarItemLinkCollection items, DevExpress.XtraBars.ItemClickEventHandler handler);
        public delegate bool CustomSetBarItemSizeModeDelegate(DevExpress.XtraBars.BarItem item, string iconSize);
        public delegate Bitmap GetIconImageDelegate(string name, string size);
        public delegate string GetStringDelegate(string name);

        /// <summary>
        /// GetIconImage maps a glyph name and a size string such as "16" or "24" to a bitmap. While
        /// it is unset, CreateBarItem logs a warning and builds items without icons.
        /// </summary>
        protected static GetIconImageDelegate GetIconImage;
        /// <summary>
        /// Resolves a resource name to its menu text. While it is unset, InternalReadBarItem
        /// returns null and builds nothing.
        /// </summary>
        protected static GetStringDelegate GetString;
        /// <summary>
        /// Optional hook that SetBarItemSizeMode tries first; returning true means the item was
        /// handled and the default icon swap is skipped.
        /// </summary>
        protected static CustomSetBarItemSizeModeDelegate CustomSetBarItemSizeMode;

        /// <summary>
        /// Custom builders keyed by the Message value of a parsed UxBarItem, filled through
        /// AddCreateBarItemAction.
        /// </summary>
        private static Dictionary<string, CreateBarItemDelegate> createBarItemActionList = new Dictionary<string, CreateBarItemDelegate>();

        //.//CreateBarItem 을 시도하기 전에 동적으로 컨트롤을 생성하기 위한 사전 준비(델리게이트) 등을 세팅
        protected static void AddCreateBarItemAction(string name, CreateBarItemDelegate del)
        {
            if (createBarItemActionList == null)
                createBarItemActionList = new Dictionary<string, CreateBarItemDelegate>();

            // The first builder registered under a name is kept; later registrations with the same
            // name are ignored.
            if (createBarItemActionList.ContainsKey(name))
                return;

            createBarItemActionList.Add(name, del);
        }

        private static BarItem CreateBarItem(BarManager manager, string rawData, string iconSize, bool isSubItem, ref bool isBegin, ItemClickEventHandler eventHandler)
        {
            //.//메뉴 표현을 담는 텍스트 파일의 형식에 따라 메뉴를 생성해 준다
            UxBarItem item = UxBarItem.FromString(rawData);

            bool isCustomBarItem = false;
            CreateBarItemDelegate customCreateBarItem = null;    // 나중에 Control이 동적으로 생성되야 한다면, 여기에서 method를 정하여 생성해준다.

            // An item whose Message names a registered builder is always made a BarSubItem,
            // whatever isSubItem was, so the builder has an ItemLinks collection to fill.
            if (!string.IsNullOrEmpty(item.Message))
            {
                if (createBarItemActionList != null && createBarItemActionList.Count > 0)
                {
                    if (createBarItemActionList.ContainsKey(item.Message))
                    {
                        if (createBarItemActionList.TryGetValue(item.Message, out customCreateBarItem))
                        {
                            isCustomBarItem = true;
                            isSubItem = true;
                        }
                    }                    
                }
            }

            // A missing icon is logged but does not stop the item from being built; it is then
            // created with a null glyph. The same bitmap is passed for both glyph arguments of the
            // factory.
            Bitmap normalIcon = null;
            if (GetIconImage == null)
            {
                LogUtil.WARN("BaseMenuUtils.CreateBarItem GetIconImage Delegate is NULL");                
            } 
            else
            {
                if (!string.IsNullOrEmpty(item.GlyphName))
                {
                    normalIcon = GetIconImage(item.GlyphName, iconSize);
                    if (normalIcon == null)
                        LogUtil.ERROR(string.Format("BaseMenuUtils.CreateBarItem GetIconImage is NULL GlyphName: {0}", item.GlyphName ?? "Empty"));
                }
            }

            BarItem bar;
            if (isSubItem)
            {
                bar = UxBarItem.CreateBarSubItem(item, normalIcon, normalIcon);
            }
            else
            {                
                bar = UxBarItem.CreateBarButtonItem(item, normalIcon, normalIcon);
            }
            
            if (bar != null)
            {
                //.//메뉴의 폰트 크기를 XtraSilverMode 에서는 키운다
                if (UIUtils.IsSilverMode)
                {
                    bar.Appearance.Font = UIUtils.GetFontClone();
                }
            }


            // The custom builder runs after the item exists and before ItemClick is wired, and it
            // receives the item's own ItemLinks and the same click handler.
            if (isCustomBarItem)
            {
                customCreateBarItem(manager, bar, ((BarSubItem)bar).ItemLinks, eventHandler);
            }

            if (bar == null)
            {
                LogUtil.ERROR(string.Format("BaseMenuUtils.CreateBarItem Item is NULL RawDat: {0}", rawData));
                return null;
            }

            // isBegin is handed back so the caller can start a new group when it adds this item's
            // link.
            bar.ItemClick += eventHandler;
            isBegin = item.IsBegin;

            return bar;
        }

        /// <summary>
        /// Resolves one resource name into menu structure. For "File:Open,Save", "File" is read
        /// recursively as a sub item, registered with the manager and added to items. "Open" and
        /// "Save" are then each read as resource names and added to File's ItemLinks. A brace
        /// resource returns its single item without adding it; list resources add their children
        /// themselves and return null.
        /// </summary>
        private static BarItem InternalReadBarItem(BarManager manager, BarItemLinkCollection items, string resName, string iconSize, bool isPopup, bool isMyself, ref bool isBegin, ItemClickEventHandler eventHandler)
        {
            if (GetString == null)
                return null;

            string source = GetString(resName);
            if (string.IsNullOrEmpty(source))
            {
                LogUtil.WARN(string.Format("BaseMenuUtils.InternalReadBarItem Resource Not Found Name: {0}", resName));
                return null;
            }

            // Leading whitespace is ignored, and a brace marks a single item definition; isMyself
            // decides whether it becomes a sub item or a button.
            if (source.TrimStart()[0] == '{')
            {
                return CreateBarItem(manager, source, iconSize, isMyself, ref isBegin, eventHandler);
            }

            //.//팝업메뉴
            string[] result = source.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            int index = 0;

            BarItem itemOwner = null;
            // Only exactly two colon-separated parts make an owner; with any other count, the
            // first part is read as a plain list.
            if (result.Length == 2)
            {
                itemOwner = InternalReadBarItem(manager, items, result[0], iconSize, isPopup, true, ref isBegin, eventHandler);
                if (itemOwner == null)
                    return null;

                if (manager != null)
                {
                    manager.Items.Add(itemOwner);
                }
                items.Add(itemOwner, isBegin);
                index = 1;
            }

            // Children go into the owner's links when there is an owner, otherwise straight into
            // the caller's collection.
            BarItemLinkCollection currentItems = (itemOwner == null) ? items : ((BarSubItem)itemOwner).ItemLinks;
            // Children become sub items only for a main-menu list without an owner, so top-level
            // names there act as dropdown headers. Under an owner or in popups they are buttons
            // unless a custom builder applies.
            bool isSelf = (index == 0 && isPopup == false);

            result = result[index].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // isBegin is shared by ref, so each link is added with the group flag set by the item
            // just read.
            foreach (var item in result)
            {
                BarItem tempItem = InternalReadBarItem(manager, currentItems, item, iconSize, isPopup, isSelf, ref isBegin, eventHandler);
                // Null means the name was missing or failed, or it was itself a list whose
                // children were already added.
                if (tempItem == null)   
                    continue;

                // foreach 메시지 정렬은 /app/resources 리소스의 순서에 따름.
                currentItems.Add(tempItem, isBegin);//.//리소스에서 선언된 순서대로 현재의 메뉴 그룹으로
               
            }
            // end foreach
            
            return null;
        }

        //.//메신저 화면의 새로운 메뉴 아이템을 생성
        public static void CreateMainMenu(BarManager manager, BarItemLinkCollection items, string resName, ItemClickEventHandler eventHandler)
        {
            bool isBegin = false;
            // Main menus use icon size "24" in silver mode and "16" otherwise. Passing isPopup
            // false lets top-level list entries become sub items.
            string size = UIUtils.IsSilverMode ? "24" : "16";
            InternalReadBarItem(manager, items, resName, size, false, false, ref isBegin, eventHandler);
        }

        public static void CreatePopupMenu(BarManager manager, BarItemLinkCollection items, string resName, ItemClickEventHandler eventHandler)
        {
            bool isBegin = false;
            string size = UIUtils.IsSilverMode ? "24" : "16";
            // A controller is created when missing so that its bar item font can be replaced with
            // the UIUtils font.
            if (manager.Controller == null)
                manager.Controller = new BarAndDockingController();
            manager.Controller.AppearancesBar.ItemsFont = UIUtils.GetFontClone();                        
            BarItem item = InternalReadBarItem(manager, items, resName, size, true, false, ref isBegin, eventHandler);

            //.//resource 문자열에 명칭만 있는 경우는 컨텍스트 메뉴 아이템으로 매뉴만 추가한다.
            if (items.Count == 0 && item != null)
            {
                if (manager != null)
                    manager.Items.Add(item);

                items.Add(item);
            }
        }

        public static void CreateToolBar(BarManager manager, BarItemLinkCollection items, string resName, ItemClickEventHandler eventHandler, bool isLarge)
        {
            bool isBegin = false;
            // Silver mode gives "32" for large and "24" for small; otherwise "24" for large and
            // "16" for small.
            string size = UIUtils.IsSilverMode ? (isLarge ? "32" : "24") : (isLarge ? "24" : "16");            
            if (manager.Controller == null)
                manager.Controller = new BarAndDockingController();
            manager.Controller.AppearancesBar.ItemsFont = UIUtils.GetFontClone();
            BarItem item = InternalReadBarItem(manager, items, resName, size, true, false, ref isBegin, eventHandler);
            if (items.Count == 0 && item != null)
            {
                manager.Items.Add(item);
                items.Add(item);
            }
        }

        /// <summary>
        /// Applies SetBarItemSizeMode to every link and, through InternalResetMenuSizeMode, to all
        /// nested sub item links at any depth.
        /// </summary>
        public static void ResetMenuSizeMode(BarItemLinkCollection items)
        {
            foreach (BarItemLink item in items)
            {
                InternalResetMenuSizeMode(item);
            }
        }

        //.//메뉴의 아이템 모드를 해상도 변경에 따라 
        private static void InternalResetMenuSizeMode(BarItemLink item)
        {
            SetBarItemSizeMode(item.Item);
            if (item.Item is BarSubItem)
            {
                foreach (BarItemLink i in ((BarSubItem)item.Item).ItemLinks)
                {
                    InternalResetMenuSizeMode(i);
                }
            }
        }

        /// <summary>
        /// Always reapplies the current font. Icons are replaced only for items whose Tag is a
        /// UxBarItem with a glyph name, unless the custom hook handles the item first.
        /// </summary>
        protected static void SetBarItemSizeMode(BarItem item)
        {
            //.//해상도 변경이나 메뉴 테마 변경 등에 따라 아이콘을 변경한다.

            string size = UIUtils.GetIconSize().ToString();
            item.Appearance.Font = UIUtils.GetFontClone();
            if (item.Tag == null)
                return;

            if (CustomSetBarItemSizeMode != null)
            {
                if (CustomSetBarItemSizeMode(item, size) == true)
                    return;
            }

            // The tag type is matched by its name, ignoring case.
            if (string.Compare(item.Tag.GetType().Name, "UxBarItem", true) == 0)
            {
                UxBarItem tag = item.Tag as UxBarItem;
                if (tag == null)
                    return;

                if (string.IsNullOrEmpty(tag.GlyphName))
                    return;

                // Old bitmaps are disposed before replacement. LargeGlyph is cleared and not
                // reloaded; only Glyph gets the icon of the new size.
                if (item.Glyph != null)
                {
                    item.Glyph.Dispose();
                    item.Glyph = null;
                }

                if (item.LargeGlyph != null)
                {
                    item.LargeGlyph.Dispose();
                    item.LargeGlyph = null;
                }

                item.Glyph = GetIconImage(tag.GlyphName, size);
            }
        }
    }//class BaseMenuUtils    
}//namespace Dorverix.CafeMessenger
