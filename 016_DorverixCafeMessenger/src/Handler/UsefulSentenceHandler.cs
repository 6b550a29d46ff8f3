/*
 * Keeps a menu of saved sentences in step with DataManager's sentence table and types a chosen
 * sentence into a text box. There are two variants with the same flow, one for a WinForms
 * drop-down and one for DevExpress bar items. Each constructor fills the menu from the active
 * rows, subscribes to the static UsefulSentenceChanged event, and unsubscribes when its control is
 * disposed. Every entry carries its UsefulSentenceInfo in Tag. Change events add an entry on
 * Create, and on Remove they drop the entry whose shortcut string matches. Clicking an entry
 * replaces the text box selection with the sentence.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Data.Info;
using System.Data;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.Data;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Handler
{
    internal class UsefulSentenceHandler : IUsefulSentenceHandler
    {
        private Control _owner;
        private ToolStripDropDown _context;
        private RichTextBox _textbox;

        public UsefulSentenceHandler(Control owner, ToolStripDropDown context, RichTextBox textBox)
        {
            _owner = owner;
            _context = context;
            _textbox = textBox;

            DataManager.UsefulSentenceChanged += new EventHandler<UsefulSentenceEventArgs>(UsefulSentenceChanged);
            // Removing a freshly built delegate works because delegates compare equal by target
            // and method; tying removal to the owner's Disposed stops the static event from
            // holding this handler after the owner is gone.
            _owner.Disposed += delegate { DataManager.UsefulSentenceChanged -= new EventHandler<UsefulSentenceEventArgs>(UsefulSentenceChanged); };

            // Layout is suspended while many items are added, so the drop-down lays itself out
            // once at ResumeLayout.
            _context.SuspendLayout();

            foreach (DataRow row in DataManager.UsefulSentence.Rows)
            {
                // Only rows that pass DataRowIsActive become items, and rows whose conversion
                // yields null are skipped.
                if (row.DataRowIsActive())
                {
                    UsefulSentenceInfo info = UsefulSentenceInfo.ConvertDataFromDataRow(row);

                    if (info != null)
                    {
                        ToolStripMenuItem menu = new ToolStripMenuItem();
                        menu.ShortcutKeys = info.GetShortcutKeys();
                        menu.Text = info.Sentence;
                        menu.Tag = info;

                        menu.Click += new EventHandler(InsertUsefulSentece);
                        _context.Items.Add(menu);
                    }
                }
            }

            _context.ResumeLayout();
        }

        /// <summary>
        /// Overload that fills the button's own drop-down.
        /// </summary>
        public UsefulSentenceHandler(Control owner, ToolStripDropDownButton context, RichTextBox textBox)
            : this(owner, context.DropDown, textBox)
        {
        }

        private void UsefulSentenceChanged(object sender, UsefulSentenceEventArgs e)
        {
            // The event can be raised off the UI thread; Invoke reruns this method on the owner's
            // thread and waits for it, because menu items may only be changed there.
            if (_owner.InvokeRequired)
            {
                _owner.Invoke(new EventHandler<UsefulSentenceEventArgs>(UsefulSentenceChanged), new object[] { sender, e });
                return;
            }

            _context.SuspendLayout();

            foreach (var sentenceInfo in e.Infos)
            {
                // Action types other than Create and Remove are ignored.
                if (sentenceInfo.ActionType == ActionType.Create)
                {
                    ContextMenuAdd(sentenceInfo);
                }
                else if (sentenceInfo.ActionType == ActionType.Remove)
                {
                    ContextMenuRemove(sentenceInfo);
                }
            }

            _context.ResumeLayout();
        }

        private void ContextMenuAdd(UsefulSentenceInfo info)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem();

            menu.ShortcutKeys = info.GetShortcutKeys();
            menu.Text = info.Sentence;
            menu.Tag = info;

            menu.Click += new EventHandler(InsertUsefulSentece);
            _context.Items.Add(menu);
        }

        private void ContextMenuRemove(UsefulSentenceInfo info)
        {
            // Entries are matched by ToShortcutString rather than by object identity, so the info
            // in the event need not be the same instance stored in Tag. Items that are not menu
            // items or carry no UsefulSentenceInfo, such as separators, are skipped.
            foreach (ToolStripItem item in _context.Items)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;

                if (menu != null)
                {
                    UsefulSentenceInfo usInfo = menu.Tag as UsefulSentenceInfo;

                    if (usInfo != null && string.Equals(usInfo.ToShortcutString(), info.ToShortcutString()))
                    {
                        _context.Items.Remove(menu);
                        // Only the first match is removed; the break also ends the loop right
                        // after Items changes, which would otherwise make the enumeration throw on
                        // its next step.
                        break;
                    }
                }
            }
        }

        private void InsertUsefulSentece(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu == null)
            {
                return;
            }

            UsefulSentenceInfo info = menu.Tag as UsefulSentenceInfo;

            if (info == null)
            {
                return;
            }

            // Setting SelectedText replaces the current selection, or inserts at the caret when
            // nothing is selected.
            _textbox.SelectedText = info.Sentence;
        }
    }

    internal class UsefulSentenceHandlerDevExpress : IUsefulSentenceHandler
    {
        private BarManager _barMgr;
        private BarItemLinkCollection _barItemCollection;
        private RichTextBox _textbox;
        
        public UsefulSentenceHandlerDevExpress(BarManager barManager, BarItemLinkCollection barItemCollection, RichTextBox textBox)
        {
            _barMgr = barManager;
            _barItemCollection = barItemCollection;
            _textbox = textBox;

            // In this variant, unsubscription follows the text box's disposal.
            DataManager.UsefulSentenceChanged += new EventHandler<UsefulSentenceEventArgs>(UsefulSentenceChanged);
            
            _textbox.Disposed += delegate { DataManager.UsefulSentenceChanged -= new EventHandler<UsefulSentenceEventArgs>(UsefulSentenceChanged); };

            // This guard covers only the foreach below; with no table loaded, the menu starts
            // empty and only change events fill it.
            if(DataManager.UsefulSentence != null)
            foreach (DataRow row in DataManager.UsefulSentence.Rows)
            {
                if (row.DataRowIsActive())
                {
                    UsefulSentenceInfo info = UsefulSentenceInfo.ConvertDataFromDataRow(row);

                    if (info != null)
                    {
                        BarItem item = new BarButtonItem(_barMgr, info.Sentence);
                        item.Tag = info;

                        item.ItemClick += new ItemClickEventHandler(InsertUsefulSentece);
                        _barMgr.Items.Add(item);
                        // Each button is registered with the bar manager and also linked into the
                        // target collection, which is where the menu shows it.
                        _barItemCollection.Add(item);
                    }

                }
            }
        }

        /// <summary>
        /// Overload that fills a popup menu's item links.
        /// </summary>
        public UsefulSentenceHandlerDevExpress(BarManager barManager, PopupMenu popupMenu, RichTextBox textBox)
            : this(barManager, popupMenu.ItemLinks, textBox)
        {
        }

        private void UsefulSentenceChanged(object sender, UsefulSentenceEventArgs e)
        {
            // Same thread handoff as the WinForms variant, using the text box as the UI-thread
            // anchor.
            if (_textbox.InvokeRequired)
            {
                _textbox.Invoke(new EventHandler<UsefulSentenceEventArgs>(UsefulSentenceChanged), new object[] { sender, e });
                return;
            }

            foreach (var sentenceInfo in e.Infos)
            {
                if (sentenceInfo.ActionType == ActionType.Create)
                {
                    ContextMenuAdd(sentenceInfo);
                }
                else if (sentenceInfo.ActionType == ActionType.Remove)
                {
                    ContextMenuRemove(sentenceInfo);
                }
            }
        }

        private void ContextMenuAdd(UsefulSentenceInfo info)
        {
            BarItem item = new BarButtonItem(_barMgr, info.Sentence);
            item.Tag = info;

            item.ItemClick += new ItemClickEventHandler(InsertUsefulSentece);
            _barMgr.Items.Add(item);
            _barItemCollection.Add(item);

        }

        private void ContextMenuRemove(UsefulSentenceInfo info)
        {
            BarItemLink link = null;
            // The matching link is only recorded inside the loop and removed after it, so the
            // collection is not changed while it is being enumerated.
            foreach (BarItemLink linkItem in _barItemCollection)
            {
                BarItem item = linkItem.Item;
                if (item != null)
                {

                    UsefulSentenceInfo usInfo = item.Tag as UsefulSentenceInfo;
                    if (usInfo != null && string.Equals(usInfo.ToShortcutString(), info.ToShortcutString()))
                    {
                        link = linkItem;
                        break;
                    } 
                }
            }

            if(link!=null)
                _barItemCollection.Remove(link);

        }

        private void InsertUsefulSentece(object sender, ItemClickEventArgs e)
        {
            // e.Item is the clicked bar item, and its Tag holds the sentence.
            BarItem barItem = e.Item;

            if (barItem == null)
            {
                return;
            }

            UsefulSentenceInfo info = barItem.Tag as UsefulSentenceInfo;

            if (info == null)
            {
                return;
            }

            _textbox.SelectedText = info.Sentence;
        }

    }
}
