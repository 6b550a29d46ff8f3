/*
 * Shows chat messages as paragraphs in a flow document inside a scrolling viewer, and keeps each
 * message's item view in a dictionary keyed by chat id, so adding an id that is already present
 * updates that view instead of adding it twice. AddChatModel builds the view, places its paragraph
 * by sequence number, forwards the view's events to this control's events and gives the model a
 * picture lookup. The lookup and SetUserPicture share a pending-request list and a per-user
 * picture dictionary: a lookup may ask the host for a picture once, and SetUserPicture later
 * stores it and notifies the subscribed models. Scroll changes raise events when the top or the
 * bottom is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;
using Dorverix.CafeMessenger.WpfControls.Data;
using Dorverix.CafeMessenger.WpfControls.Enums;
using Dorverix.CafeMessenger.WpfControls.Utils;

namespace Dorverix.CafeMessenger.WpfControls.ChatControls
{
	/// <summary>
	/// ChatContainerView.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class ChatContainerView : UserControl
	{
		/// <summary>
		/// Raised by SetUserPicture; every model added through AddChatModel subscribes its
		/// SetUserPicture to it.
		/// </summary>
		internal delegate void UserPictuerReceivedDelegate(string userId, PictureInfo picInfo);
		internal event UserPictuerReceivedDelegate UserPictureReceiveCompleted;
		public delegate void UserPictureRequestDelegate(string userId);
		/// <summary>
		/// Set by the host and called with a user id when FindUserPictureInfo asks for a picture.
		/// </summary>
		public UserPictureRequestDelegate UserPictureRequestHandler;

		public event System.EventHandler ToUpScrolled;
		public event System.EventHandler ToBottomScrolled;
		public event System.EventHandler RetryChatSendClicked;		//다시 보내기 버튼을 눌렀을때
		public event EventHandler UnReadCountMouseOver;
		public event EventHandler UnReadCountMouseLeave;
		public event EventHandler<ThumbnailClickEventArgs> ThumbnailClicked;
		public event EventHandler<FileOpenEventArgs> FileOpenClicked; 
		public event EventHandler<FileSaveEventArgs> FileSaveClicked;

		private ScrollViewer scrollViewer;

		/// <summary>
		/// Walks down the first child at each level until a ScrollViewer is found, then caches it.
		/// A leaf reached first returns null without caching, so a later call searches again.
		/// </summary>
		public ScrollViewer ScrollViewer
		{
			get
			{
				if (scrollViewer != null) return scrollViewer;

				//Look down the visual tree ..
				DependencyObject p = this;
				while (!(p is ScrollViewer))
				{
					if (VisualTreeHelper.GetChildrenCount(p) > 0)
						p = VisualTreeHelper.GetChild((Visual)p, 0);
					else
						return null;
				}

				scrollViewer = p as ScrollViewer;
				return scrollViewer;
			}
		}

		/// <summary>
		/// When true, every newly added message scrolls the view to the end.
		/// </summary>
		public bool AutoScrollToEnd { get; set; }

		private Dictionary<string, PictureInfo> _dicUserPictures = new Dictionary<string, PictureInfo>();
		public Dictionary<string, PictureInfo> UserPictureDictionary
		{
			get
			{
				return _dicUserPictures;
			}
		}

		/// <summary>
		/// User ids whose picture request is still outstanding, so each user is asked only once
		/// until SetUserPicture answers.
		/// </summary>
		public List<string> picReqs = new List<string>();

		/// <summary>
		/// Item views keyed by ChatId. The key decides whether AddChatModel adds a view or updates
		/// one.
		/// </summary>
		public Dictionary<string, ChatItemView> ChatItemCash { get; private set; }
		
		public int ShownCount
		{
			get
			{
				// Estimates rows at 14 pixels each, so a 700-pixel height gives 50. A zero height
				// (not yet laid out) gives 30.
				int count = (int)(this.RenderSize.Height / 14);
				return count > 0 ? count : 30;
			}
		}

		public Brush Background
		{ 
			get 
			{
				return flowDocScrollViewer.Background;
			}
			set 
			{
				flowDocScrollViewer.Background = value;
			}
		}

        public ChatContainerView()
		{
			this.InitializeComponent();
			
            this.ChatItemCash = new Dictionary<string, ChatItemView>();

            this.Loaded += new RoutedEventHandler(ChatContainerView_Loaded);
        }

        void ChatContainerView_Loaded(object sender, RoutedEventArgs e)
        {
            // Hooked on Loaded because the inner ScrollViewer can only be found once the visual
            // tree exists.
            ScrollViewer.ScrollChanged += new ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
        }

        private void CommandBinding_FlowDocScroll_Copy_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy is offered only when the viewer is enabled and something is selected.
            e.CanExecute = flowDocScrollViewer.IsEnabled && !flowDocScrollViewer.Selection.IsEmpty;
        }

        private void CommandBinding_FlowDocScroll_Copy_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Clipboard failures are logged and not rethrown.
                System.Windows.Clipboard.SetText(this.GetSelectionText());
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[ChatContainerView.CommandBinding_FlowDocScroll_Copy_Executed] Copy Fail! {0}", ex);
            }
        }
		
		String GetSelectionText()
		{
			//둘중에 하나가 chatItemView를 Copy하면 Paragraph, InlineUIContainer를 선택하게 되면 Run 객체가 들어옴
			
			StringBuilder sb = new StringBuilder();
			// Item views count only when their start lies in the selection, and they add their
			// ToString text. Run inlines are appended whether or not they are selected, and each
			// piece goes on its own line.
			foreach (Block block in flowDoc.Blocks)
			{
                if (!(block is Paragraph)) continue;

				foreach (Inline inline in ((Paragraph)block).Inlines)
				{
                    if (inline is InlineUIContainer && flowDocScrollViewer.Selection.Contains(inline.ContentStart))
                    {
                        //span이 선택영역내에 있는지 확인하고 선택된 내용을 붙인다.
                        InlineUIContainer container = (InlineUIContainer)inline;
                        if (container.Child is ChatItemView)
                        {
                            if (sb.Length > 0) sb.Append(Environment.NewLine);
                            sb.Append(container.Child.ToString());
                        }
					}
                    else if (inline is Run)
                    {
                        Run run = (Run)inline;
                        if (sb.Length > 0) sb.Append(Environment.NewLine);
                        sb.Append(run.Text);
                    }
				}
			}
			return sb.ToString();
		}

		public void AddChatModel(bool addToFirst, ChatModel chat)
		{
			// Typing notifications are never shown.
			if (chat.ChatType == ChatType.InputNotify) return;

			ChatItemView chatView = null;
			lock(ChatItemCash)
			{
				// A known id only updates the existing view. No paragraph is added and no events
				// are wired again.
				if(ChatItemCash.ContainsKey(chat.ChatId))
				{
					ChatItemCash[chat.ChatId].SetChatModel(chat);
					return;
				}
				
				chatView = new ChatItemView(chat);
				// Shows the sending state for the user's own chat messages that are not yet
				// complete.
				if (chat.ItsMe && !chat.IsCompleted && chat.ChatType == ChatType.Chat) 
					chatView.SendingStart();
				ChatItemCash.Add(chat.ChatId, chatView);
			}

			UserPictureReceiveCompleted += chat.SetUserPicture;

			Paragraph paragraph = new Paragraph() { DataContext = chatView };
			paragraph.Inlines.Add(chatView);
			switch (chat.ChatType)
			{
				case ChatType.Notify:
				case ChatType.Date:
					paragraph.TextAlignment = TextAlignment.Center;
					break;
				// Any other type falls through to chat alignment: the user's own messages on the
				// right, others on the left.
				default:
				case ChatType.Chat:
					paragraph.TextAlignment = chat.ItsMe ? TextAlignment.Right : TextAlignment.Left;
					break;
			}

			// With an empty document, addToFirst falls through to the ordered insert below.
			if (addToFirst && flowDoc.Blocks.Count > 0)
			{
				flowDoc.Blocks.InsertBefore(flowDoc.Blocks.First(), paragraph);
			}
			else
			{
				ChatModel chatMessage = null;

				// Finds the cached message with the smallest sequence above this one. With
				// sequences 1, 3 and 5 shown, adding 4 goes before 5, and adding 6 is appended.
				IEnumerable<ChatModel> logs =
					(from item in ChatItemCash.Values
					 where item.ChatMessage.Sequence > chat.Sequence
					 orderby item.ChatMessage.Sequence
					 select item.ChatMessage);

				if (logs.Count() > 0) chatMessage = logs.FirstOrDefault<ChatModel>();

				if (chatMessage != null && chatMessage.ParagraphBlock != null)
				{
					flowDoc.Blocks.InsertBefore(chatMessage.ParagraphBlock, paragraph);
				}
				else
				{
					flowDoc.Blocks.Add(paragraph);
				}
			}

			// Stored so later ordered inserts and RemoveChatMessage can find this block.
			chat.ParagraphBlock = paragraph;
			
            if (AutoScrollToEnd)
                ScrollToEnd();
            else if (ScrollViewer != null && ScrollViewer.ScrollableHeight > 0 
                && ScrollViewer.VerticalOffset == 0)
                ScrollViewer.ScrollToVerticalOffset(5);

			// The model calls back here to look up or request a sender picture.
			chat.UserPictureRequestHandler = FindUserPictureInfo;

            chatView.ChatMessageSendCancel += (object snd, EventArgs ev) => 
            {
                // Cancelling a send removes the message from the document and the cache.
                RemoveChatMessage(chat.ChatId);
            };

            chatView.ChatMessageRetryClicked += (object snd, EventArgs ev) => 
            {
                // The chat model itself is passed as the sender, so handlers can resend it.
                if (RetryChatSendClicked != null) 
                    RetryChatSendClicked(chat, EventArgs.Empty);
            };

            chatView.UnReadCountMouseOver += (object snd, EventArgs ev) => 
            {
				if (UnReadCountMouseOver != null)
				{
					UnReadCountMouseOver(snd, EventArgs.Empty);
				}
			};

            chatView.UnReadCountMouseLeave += (object snd, EventArgs ev) => 
            {
				if (UnReadCountMouseLeave != null)
				{
					UnReadCountMouseLeave(snd, EventArgs.Empty);
				}
			};

            chatView.ThumnailImageClicked += (object snd, ThumbnailClickEventArgs ev) => 
            {
                if (ThumbnailClicked != null)
                    ThumbnailClicked(this, ev);
            };

            // Adds the handlers attached to this control at this moment. Handlers added to this
            // control later are not called for this item.
            chatView.FileOpenClicked += this.FileOpenClicked;
            chatView.FileSaveClicked += this.FileSaveClicked;
		}

		public void RemoveChatMessage(string chatId)
		{
			// Unknown ids are ignored.
			if (ChatItemCash.ContainsKey(chatId))
			{
				lock (ChatItemCash)
				{
					flowDoc.Blocks.Remove(ChatItemCash[chatId].ChatMessage.ParagraphBlock);
					ChatItemCash.Remove(chatId);
				}
			}
		}

		/// <summary>
		/// Returns the stored picture when its checksum differs from the given one. Otherwise it
		/// may ask the host for the picture and returns false.
		/// </summary>
		private bool FindUserPictureInfo(string userId, string picCheckSum, out PictureInfo newPic)
		{
			if (UserPictureDictionary.ContainsKey(userId))
			{
				if (UserPictureDictionary[userId].ChecksumCode != picCheckSum)
				{
					newPic = UserPictureDictionary[userId];
					return true;
				}
			}

			lock (picReqs)
			{
				if (!picReqs.Contains(userId))
				{
					// The id is marked as pending only when a handler exists, so without a handler
					// each lookup tries again.
					if (UserPictureRequestHandler != null)
					{
						UserPictureRequestHandler(userId);
						picReqs.Add(userId);
					}
				}
			}

			newPic = null;
			return false;
		}

		/// <summary>
		/// Clears the pending mark even when the picture is null, so a later lookup can ask again.
		/// </summary>
		public void SetUserPicture(string userId, System.Drawing.Image picture)
		{
			lock (picReqs)
			{
				if (picReqs.Contains(userId)) picReqs.Remove(userId);
			}

			if (picture == null) return;

			// The image is cast to Bitmap before it is wrapped in a PictureInfo.
			PictureInfo pic = new PictureInfo((System.Drawing.Bitmap)picture);
			if (UserPictureDictionary.ContainsKey(userId))
				UserPictureDictionary[userId] = pic; else
				UserPictureDictionary.Add(userId, pic);

			if (UserPictureReceiveCompleted != null)
				UserPictureReceiveCompleted(userId, pic);
		}

		public void ScrollToEnd()
		{
            // Queued on the dispatcher so the scroll runs after the current work, such as
            // inserting a paragraph, has finished.
            this.Dispatcher.BeginInvoke(new Action(() => 
            {
                if (ScrollViewer != null)
                    ScrollViewer.ScrollToEnd();
            }));
		}

        /// <summary>
        /// Starts at -1 so the first real offset always counts as a change.
        /// </summary>
        double pastVerticalOffset = -1;
        void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Ignored when nothing can scroll or the offset did not move, for example when only
            // the content height changed.
            if (ScrollViewer.ScrollableHeight == 0
                || pastVerticalOffset == ScrollViewer.VerticalOffset) return;
            
            pastVerticalOffset = ScrollViewer.VerticalOffset;
            
            if (ScrollViewer.VerticalOffset == 0)
            {
                if (this.ToUpScrolled != null)
                    this.ToUpScrolled(this, EventArgs.Empty);
            }
            else if (ScrollViewer.VerticalOffset == ScrollViewer.ScrollableHeight)
            {
                if ( this.ToBottomScrolled != null)
                    this.ToBottomScrolled(this, EventArgs.Empty);
            }
        }

		public void ScrollTo(string chatId)
		{
			// Throws KeyNotFoundException for an id that is not cached.
			ChatItemCash[chatId].BringIntoView();
		}

		public void Clear()
		{
			// Empties the cache and the document. The stored pictures and the picture-event
			// subscriptions are kept.
			ChatItemCash.Clear();
			flowDoc.Blocks.Clear();
		}
	}
}
