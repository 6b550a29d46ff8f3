/*
 * Shows a paged list of sent SMS messages and lets the user search, delete, view, print and save
 * them. Searches, scrolling to the end and page selection all go through RequestMessageList, which
 * asks SystemLoader.CafeCommand for a slice that starts at the number of rows already loaded.
 * GetSMSListCallback then adds only the messages not yet in the list. Selecting a single row fills
 * the lower detail pane and the PrintHandler, and the print and save buttons work from there.
 * Delete requests carry the search bar's date range, and the completion callback removes the
 * matching rows on the list's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Properties;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    public class SendSMSHistoryBoxControl : UnifiedBoxControlBase
    {
        #region Variables
        /// <summary>
        /// Created in SetPrint. It receives the detail text box each time a message is shown, so
        /// print and save use the message on screen.
        /// </summary>
        private PrintHandler print = null;
        /// <summary>
        /// Data of the row most recently selected on its own. ShowDetailMessage reads this field.
        /// </summary>
        private SMSListData smsData = null;
        /// <summary>
        /// Snapshot of the search bar's range. It is refreshed on every search and delete request
        /// and sent with list and delete commands.
        /// </summary>
        private DateTime searchStartDate, searchEndDate;
        private string searchText
        { get; set; }
        #endregion

        #region Properties
        private static ITransmitManager FileManager
        {
            get { return SystemLoader.FileManager; }
        }

        /// <summary>
        /// Also used as the starting offset of the next page request, so clearing the list makes
        /// the next request start at zero.
        /// </summary>
        public int CurrentCount
        {
            get { return lstView.Items.Count; }
        }

        public int ShownCount
        {
            get { return lstView.ShownCount; }
        }

        /// <summary>
        /// True when the lower split panel, which holds the detail view, is expanded. Setting it
        /// toggles Panel2Collapsed the other way.
        /// </summary>
        private bool IsDetailMessageView
        {
            get
            {
                return !splitContainer1.Panel2Collapsed;
            }
            set
            {
                this.splitContainer1.Panel2Collapsed = !value;
            }
        }
        #endregion

        /// <summary>
        /// Taken from the search bar on each search and used only when the search text is not
        /// blank.
        /// </summary>
        public UnifiedBoxSearchType SelectedSearchType
        {
            get;
            private set;
        }

        /// <summary>
        /// Index of the row selected on its own, or -1 when there is none. VisibleChanged uses it
        /// to reselect that row.
        /// </summary>
        private int lstIndex = -1;

        #region Public Members
        /// <summary>
        /// Builds the search bar with three search types: recipient, content and number. It wires
        /// the list's selection, scroll and owner-draw events, starts with the detail pane
        /// collapsed and hooks the print and save buttons.
        /// </summary>
        public SendSMSHistoryBoxControl()
        {
            InitializeComponent();
            this.SuspendLayout();
            List<ComboBoxValue<UnifiedBoxSearchType>> subSearchList = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            subSearchList.Add(new ComboBoxValue<UnifiedBoxSearchType>("수신자", UnifiedBoxSearchType.ReceverName));
            subSearchList.Add(new ComboBoxValue<UnifiedBoxSearchType>("내용", UnifiedBoxSearchType.Content));
            subSearchList.Add(new ComboBoxValue<UnifiedBoxSearchType>("번호", UnifiedBoxSearchType.PhoneNumber));

            searchBar = new UnifiedBoxSearchBar(subSearchList)
            {
                Dock = DockStyle.Top,
                Location = new System.Drawing.Point(0, 29),
                Name = "unifiedBoxSearchBar1",
                Margin = new Padding(0),
                TabIndex = 9
            };
            // The bar takes the size of its main strip only.
            searchBar.Size = searchBar.MainSearchBar.Size;

            Controls.Add(searchBar);

            // The calendars and the type dropdown are added to this control instead of inside the
            // bar, then brought to the front so they sit above the other children in z-order.
            Controls.Add(searchBar.MonthCalendarSDate);
            Controls.Add(searchBar.MonthCalendarEDate);
            Controls.Add(searchBar.SubSearchTypes);

            searchBar.MonthCalendarSDate.BringToFront();
            searchBar.MonthCalendarEDate.BringToFront();
            searchBar.SubSearchTypes.BringToFront();

            searchBar.SearchRequest += new EventHandler(SearchBar_SearchRequest);
            searchBar.DeleteRequest += new EventHandler(SearchBar_DeleteRequest);

            // Seeds the range from the bar's defaults so that a request made before any search,
            // for example from SelectedUnifiedBoxPage, still has dates.
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;
            
            lstView.OwnerDraw = true;
            lstView.SelectedIndexChanged += new EventHandler(List_SelectedIndexChanged);
            lstView.DoubleClick += new EventHandler(ShowRecvMessage);
            lstView.ScrollChanged += new ScrollEventHandler(ListScrollChanged);
            lstView.DrawItem += new DrawListViewItemEventHandler(LstView_DrawItem);
            lstView.DrawSubItem += new DrawListViewSubItemEventHandler(List_DrawSubItem);
            lstView.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(List_DrawColumnHeader);

            IsDetailMessageView = false;
            // Gives the list 70% of the split. With the designer height of 429 and the default
            // splitter width of 4, this is 433 * 7 / 10 = 303 in integer math.
            this.splitContainer1.SplitterDistance = (this.splitContainer1.Height + this.splitContainer1.SplitterWidth) * 7 / 10;
            SetPrint();
            SetDetailViewTop();

            VisibleChanged += new EventHandler(SMSHistoryBoxControl_VisibleChanged);
            this.ResumeLayout();
        }

        /// <summary>
        /// Adds the columns name, contents, number and date in this order. The order must match the
        /// string array built in ConvertListViewItem, because sub-items are placed by position.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            lstView.Columns.Clear();
            int i = 0;
            ColumnHeader ch = new ColumnHeader();
            ch.Name = "name";
            ch.Text = Localizer.GetString("Sid.Frm_Txt_ReceivedNm");
            ch.Width = 200;
            ch.TextAlign = HorizontalAlignment.Center;
            ch.DisplayIndex = i++;
            lstView.Columns.Add(ch);

            ch = new ColumnHeader();
            ch.Name = "contents";
            ch.Text = Localizer.GetString("Sid.Frm_Txt_Contents");
            ch.Width = 200;
            ch.TextAlign = HorizontalAlignment.Left;
            ch.DisplayIndex = i++;
            lstView.Columns.Add(ch);

            ch = new ColumnHeader();
            ch.Name = "number";
            ch.Text = Localizer.GetString("Sid.Frm_Txt_FullTel");
            ch.Width = 100;
            ch.TextAlign = HorizontalAlignment.Center;
            ch.DisplayIndex = i++;
            lstView.Columns.Add(ch);

            ch = new ColumnHeader();
            ch.Name = "date";
            ch.Text = Localizer.GetString("Sid.Frm_Txt_SendTime");
            ch.Width = 180;
            ch.TextAlign = HorizontalAlignment.Right;
            ch.DisplayIndex = i++;
            lstView.Columns.Add(ch);
        }
        #endregion

        #region ------ for UI Preview
        /// <summary>
        /// Reads every search setting from the bar first, so RequestMessageList sees the new
        /// values.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;
            SelectedSearchType = searchBar.SearchType;
            searchText = searchBar.SearchText;

            // Compares the yyyyMMdd forms as integers, so only the calendar day counts and any
            // time of day is ignored. A start day later than the end day is rejected before the
            // list is cleared.
            if (Convert.ToInt32(searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(searchEndDate.ToString("yyyyMMdd")))
            {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
                return;
            }

            // Clearing is required: CurrentCount is the request offset, so without it the new
            // search would skip as many results as there were old rows.
            lstView.Items.Clear();
            IsDetailMessageView = false;
            RequestMessageList();
        }

        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            IsDetailMessageView = false;

            // The clicked button's Tag holds the DeleteType. Any value other than Selected or All
            // does nothing, apart from the detail pane already being closed.
            if ((DeleteType)(sender as ImageTextButton).Tag == DeleteType.Selected)
            {
                DeleteSelectedMessage();
            }
            else if ((DeleteType)(sender as ImageTextButton).Tag == DeleteType.All)
            {
                DeleteAllMessage();
            }
        }

        /// <summary>
        /// Joins the msgIDs of the selected rows with commas. For example, IDs 11, 12 and 13 give
        /// "11,12,13", sent as one Selected delete request.
        /// </summary>
        private void DeleteSelectedMessage()
        {
            int selectedItemCount = lstView.SelectedItems.Count;

            if (selectedItemCount == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }
            
            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string msgIDs = "";

                for (int i = 0; i < selectedItemCount; ++i)
                {
                    ListViewItem item = lstView.SelectedItems[i];
                    SMSListData smsData = item.Tag as SMSListData;

                    // A row whose Tag is not SMSListData is logged and left out of the ID string.
                    if (smsData == null)
                    {
                        LogUtil.DLog.ERROR("[SMSHistoryBoxControl.barItem_SelectDel_ItemClick] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }

                    if (i == selectedItemCount - 1)
                        msgIDs += smsData.msgID;
                    else
                        msgIDs += smsData.msgID + ",";
                }
                MessageDeleteRequest(DeleteType.Selected, msgIDs);
            }
        }

        private void DeleteAllMessage()
        {
            if (MessageBox.Show("받은 메시지 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                MessageDeleteRequest(DeleteType.All, "");
            }
        }

        /// <summary>
        /// The date range is read again from the bar, not from the last search, so a delete uses
        /// whatever the bar shows now. All deletes pass an empty ID string.
        /// </summary>
        private void MessageDeleteRequest(DeleteType _delType, string _msgID)
        {
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;

            SystemLoader.CafeCommand.DeleteSMS(this, SMSDeleteCompleted, _delType, searchStartDate, searchEndDate, _msgID);
        }

        /// <summary>
        /// May run off the UI thread. Row changes are posted to the list with BeginInvoke, while
        /// the message box and the button update run from here.
        /// </summary>
        private void SMSDeleteCompleted(SMSDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.All)
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    lstView.Items.Clear();
                }));
            }
            else
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    foreach (long msgID in e.Items)
                    {
                        // Matches rows by msgID in the Tag. Every row's Tag is expected to be
                        // SMSListData here, because the cast is direct.
                        ListViewItem itm = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((SMSListData)i.Tag).msgID == msgID);
                        lstView.Items.Remove(itm);
                    }
                }));
            }

            MessageBox.Show("메시지 삭제가 완료 되었습니다.");
            OnListCountChanged();
        }
        #endregion

        #region Member Event

        /// <summary>
        /// When nothing is focused or selected, only the remembered index is cleared. A
        /// multi-selection closes the detail pane but keeps the previous lstIndex. A single
        /// selection stores its index and shows that message.
        /// </summary>
        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstView.FocusedItem == null || lstView.SelectedItems.Count == 0)
            {
                this.lstIndex = -1;
                return;
            }

            if (lstView.FocusedItem.Index == -1)
            {
                IsDetailMessageView = false;
                this.lstIndex = -1;
                return;
            }

            if (lstView.SelectedItems.Count > 1)
            {
                IsDetailMessageView = false;
                return;
            }

            this.lstIndex = lstView.FocusedItem.Index;

            ListViewItem listItem = lstView.Items[lstIndex];

            smsData = listItem.Tag as SMSListData;

            ShowDetailMessage(smsData);
        }

        /// <summary>
        /// When the control becomes visible again, it reselects and focuses the remembered row.
        /// </summary>
        private void SMSHistoryBoxControl_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible && lstIndex > -1)
            {
                lstView.Items[lstIndex].Selected = true;
                lstView.Focus();
            }
        }

        /// <summary>
        /// Writes the current smsData text into the rich text box and hands that box to the
        /// PrintHandler, then expands the detail pane if it is collapsed.
        /// </summary>
        private void ShowDetailMessage(SMSListData _msgData)
        {
            txt_Message.Text = smsData.msg.ToString();
            print.SetRichText(txt_Message);
            if (!IsDetailMessageView)
            {
                IsDetailMessageView = true;
            }
        }

        private void ShowRecvMessage(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies the silver mode setting to both buttons and attaches the print and save
        /// handlers. The constructor calls it once, after SetPrint.
        /// </summary>
        private void SetDetailViewTop()
        {
            btn_Print.IsSilverMode = UIUtils.IsSilverMode;
            btn_Print.Click += InternalDocumentPrint;

            btn_Save.IsSilverMode = UIUtils.IsSilverMode;
            btn_Save.Click += InternalDocumentSave;
        }

        private void SetPrint()
        {
            print = new PrintHandler(this);
        }

        /// <summary>
        /// Passes the message info to the shared handler under the frmUnifiedBox caller name.
        /// </summary>
        private void OnForwardMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageForward("frmUnifiedBox", info);
        }

        /// <summary>
        /// Maps each MessageType to a display label. Values not listed give an empty string.
        /// </summary>
        private string GetMessageType(MessageType _type)
        {
            string messageType = "";

            switch (_type)
            {
                case MessageType.Receive:
                    messageType = "받은 쪽지";
                    break;
                case MessageType.Send:
                    messageType = "보낸 쪽지";
                    break;
                case MessageType.Full:
                    messageType = "전체 쪽지";
                    break;
                default:
                    break;
            }

            return messageType;
        }

        /// <summary>
        /// Prints only after the user confirms. Any exception from naming or printing shows the
        /// cancellation message instead of the completion message.
        /// </summary>
        private void InternalDocumentPrint(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("문자 내용을 프린트 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    print.DocumentName = SetDocumentName();
                    print.PrintDirect(this, EventArgs.Empty);
                    MessageBox.Show("프린트가 완료되었습니다.");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("프린트가 취소되었습니다.");
            }
        }

        /// <summary>
        /// Saves the detail text as RTF after the user confirms. Any exception is reported as a
        /// failed save.
        /// </summary>
        private void InternalDocumentSave(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("문자 내용을 저장 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    print.DocumentName = SetDocumentName();
                    print.SaveRTF(this, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("문자 저장이 실패하였습니다.");
            }
        }

        private void OnReplyMessage(object sender, EventArgs e)
        {
        }

        private void OnAllReplyMessage(object sender, EventArgs e)
        {
        }

        private void OnForwardMessage(object sender, EventArgs e)
        {
        }

        private void OnReplySendMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageReply("frmUnifiedBox", info);
        }

        private string SetDocumentName()
        {
            string documentName = "";
            return documentName;
        }

        /// <summary>
        /// When the page is selected, it fetches more rows only if fewer are loaded than fit in the
        /// view. For example, with 0 rows and ShownCount 10, it sends a request.
        /// </summary>
        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            if (lstView.Items.Count < lstView.ShownCount)
            {
                RequestMessageList();
            }
        }
        #endregion

        #region List Event
        private void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void LstView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// For a column named ISREAD (matched without regard to case) with non-blank text, the text
        /// must be 0, 1 or 2 and selects one of three images. The image is centered in the column.
        /// With width 60 and a 16-pixel image, it is drawn at Bounds.X + 22. Every other cell is
        /// drawn the default way.
        /// </summary>
        private void List_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (String.Compare(e.Header.Name.ToUpper(), "ISREAD") == 0 && e.SubItem.Text.Trim().ToString().Length >= 1)
            {
                int i = Convert.ToInt32(e.SubItem.Text);
                Image messageStateImage = new Image[] { ResManager.GetShapeImage("heart_3"), ResManager.GetShapeImage("heart_1"), ResManager.GetShapeImage("heart_2") }[i];
                int stringOffset;
                if (e.Header.Width <= messageStateImage.Width)
                {
                    stringOffset = e.Bounds.X;
                }
                else
                {
                    stringOffset = e.Bounds.X + (e.Header.Width - messageStateImage.Width) / 2;
                }
                Rectangle rect = new Rectangle(stringOffset, e.Bounds.Y, messageStateImage.Width, messageStateImage.Height);

                e.Graphics.DrawImageUnscaledAndClipped(messageStateImage, rect);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Asks for ShownCount + 5 rows starting at CurrentCount. For example, 30 rows loaded and
        /// 12 visible request offset 30 and count 17. A blank or null search text sends
        /// MessageSearchType.NONE and an empty string, so the type is ignored.
        /// </summary>
        private void RequestMessageList()
        {
            bool searchItem = true;
            if (searchText == null || searchText.Trim() == "")
            {
                searchItem = false;
            }
            SystemLoader.CafeCommand.GetSMSList(this, GetSMSListCallback, searchStartDate, searchEndDate, CurrentCount, ShownCount + 5, searchItem ? UnifiedBoxUtils.getSearchType(SelectedSearchType) : MessageSearchType.NONE, searchItem ? searchText : "");
        }

        /// <summary>
        /// Merges a returned page into the list on the list's thread. The try block covers only
        /// posting the work, because the lambda runs later.
        /// </summary>
        private void GetSMSListCallback(SMSListEventArgs e)
        {
            try
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    // Indexes the msgIDs already shown, so pages that overlap earlier ones add no
                    // duplicate rows.
                    Dictionary<long, SMSListData> newDic = new Dictionary<long, SMSListData>();

                    foreach (ListViewItem item in lstView.Items)
                    {
                        SMSListData data = item.Tag as SMSListData;
                        if (data != null)
                        {
                            newDic.Add(data.msgID, data);
                        }
                    }

                    ListViewItem lvi = null;
                    foreach (SMSListData msg in e.SMSList)
                    {
                        if (!newDic.ContainsKey(msg.msgID))
                        {
                            lvi = ConvertListViewItem(msg);
                            if (lvi != null)
                            {
                                // The Tag holds the source data. Delete, selection and this dedup
                                // step all read it back.
                                lvi.Tag = msg;
                                lstView.Items.Add(lvi);
                            }
                        }
                    }
                    OnListCountChanged();
                }));
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("[SMSHistoryBoxControl.GetSMSListCallback] SMS List Add Fail!! Success:{0} Ex:{1}", e.Success, ex);
            }
        }

        /// <summary>
        /// Builds the four column texts in the column order, with the date formatted as local
        /// normal time and image index 0.
        /// </summary>
        private ListViewItem ConvertListViewItem(SMSListData msg)
        {
            return (new ListViewItem(
                    new String[] {
                            msg.name
                        ,   msg.msg
                        ,   msg.number
                        ,   CoreUtils.GetDateTime(msg.date, CoreUtils.Locale.Local, CoreUtils.TimeView.Normal)
                }, 0));
        }

        /// <summary>
        /// Calls itself again on the UI thread when needed. Both delete buttons are enabled only
        /// while the list has at least one row.
        /// </summary>
        private void OnListCountChanged()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(OnListCountChanged));
                return;
            }

            searchBar.BtnSelDel.Enabled = searchBar.BtnAllDel.Enabled = lstView.Items.Count > 0;
        }

        /// <summary>
        /// Only vertical scrolling matters. ScrollEventType.Last, meaning the scroll reached the
        /// end, triggers the next page request, which is how the list pages in more rows.
        /// </summary>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll)
            {
                return;
            }

            LogUtil.DLog.DEBUG("[SendMessageBoxControl.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}"
                , e.Type, e.NewValue, e.OldValue
                , lstView.VScrollMin, lstView.VScrollMax
                , lstView.ShownCount, lstView.VScrollMax - lstView.ShownCount);

            if (e.Type == ScrollEventType.Last)
            {
                RequestMessageList();
            }
        }

        /// <summary>
        /// Alternates the sort: None or Ascending becomes Descending, otherwise Ascending. A new
        /// comparer for the clicked column is set before Sort runs.
        /// </summary>
        private void List_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (lstView.Sorting == SortOrder.Ascending || lstView.Sorting == SortOrder.None)
            {
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "desc");
                lstView.Sorting = SortOrder.Descending;

                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text;
            }
            else
            {
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "asc");
                lstView.Sorting = SortOrder.Ascending;

                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text;
            }

            lstView.Sort();
        }

        /// <summary>
        /// Zero sizes return early because a Bitmap needs positive dimensions. Otherwise it paints
        /// the list area white and places the background image 100 pixels in from the bottom-right
        /// corner. For example, a width of 639 and an image width of 200 put it at x = 339.
        /// </summary>
        void LstView_SizeChanged(object sender, EventArgs e)
        {
            if (lstView.Width == 0 || lstView.Height == 0)
            {
                return;
            }
            Image newBackground = Localizer.Active.GetImage("bg_message");
            Bitmap newImg = new Bitmap(lstView.Width, lstView.Height);

            using (Graphics graph = Graphics.FromImage(newImg))
            {
                SolidBrush aBrush = new SolidBrush(Color.White);
                graph.FillRectangle(aBrush, 0, 0, lstView.Width, lstView.Height);
                graph.DrawImage(newBackground, lstView.Width - newBackground.Width - 100, lstView.Height - newBackground.Height - 100);
            }

            lstView.BackgroundImage = newImg;
        }
        #endregion

        #region ---- Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a horizontal split. The top holds the owner-drawn list. The bottom holds a bar
        /// with the print and save buttons, the read-only message box and an attachment panel that
        /// starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendSMSHistoryBoxControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstView = new Dorverix.CafeMessenger.Controls.ScrollListView();
            this.pnl_MiddleControl = new System.Windows.Forms.Panel();
            this.pnl_addedFile_1 = new System.Windows.Forms.Panel();
            this.pnl_addedFileMiddle_1 = new System.Windows.Forms.Panel();
            this.pnl_fileBack = new System.Windows.Forms.Panel();
            this.vscrBar_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.btn_allDownload_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.lbl_allDownloadIcon_1 = new System.Windows.Forms.Label();
            this.pnl_addFileTop_1 = new System.Windows.Forms.Panel();
            this.btn_addedFileCount_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.btn_addedFile_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.txt_Message = new Dorverix.Windows.Forms.EmoticonRichTextBox();
            this.pnl_TopControl = new System.Windows.Forms.Panel();
            this.pnl_detailSplitter = new System.Windows.Forms.Panel();
            this.btn_Save = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_Print = new Dorverix.CafeMessenger.ImageTextButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnl_MiddleControl.SuspendLayout();
            this.pnl_addedFile_1.SuspendLayout();
            this.pnl_addedFileMiddle_1.SuspendLayout();
            this.pnl_fileBack.SuspendLayout();
            this.btn_allDownload_1.SuspendLayout();
            this.pnl_addFileTop_1.SuspendLayout();
            this.pnl_TopControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lstView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnl_MiddleControl);
            this.splitContainer1.Panel2.Controls.Add(this.pnl_TopControl);
            this.splitContainer1.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 5;
            // 
            // lstView
            // 
            this.lstView.BackColor = System.Drawing.Color.White;
            this.lstView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.GridLinesColor = System.Drawing.Color.Empty;
            this.lstView.ItemHeight = 24;
            this.lstView.Location = new System.Drawing.Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.OwnerDraw = true;
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new System.Drawing.Size(639, 220);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // pnl_MiddleControl
            // 
            this.pnl_MiddleControl.BackColor = System.Drawing.Color.White;
            this.pnl_MiddleControl.Controls.Add(this.pnl_addedFile_1);
            this.pnl_MiddleControl.Controls.Add(this.txt_Message);
            this.pnl_MiddleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_MiddleControl.Location = new System.Drawing.Point(0, 34);
            this.pnl_MiddleControl.Name = "pnl_MiddleControl";
            this.pnl_MiddleControl.Size = new System.Drawing.Size(639, 171);
            this.pnl_MiddleControl.TabIndex = 4;
            // 
            // pnl_addedFile_1
            // 
            this.pnl_addedFile_1.BackColor = System.Drawing.Color.White;
            this.pnl_addedFile_1.Controls.Add(this.pnl_addedFileMiddle_1);
            this.pnl_addedFile_1.Controls.Add(this.pnl_addFileTop_1);
            this.pnl_addedFile_1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_addedFile_1.Location = new System.Drawing.Point(444, 0);
            this.pnl_addedFile_1.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_addedFile_1.Name = "pnl_addedFile_1";
            this.pnl_addedFile_1.Size = new System.Drawing.Size(195, 171);
            this.pnl_addedFile_1.TabIndex = 3;
            this.pnl_addedFile_1.Visible = false;
            // 
            // pnl_addedFileMiddle_1
            // 
            this.pnl_addedFileMiddle_1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_addedFileMiddle_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_addedFileMiddle_1.Controls.Add(this.pnl_fileBack);
            this.pnl_addedFileMiddle_1.Controls.Add(this.btn_allDownload_1);
            this.pnl_addedFileMiddle_1.Location = new System.Drawing.Point(0, 25);
            this.pnl_addedFileMiddle_1.Name = "pnl_addedFileMiddle_1";
            this.pnl_addedFileMiddle_1.Size = new System.Drawing.Size(195, 146);
            this.pnl_addedFileMiddle_1.TabIndex = 9;
            // 
            // pnl_fileBack
            // 
            this.pnl_fileBack.Controls.Add(this.vscrBar_ScrollBar);
            this.pnl_fileBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_fileBack.Location = new System.Drawing.Point(0, 0);
            this.pnl_fileBack.Name = "pnl_fileBack";
            this.pnl_fileBack.Size = new System.Drawing.Size(193, 116);
            this.pnl_fileBack.TabIndex = 11;
            // 
            // vscrBar_ScrollBar
            // 
            this.vscrBar_ScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vscrBar_ScrollBar.LargeChange = 1;
            this.vscrBar_ScrollBar.Location = new System.Drawing.Point(175, 0);
            this.vscrBar_ScrollBar.Name = "vscrBar_ScrollBar";
            this.vscrBar_ScrollBar.Size = new System.Drawing.Size(18, 116);
            this.vscrBar_ScrollBar.TabIndex = 0;
            // 
            // btn_allDownload_1
            // 
            this.btn_allDownload_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(159)))), ((int)(((byte)(230)))));
            this.btn_allDownload_1.CancelUncheck = false;
            this.btn_allDownload_1.Checked = false;
            this.btn_allDownload_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_allDownload_1.Controls.Add(this.lbl_allDownloadIcon_1);
            this.btn_allDownload_1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_allDownload_1.FaceDivideCount = 1;
            this.btn_allDownload_1.FaceImage = null;
            this.btn_allDownload_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_allDownload_1.ForeColor = System.Drawing.Color.White;
            this.btn_allDownload_1.IsCheckAble = false;
            this.btn_allDownload_1.Location = new System.Drawing.Point(0, 116);
            this.btn_allDownload_1.Margin = new System.Windows.Forms.Padding(0);
            this.btn_allDownload_1.Name = "btn_allDownload_1";
            this.btn_allDownload_1.NewImageVisible = false;
            this.btn_allDownload_1.Size = new System.Drawing.Size(193, 28);
            this.btn_allDownload_1.TabIndex = 12;
            this.btn_allDownload_1.Text = "전체 받기";
            this.btn_allDownload_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_allDownload_1.TooltipHoldingTime = 2000;
            this.btn_allDownload_1.TooltipText = null;
            // 
            // lbl_allDownloadIcon_1
            // 
            this.lbl_allDownloadIcon_1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_allDownloadIcon_1.Image = global::Dorverix.CafeMessenger.Properties.Resources.ctrl_unibox_down;
            this.lbl_allDownloadIcon_1.Location = new System.Drawing.Point(120, 5);
            this.lbl_allDownloadIcon_1.Name = "lbl_allDownloadIcon_1";
            this.lbl_allDownloadIcon_1.Size = new System.Drawing.Size(17, 17);
            this.lbl_allDownloadIcon_1.TabIndex = 8;
            // 
            // pnl_addFileTop_1
            // 
            this.pnl_addFileTop_1.BackColor = System.Drawing.Color.White;
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFileCount_1);
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFile_1);
            this.pnl_addFileTop_1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_addFileTop_1.Location = new System.Drawing.Point(0, 0);
            this.pnl_addFileTop_1.Name = "pnl_addFileTop_1";
            this.pnl_addFileTop_1.Size = new System.Drawing.Size(195, 25);
            this.pnl_addFileTop_1.TabIndex = 8;
            // 
            // btn_addedFileCount_1
            // 
            this.btn_addedFileCount_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_addedFileCount_1.BackColor = System.Drawing.Color.White;
            this.btn_addedFileCount_1.CancelUncheck = false;
            this.btn_addedFileCount_1.Checked = false;
            this.btn_addedFileCount_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_addedFileCount_1.FaceDivideCount = 1;
            this.btn_addedFileCount_1.FaceImage = null;
            this.btn_addedFileCount_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_addedFileCount_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(188)))), ((int)(((byte)(50)))));
            this.btn_addedFileCount_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFileCount_1.Image")));
            this.btn_addedFileCount_1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFileCount_1.IsCheckAble = false;
            this.btn_addedFileCount_1.Location = new System.Drawing.Point(145, 1);
            this.btn_addedFileCount_1.Name = "btn_addedFileCount_1";
            this.btn_addedFileCount_1.NewImageVisible = false;
            this.btn_addedFileCount_1.Size = new System.Drawing.Size(40, 21);
            this.btn_addedFileCount_1.TabIndex = 9;
            this.btn_addedFileCount_1.Text = "(5)";
            this.btn_addedFileCount_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_addedFileCount_1.TooltipHoldingTime = 2000;
            this.btn_addedFileCount_1.TooltipText = null;
            // 
            // btn_addedFile_1
            // 
            this.btn_addedFile_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_addedFile_1.BackColor = System.Drawing.Color.White;
            this.btn_addedFile_1.CancelUncheck = false;
            this.btn_addedFile_1.Checked = false;
            this.btn_addedFile_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_addedFile_1.FaceDivideCount = 1;
            this.btn_addedFile_1.FaceImage = null;
            this.btn_addedFile_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_addedFile_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFile_1.Image")));
            this.btn_addedFile_1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_addedFile_1.IsCheckAble = false;
            this.btn_addedFile_1.Location = new System.Drawing.Point(72, 1);
            this.btn_addedFile_1.Name = "btn_addedFile_1";
            this.btn_addedFile_1.NewImageVisible = false;
            this.btn_addedFile_1.Size = new System.Drawing.Size(73, 21);
            this.btn_addedFile_1.TabIndex = 8;
            this.btn_addedFile_1.Text = "첨부파일";
            this.btn_addedFile_1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFile_1.TooltipHoldingTime = 2000;
            this.btn_addedFile_1.TooltipText = null;
            // 
            // txt_Message
            // 
            this.txt_Message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Message.AutoSize = true;
            this.txt_Message.BackColor = System.Drawing.Color.White;
            this.txt_Message.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_Message.Location = new System.Drawing.Point(10, 0);
            this.txt_Message.Margin = new System.Windows.Forms.Padding(10);
            this.txt_Message.Name = "txt_Message";
            this.txt_Message.ReadOnly = true;
            this.txt_Message.Size = new System.Drawing.Size(435, 171);
            this.txt_Message.TabIndex = 2;
            this.txt_Message.Text = "  txt_Message";
            // 
            // pnl_TopControl
            // 
            this.pnl_TopControl.BackColor = System.Drawing.Color.White;
            this.pnl_TopControl.Controls.Add(this.btn_Save);
            this.pnl_TopControl.Controls.Add(this.btn_Print);
            this.pnl_TopControl.Controls.Add(this.pnl_detailSplitter);
            this.pnl_TopControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_TopControl.Location = new System.Drawing.Point(0, 0);
            this.pnl_TopControl.Name = "pnl_TopControl";
            this.pnl_TopControl.Size = new System.Drawing.Size(639, 34);
            this.pnl_TopControl.TabIndex = 3;
            // 
            // pnl_detailSplitter
            // 
            this.pnl_detailSplitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.pnl_detailSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_detailSplitter.Location = new System.Drawing.Point(0, 33);
            this.pnl_detailSplitter.Name = "pnl_detailSplitter";
            this.pnl_detailSplitter.Size = new System.Drawing.Size(639, 1);
            this.pnl_detailSplitter.TabIndex = 5;
            // 
            // btn_Save
            // 
            this.btn_Save.AutoSize = true;
            this.btn_Save.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Save.DefaultImage")));
            this.btn_Save.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Image = ((System.Drawing.Image)(resources.GetObject("btn_Save.Image")));
            this.btn_Save.IsSilverMode = false;
            this.btn_Save.Location = new System.Drawing.Point(55, 0);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Save.SilverImage")));
            this.btn_Save.Size = new System.Drawing.Size(55, 33);
            this.btn_Save.TabIndex = 14;
            this.btn_Save.Text = "저장";
            this.btn_Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Save.UseVisualStyleBackColor = true;
            // 
            // btn_Print
            // 
            this.btn_Print.AutoSize = true;
            this.btn_Print.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Print.DefaultImage")));
            this.btn_Print.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Print.FlatAppearance.BorderSize = 0;
            this.btn_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Print.Image = ((System.Drawing.Image)(resources.GetObject("btn_Print.Image")));
            this.btn_Print.IsSilverMode = false;
            this.btn_Print.Location = new System.Drawing.Point(0, 0);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Print.SilverImage")));
            this.btn_Print.Size = new System.Drawing.Size(55, 33);
            this.btn_Print.TabIndex = 13;
            this.btn_Print.Text = "인쇄";
            this.btn_Print.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Print.UseVisualStyleBackColor = true;
            // 
            // SendSMSHistoryBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Name = "SendSMSHistoryBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnl_MiddleControl.ResumeLayout(false);
            this.pnl_MiddleControl.PerformLayout();
            this.pnl_addedFile_1.ResumeLayout(false);
            this.pnl_addedFileMiddle_1.ResumeLayout(false);
            this.pnl_fileBack.ResumeLayout(false);
            this.btn_allDownload_1.ResumeLayout(false);
            this.pnl_addFileTop_1.ResumeLayout(false);
            this.pnl_TopControl.ResumeLayout(false);
            this.pnl_TopControl.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created in InitializeComponent. The code above uses lstView, txt_Message,
        /// splitContainer1, btn_Print and btn_Save.
        /// </summary>
        private Dorverix.CafeMessenger.Controls.ScrollListView lstView;
        private Dorverix.Windows.Forms.EmoticonRichTextBox txt_Message;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnl_MiddleControl;
        private System.Windows.Forms.Panel pnl_TopControl;
        private System.Windows.Forms.Panel pnl_detailSplitter;
        private System.Windows.Forms.Panel pnl_addedFile_1;
        private System.Windows.Forms.Panel pnl_addFileTop_1;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_addedFileCount_1;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_addedFile_1;
        private System.Windows.Forms.Panel pnl_addedFileMiddle_1;
        private System.Windows.Forms.Panel pnl_fileBack;
        private System.Windows.Forms.VScrollBar vscrBar_ScrollBar;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_allDownload_1;
        private System.Windows.Forms.Label lbl_allDownloadIcon_1;
        private ImageTextButton btn_Save;
        private ImageTextButton btn_Print;
        #endregion
    }
}
