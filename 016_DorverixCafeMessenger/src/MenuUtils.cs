namespace Dorverix.CafeMessenger
{
    using System.Collections.Generic;
    using System.Drawing;
    using DevExpress.XtraBars;
    using Dorverix.CafeMessenger.Data;

    /// <summary>
    /// The messenger's menu builder: BaseMenuUtils reads menu definitions and icons through the
    /// Localizer once this class is first used (creating an instance is enough), and the presence
    /// menu is built from the status list.
    /// </summary>
    internal class MenuUtils : BaseMenuUtils
    {
        static MenuUtils()
        {
            GetIconImage = (name, size) => Localizer.Active.GetIconImage(name, size) as Bitmap;
            GetString = Localizer.GetString;
            CustomSetBarItemSizeMode = SetStatusItemSizeMode;
            // A menu item with "m":"status" (the tray's and the main menu's My status) lists the
            // statuses; choosing one sets my status, as in the status popup.
            AddCreateBarItemAction("status", (manager, owner, items, handler) =>
                CreateStatusItems(manager, owner, items, handler + Manager.MessengerActionHandler.StatusSelected));
        }

        /// <summary>
        /// One check button per selectable status, tagged with its StatusInfo, under itemOwner or
        /// into items when there is no owner.
        /// </summary>
        internal static void CreateStatusItems(BarManager manager, BarItem itemOwner, BarItemLinkCollection items, ItemClickEventHandler handler)
        {
            BarItemLinkCollection links = itemOwner is BarSubItem ? ((BarSubItem)itemOwner).ItemLinks : items;
            foreach (StatusInfo status in ClientUtils.StatusList)
            {
                if (!status.Useable || !status.Visible)
                    continue;

                BarButtonItem item = new BarButtonItem(manager, status.Text);
                item.ButtonStyle = BarButtonStyle.Check;
                item.Tag = status;
                item.Glyph = Localizer.GetStatusImage(status.Code, UIUtils.GetIconSize()) as Bitmap;
                item.ItemClick += handler;
                links.Add(item);
            }
        }

        /// <summary>
        /// The items of the manager with the given name.
        /// </summary>
        internal static BarItem[] GetBarItems(BarManager manager, string itemName)
        {
            List<BarItem> ret = new List<BarItem>();
            if (manager == null)
                return ret.ToArray();

            foreach (BarItem item in manager.Items)
            {
                if (item.Name == itemName)
                    ret.Add(item);
            }
            return ret.ToArray();
        }

        private static bool SetStatusItemSizeMode(BarItem item, string iconSize)
        {
            StatusInfo status = item.Tag as StatusInfo;
            if (status == null)
                return false;

            item.Glyph = Localizer.GetStatusImage(status.Code, int.Parse(iconSize)) as Bitmap;
            return true;
        }
    }
}
