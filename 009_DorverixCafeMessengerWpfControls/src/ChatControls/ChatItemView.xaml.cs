/*
 * Renders one chat entry as a WPF control. SetChatModel picks a ControlTemplate from the control's
 * resources by the model's ChatType and sender, and seeds the visibility properties that the
 * templates bind to. It also subscribes to the model's PropertyChanged, so file-transfer and
 * unread-count changes are applied on the dispatcher thread. For plain chat messages,
 * OnApplyTemplate finds the balloon border in the applied template and fills it with a TextBlock
 * built from the message pieces, turning URL-like pieces into hyperlinks and slash-wrapped pieces
 * into emoticon images. Send feedback uses a one-shot threading timer and unread-count hovering
 * uses a 500 ms timer; both marshal back through Dispatcher.BeginInvoke before touching any
 * property.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;
using Dorverix.CafeMessenger.WpfControls.Data;
using Dorverix.CafeMessenger.WpfControls.Enums;
using Dorverix.Windows.Forms;
using Timer = System.Threading.Timer;

namespace Dorverix.CafeMessenger.WpfControls.ChatControls
{
    /// <summary>
    /// ChatItemView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ChatItemView : UserControl
    {
        /// <summary>
        /// The default value is a single ChatModel instance shared by every ChatItemView until
        /// SetChatModel, which the constructor always calls, replaces it.
        /// </summary>
        public static DependencyProperty ChatMessageProperty =
            DependencyProperty.Register("ChatMessage", typeof(ChatModel), typeof(ChatItemView),
                                        new PropertyMetadata(new ChatModel()));

        /// <summary>
        /// The field name differs from the registered name "RetryButtonVisibility"; the CLR wrapper
        /// below uses the registered name, which is the one a XAML binding path uses.
        /// </summary>
        public static DependencyProperty RetryButtonsVisibilityProperty =
            DependencyProperty.Register("RetryButtonVisibility", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Collapsed));

        public static DependencyProperty LoadingVisibiltyProperty =
            DependencyProperty.Register("LoadingVisibility", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Collapsed));

        public static DependencyProperty FileSaveVisibilityProperty =
            DependencyProperty.Register("FileSaveVisibility", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Collapsed));

        public static DependencyProperty FileOpenVisibilityProperty =
            DependencyProperty.Register("FileOpenVisibility", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Collapsed));

        public static DependencyProperty FileProgressVisibilityProperty =
            DependencyProperty.Register("FileProgressVisibility", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Collapsed));

        public static DependencyProperty SendingTimeVisibilityProperty =
            DependencyProperty.Register("SendingTimeVisibility", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Starts Hidden rather than Collapsed, so the thumbnail area keeps its layout space until
        /// SetChatModel finds a thumbnail and makes it Visible.
        /// </summary>
        public static DependencyProperty ThumbnailVisibilityProperty =
            DependencyProperty.Register("ThumbnailVisibility", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Driven by ChatModel.UnreadCount: zero or less collapses it, anything above shows it.
        /// </summary>
        public static DependencyProperty UnreadCountVisiblityProperty =
           DependencyProperty.Register("UnreadCountVisiblity", typeof(Visibility), typeof(ChatItemView), new PropertyMetadata(Visibility.Collapsed));


        /// <summary>
        /// Delay before SendingCallback decides between the completed and retry states, so after
        /// SendingStart the loading indicator stays up for at least 3000 ms.
        /// </summary>
        private int _sendingMilisec = 3000; //메세지 보내기 대기 밀리세컨드(전송 메세지만 해당)  
        public event EventHandler ChatMessageRetryClicked; //메세지를 재송하려 할 경우의 처리 이벤트 

        public event EventHandler ChatMessageSendCancel; //메세지 전송을 취소 하려고 할 경우의 처리 이벤트 

        public event EventHandler UnReadCountMouseOver;
        public event EventHandler UnReadCountMouseLeave;

        public event EventHandler<ThumbnailClickEventArgs> ThumnailImageClicked;
        public event EventHandler<FileOpenEventArgs> FileOpenClicked;
        public event EventHandler<FileSaveEventArgs> FileSaveClicked;        

        /// <summary>
        /// One-shot timer (period Timeout.Infinite) that calls SendingCallback on a thread-pool
        /// thread; it is created once and re-armed with Change.
        /// </summary>
        private Timer _sendingTimer; //메세지 전송 대기 타이머 전송창 보여지는 시간조정용 ..도스창 메세지 전송될떄를 생각해 보라 
        //프록시에서 보낼 경우 잠시 멈칫 할 경우가 있다. 이때 사용자가 착각하지 않도록 미리 전송창임을 보여주기 위함..!^^
        private Border bdr_ChatMessage;
        /// <summary>
        /// Created lazily on the first hover over the unread count and reused for later hovers.
        /// </summary>
        private System.Timers.Timer _timerUnReadUser;
        /// <summary>
        /// Plain CLR properties, not dependency properties, so changing them raises no change
        /// notification; SetChatModel sets them from ItsMe.
        /// </summary>
        public Visibility UserPictureVisibility { get; set; }
        public Visibility UserInfoDispVisibility { get; set; }

        public ChatModel ChatMessage
        {
            get { return (ChatModel)GetValue(ChatMessageProperty); }
            set { SetValue(ChatMessageProperty, value);}
        }

        public Visibility RetryButtonVisibility
        {
            get { return (Visibility)GetValue(RetryButtonsVisibilityProperty); }
            set { SetValue(RetryButtonsVisibilityProperty, value); }
        }

        public Visibility LoadingVisibility
        {
            get { return (Visibility)GetValue(LoadingVisibiltyProperty); }
            set { SetValue(LoadingVisibiltyProperty, value); }
        }

        public Visibility FileSaveVisibility
        {
            get { return (Visibility)GetValue(FileSaveVisibilityProperty); }
            // The exclusion logic below runs only when the property is set through this wrapper in
            // code; SetValue from bindings bypasses CLR wrappers.
            set
            {
                SetValue(FileSaveVisibilityProperty, value);
                if (value == Visibility.Visible)
                {
                    // Save, Open and Progress are kept mutually exclusive: making one Visible
                    // collapses the other two through their own setters.
                    FileProgressVisibility = FileOpenVisibility = Visibility.Collapsed;
                }
            }
        }

        public Visibility FileOpenVisibility
        {
            get { return (Visibility)GetValue(FileOpenVisibilityProperty); }
            set
            {
                SetValue(FileOpenVisibilityProperty, value);
                if (value == Visibility.Visible)
                {
                    FileSaveVisibility = FileProgressVisibility = Visibility.Collapsed;
                }
            }
        }
        public Visibility FileProgressVisibility
        {
            get { return (Visibility)GetValue(FileProgressVisibilityProperty); }
            set
            {
                SetValue(FileProgressVisibilityProperty, value);
                if (value == Visibility.Visible)
                {
                    // While a transfer is in progress the send time is hidden along with the Save
                    // and Open buttons.
                    SendingTimeVisibility = FileSaveVisibility = FileOpenVisibility = Visibility.Collapsed;
                }
                else
                {
                    // When progress is hidden, the send time comes back only for the user's own
                    // messages; for others it keeps whatever value it had.
                    if (ChatMessage != null && ChatMessage.ItsMe) SendingTimeVisibility = Visibility.Visible;
                }
            }
        }

        public Visibility SendingTimeVisibility
        {
            get { return (Visibility)GetValue(SendingTimeVisibilityProperty); }
            set { SetValue(SendingTimeVisibilityProperty, value); }
        }

        public Visibility ThumbnailVisibility
        {
            get { return (Visibility)GetValue(ThumbnailVisibilityProperty); }
            set { SetValue(ThumbnailVisibilityProperty, value); }
        }

        public Visibility UnreadCountVisiblity
        {
            get { return (Visibility)GetValue(UnreadCountVisiblityProperty); }
            set { SetValue(UnreadCountVisiblityProperty, value); }
        }
        public BitmapSource ImageMessageSource { get; set; }
        public ChatItemView(ChatModel chatMsg)
        {
            // Must run before SetChatModel, because SetChatModel looks up templates in Resources,
            // which InitializeComponent loads.
            InitializeComponent();
            SetChatModel(chatMsg);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Runs on every render pass, and only for other users' messages, since SetChatModel
            // collapses the picture when ItsMe is true.
            if(ChatMessage != null && UserPictureVisibility == Visibility.Visible)
                ChatMessage.UserPictureRequest();
        }


        internal void SetChatModel(ChatModel chat)
        {
            ChatMessage = chat;
            // PropertyChanged may be raised off the UI thread, so the handler queues its work to
            // the Dispatcher. The queued work reads the current ChatMessage value when it runs.
            ChatMessage.PropertyChanged += (snd, ev) => {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (ev.PropertyName == "TransmittedFileSize")
                    {
                        // A completed transfer shows Open; a transmitted size back at 0 without
                        // completion shows Save again. Any other size leaves the current state
                        // alone.
                        if (ChatMessage.IsCompletedFileTransmit)
                            FileOpenVisibility = Visibility.Visible;
                        else if (ChatMessage.TransmittedFileSize == 0)
                            FileSaveVisibility = Visibility.Visible;
                    }
                    else if(ev.PropertyName == "UnreadCount")
                    {
                        // For example, UnreadCount 2 gives Visible, while 0 or -1 gives Collapsed.
                        UnreadCountVisiblity = (ChatMessage.UnreadCount <= 0) ? Visibility.Collapsed : Visibility.Visible;
                    }
                }));
            };
            // Assigning Template here makes WPF apply it later, which triggers OnApplyTemplate
            // where chat text is built.
            switch (ChatMessage.ChatType)
            {
                case ChatType.Notify:
                    Template = (ControlTemplate)Resources["NotiMessageTemplate"];
                    break;

                case ChatType.Date:
                    Template = (ControlTemplate)Resources["DateMessageTemplate"];
                    break;

                case ChatType.File:
                case ChatType.Image:
                    // Own files use the uploading template and received files the downloading one;
                    // File and Image share the same handling.
                    if (ChatMessage.ItsMe) Template = (ControlTemplate)Resources["FileUploadingTemplate"];
                    else Template = (ControlTemplate)Resources["FileDownloadingTemplate"];
                    if(ChatMessage.Thumbnail != null) {
                        ThumbnailVisibility = Visibility.Visible;
                        ImageMessageSource = ChatMessage.Thumbnail;
                    }

                    // Checked in order: a finished transfer shows Open; a completed message whose
                    // file is not transferred shows Save; anything else shows Progress. For
                    // example, IsCompleted true with IsCompletedFileTransmit false gives the Save
                    // button.
                    if (ChatMessage.IsCompletedFileTransmit)
                        FileOpenVisibility = Visibility.Visible;
                    else if(ChatMessage.IsCompleted)
                        FileSaveVisibility = Visibility.Visible;
                    else
                        FileProgressVisibility = Visibility.Visible;
                    break;

                case ChatType.Chat:
                default:
                    if (ChatMessage.ItsMe)
                    {
                        Template = (ControlTemplate)Resources["MyMessageTemplate"];
                    }
                    else
                    {
                        Template = (ControlTemplate) Resources["OtherMessageTemplate"];
                    }
                    break;
            }

            UserPictureVisibility = ChatMessage.ItsMe ? Visibility.Collapsed : Visibility.Visible;
            UserInfoDispVisibility = ChatMessage.ItsMe ? Visibility.Collapsed : Visibility.Visible;
            // For an incomplete message, both the retry button and the loading indicator start
            // Visible until SendingStart or SendingCallback narrows them to one.
            RetryButtonVisibility = ChatMessage.IsCompleted ? Visibility.Collapsed : Visibility.Visible;
            LoadingVisibility = ChatMessage.IsCompleted ? Visibility.Collapsed : Visibility.Visible;
            UnreadCountVisiblity = (ChatMessage.UnreadCount <= 0) ? Visibility.Collapsed : Visibility.Visible;
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Only Chat and default types need code-built content; the other types rely on their
            // templates' bindings alone.
            switch (ChatMessage.ChatType)
            {
                case ChatType.Notify:
                    break;

                case ChatType.Date:
                    break;

                case ChatType.File:
                case ChatType.Image:
                    break;

                case ChatType.Chat:
                default:
                    // FindName looks up the named element inside the applied template with this
                    // control as templated parent; if the template has no "ballonBorder", no text
                    // content is built.
                    bdr_ChatMessage = Template.FindName("ballonBorder", this) as Border;
                    if (bdr_ChatMessage != null)
                        SetChatContent();
                    break;
            }
        }

        void FileSave_Click(object sender, RoutedEventArgs e)
        {
            OnFileSaveClicked(new FileSaveEventArgs(FileSaveEventArgs.FileSaveMode.DirectSave));
        }

        void FileSaveOtherName_Click(object sender, RoutedEventArgs e)
        {
            OnFileSaveClicked(new FileSaveEventArgs(FileSaveEventArgs.FileSaveMode.OtherNameSave));
        }

        void OnFileSaveClicked(FileSaveEventArgs ev)
        {
            if (FileSaveClicked != null)
            {
                // The handler runs synchronously with ChatMessage as sender and reports back
                // through ev.FileSaveSuccess. Success switches to the progress state, which
                // collapses Save and Open.
                FileSaveClicked(ChatMessage, ev);
                if(ev.FileSaveSuccess)
                    FileProgressVisibility = Visibility.Visible;
            }

        }
        void FolderOpen_Click(object sender, RoutedEventArgs e)
        {
            OnFileOpenClicked(new FileOpenEventArgs(FileOpenEventArgs.FileOpenMode.FolerOpen));
        }

        void FileOpen_Click(object sender, RoutedEventArgs e)
        {
            OnFileOpenClicked(new FileOpenEventArgs(FileOpenEventArgs.FileOpenMode.FileOpen));
        }

        void OnFileOpenClicked(FileOpenEventArgs ev)
        {
            if (FileOpenClicked != null)
            {
                FileOpenClicked(ChatMessage, ev);
                // If the handler reports failure, the view falls back to the Save button so the
                // user can fetch the file again.
                if (!ev.FileOpenSuccess) FileSaveVisibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 메세지 재송 시도 ..이벤트 처리 
        /// </summary>
        void RetryClick(object sender, RoutedEventArgs e)
        {
            // The sending animation starts only when someone handles the retry, because without a
            // handler nothing is resent.
            if (ChatMessageRetryClicked != null)
            {
                ChatMessageRetryClicked(this, EventArgs.Empty);
                SendingStart(); //전송대기 메세지 

            }
        }
        /// <summary>
        /// 메세지 전송 취소 ..이벤트 처리 
        /// </summary>
        void CancelClick(object sender, RoutedEventArgs e)
        {
            if (ChatMessageSendCancel != null)
                ChatMessageSendCancel(this, EventArgs.Empty);
        }



        /// <summary>
        /// 전송 대기창 표시 이벤트 발생 
        /// </summary>
        internal void SendingStart()
        {
            // Already completed messages need no sending feedback, so the call is a no-op for
            // them.
            if (ChatMessage == null || ChatMessage.IsCompleted)
                return;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                RetryButtonVisibility = Visibility.Collapsed;
                LoadingVisibility = Visibility.Visible;
                // Reusing the timer with Change restarts the 3000 ms countdown on repeated retries
                // instead of starting a second timer.
                if (_sendingTimer != null)
                    _sendingTimer.Change(_sendingMilisec, Timeout.Infinite); //기존 타이머가 있으면 부활 ^^        
                else
                    _sendingTimer = new Timer(SendingCallback, null, _sendingMilisec, Timeout.Infinite); //새로운 타이머 생성..
            }));
        }

        /// <summary>
        /// 메세지를 전송 시도해본후 실패 혹나 성공 일 경우 처리 
        /// </summary>
        void SendingCallback(object state)
        {

            // The callback arrives on a thread-pool thread, so all property changes are marshalled
            // to the Dispatcher. The outcome depends on IsCompleted at the moment the queued
            // action runs.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ChatMessage.IsCompleted)
                {
                    RetryButtonVisibility = LoadingVisibility = Visibility.Collapsed;
                }
                else
                {
                    //성공 아니면 실패 재송 보이기 
                    RetryButtonVisibility = Visibility.Visible;
                    LoadingVisibility = Visibility.Collapsed;
                }
            }));
        }

        #region Chat AREA
        public override string ToString()
        {
            // hh in the format is the 12-hour clock and the format has no AM/PM marker.
            if (ChatMessage == null) return base.ToString();
            else return string.Format("[{0}] {1:yyyy/MM/dd hh:mm:ss} {2}", ChatMessage.UserDispInfo, ChatMessage.Time, ChatMessage.ChatContent);
        }

        void InternalMouseDown(object sender, MouseButtonEventArgs e)
        {            
            // A finished transfer opens the file, and otherwise the save-as path runs. The
            // thumbnail event is raised afterwards in both cases.
            if (ChatMessage.IsCompletedFileTransmit)
                FileOpen_Click(this, new RoutedEventArgs());
            else
                FileSaveOtherName_Click(this, new RoutedEventArgs());
            if (ThumnailImageClicked != null)
                ThumnailImageClicked(this, new ThumbnailClickEventArgs(ChatMessage));
        }
        protected virtual void UnReadMouseOver(object sender, MouseEventArgs e)
        {
            // The unread users are shown once the pointer has rested on the count for a moment.
            if (_timerUnReadUser == null)
            {
                // 500 ms hover delay. AutoReset is left at its default, so UnReadUserMouseOver
                // stops the timer on its first tick.
                _timerUnReadUser = new System.Timers.Timer(500);
                _timerUnReadUser.Elapsed += UnReadUserMouseOver;
            }
            _timerUnReadUser.Start();
        }

        private void UnReadUserMouseOver(object sender, ElapsedEventArgs e)
        {            
            // Elapsed runs on a thread-pool thread. Stopping here makes the hover event fire once
            // per hover instead of every 500 ms.
            if (_timerUnReadUser.Enabled)
            {
                _timerUnReadUser.Stop();
            }
            if (UnReadCountMouseOver != null)
            {
                // The subscriber is invoked on the UI thread with ChatMessage as sender.
                Dispatcher.BeginInvoke(new Action( () =>
                    UnReadCountMouseOver(ChatMessage, EventArgs.Empty)
                ));
            }
        }

        protected virtual void UnReadMouseLeave(object sender, MouseEventArgs e)
        {
            // Stopping the pending timer means that leaving within 500 ms raises no MouseOver
            // event. The Leave event itself is raised synchronously.
            if (_timerUnReadUser != null) _timerUnReadUser.Stop();
            if (UnReadCountMouseLeave != null) UnReadCountMouseLeave(ChatMessage, EventArgs.Empty);
        }



        private void SetChatContent()
        {
            var txt = new TextBlock();
            txt.Name = "txtChatMsg";
            txt.TextWrapping = TextWrapping.Wrap;
            txt.FontFamily = new FontFamily("component/Fonts/#Malgun Gothic");
            txt.Background = Brushes.Transparent;
            txt.FontSize = 12.0D;
            txt.TextAlignment = TextAlignment.Left;
            // Each entry of ChatContentList becomes exactly one inline: a hyperlink, an emoticon
            // image or a plain Run.
            foreach (string ch in ChatMessage.ChatContentList)
            {
                Run r = new Run(ch);
                if (ch.StartsWith("http") || ch.StartsWith("www."))
                {
                    string url = ch.StartsWith("http") ? ch : "http://" + ch;
                    Uri navUri;
                    try
                    {
                        // The Uri constructor throws on malformed input; the piece is then shown
                        // as plain text and the loop moves on.
                        navUri = new Uri(url);
                    }
                    catch (Exception)
                    {
                        txt.Inlines.Add(r);
                        continue;
                    }
                    var link = new Hyperlink(r) { NavigateUri = navUri };
                    link.Click += new RoutedEventHandler(Link_Click);
                    txt.Inlines.Add(link);
                }
                else if (ch.StartsWith("/") && ch.LastIndexOf("/") == ch.Length - 1)
                {
                    // A piece that starts and ends with "/", such as "/abc/", is treated as an
                    // emoticon name; a single "/" also passes this test.
                    var ev = new EmoticonEventArgs(ch);
                    // Load an image for the Emoticon
                    EmoticonUtil.FromName(this, ev);
                    // EmoticonUtil.FromName fills ev; when it finds no data the original text is
                    // shown instead of an image.
                    if (ev.HasData)
                    {
                        var source = new BitmapImage(new Uri(ev.ImageName));
                        // The image is sized to the bitmap's pixel dimensions rather than the
                        // default stretch.
                        var img = new Image() { Source = source, Width = source.PixelWidth, Height = source.PixelHeight };
                        txt.Inlines.Add(img);
                    }
                    else
                    {
                        txt.Inlines.Add(r);
                    }
                }
                else
                {
                    txt.Inlines.Add(r);
                }
            }
            // Replaces whatever child the border already had with the newly built TextBlock.
            bdr_ChatMessage.Child = txt;
        }

        private BitmapImage Bitmap2BitmapImage(System.Drawing.Image b)
        {
            // Converts a GDI+ image to a WPF BitmapImage by saving it as BMP into a memory stream
            // and having the BitmapImage read that stream.
            MemoryStream m = new MemoryStream();
            BitmapImage bi = new BitmapImage();
            b.Save(m, System.Drawing.Imaging.ImageFormat.Bmp);
            bi.BeginInit();
            bi.StreamSource = m;
            bi.EndInit();
            return bi;
        }

        private System.Drawing.Bitmap BitmapImage2Bitmap(EmoticonEventArgs bitmapImage)
        {
            // Loads the emoticon image from ImageName, re-encodes it as BMP in memory and builds a
            // GDI+ Bitmap from it.
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.UriSource = new Uri(bitmapImage.ImageName);
            bi.EndInit();
            using (MemoryStream outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bi));
                enc.Save(outStream);
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(outStream);

                // The copy lets the returned Bitmap outlive outStream, which the using block
                // disposes; a GDI+ Bitmap built from a stream needs that stream to stay open.
                return new System.Drawing.Bitmap(bitmap);
            }
        }

        //URL 링크 클릭시 처리 
        private void Link_Click(object sender, RoutedEventArgs e)
        {
            var link = sender as Hyperlink;
            // Hands the hyperlink's URL string to Process.Start, so the system's default handler
            // opens the page.
            Process.Start(link.NavigateUri.ToString()); //해당 규소 인터넷 페이지로 
        }

        #endregion
    }
}
