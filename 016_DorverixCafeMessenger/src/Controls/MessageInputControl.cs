/*
 * Implements a WinForms message composer: a rich text box that renders emoticons, a DevExpress
 * toolbar, an optional send-button panel, and an image panel that replaces the text box while an
 * image is attached. The toolbar is built in OnLoad from a menu resource. OnLoad then walks the
 * bar manager's items and caches each one whose UxBarItem tag names a known action, so
 * toolbar-backed properties do nothing until load. Toolbar clicks go through OnBarItemClick to
 * ActionProc, and check-style buttons go through OnBarButtonCheckedChanged. Anything those
 * handlers don't handle is re-raised to the host as BarItemClick or BarButtonDownChanged. The
 * control also remembers the text box IME mode across focus loss and parent-form deactivation, and
 * restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.Drawing;
using Dorverix.Windows.Forms;
using System.Windows.Forms;
using static Dorverix.CafeMessenger.LogUtil;

namespace Dorverix.CafeMessenger.Controls
{
	internal class MessageInputControl : UserControl
	{
		/// <summary>
		/// Popup that hosts the color picker; it is created by CreateColorPickup only when the
		/// toolbar has a "txt_color" item, and stays null otherwise.
		/// </summary>
		private DevExpress.XtraBars.PopupControlContainer _colorPickupContainer;

		private ColorPickerPanel _colorPicker;

		/// <summary>
		/// Popup that hosts the emoticon picker; it is created by CreateEmoticon only when the
		/// toolbar has an "emoticon" item.
		/// </summary>
		private DevExpress.XtraBars.PopupControlContainer _emoticonContainer;

		private EmoticonControl _emoticonCtrl;

		/// <summary>
		/// This and the _bi fields below are toolbar items cached by OnLoad from their action tags.
		/// Each stays null when the menu resource has no item with that action, which is why the
		/// properties check for null.
		/// </summary>
		private BarButtonItem _biScrollLock;

		private BarItem _biEmoticon;

		private BarItem _biColor;

		private BarItem _biBold;

		private BarItem _biItalic;

		private BarItem _biUnderLine;

		private BarItem _biStrikeOut;

		private BarItem _biFileAdd;

		private BarItem _biFileDelete;

		private BarItem _biSend;

		private BarItem _biFileSave;

		private BarItem _biFileSaveAs;

		private BarItem _biFileSaveAll;

		private BarItem _biFileLocSaveAll;

		/// <summary>
		/// While true, the MessageBold/Italic/Underline/Strikeout setters only sync the toolbar
		/// button's Down state and leave the font alone; ShowFontDialogBox relies on this.
		/// </summary>
		private bool _ignoreStyle;

		private bool _isChatMode;

		/// <summary>
		/// Cached "text box is non-empty" flag that drives both send buttons; the setter compares
		/// against it to avoid raising HasMessageTextChanged repeatedly.
		/// </summary>
		private bool _hasMessageText;

		/// <summary>
		/// Set at the end of OnLoad. Until then the HasMessageText setter runs even when the value
		/// is unchanged, so the send buttons get their initial state.
		/// </summary>
		private bool _initCompleted;

		/// <summary>
		/// Created only when the user has both print and document-save rights; the doc_* actions do
		/// nothing while this is null.
		/// </summary>
		private PrintHandler _print;

		private IUsefulSentenceHandler _usefulSentenceHandler;

		private EditContextHandler _editHandler;

		/// <summary>
		/// IME mode restored to the text box on focus and on parent activation; it is replaced by
		/// the box's current mode when a user change is captured.
		/// </summary>
		private ImeMode _imeMode;

		private bool _isParentActive;

		/// <summary>
		/// Guards ParentFormEventJoin so the parent form's Activated/Deactivate handlers are
		/// attached only once, even though the method runs from OnLoad and every visibility change.
		/// </summary>
		private bool _initEventJoin;

		/// <summary>
		/// Time of the last ImeModeChanged. A pending change is captured only if more than 300 ms
		/// have passed by the time focus is lost or the form deactivates.
		/// </summary>
		private DateTime _imeChangedTime;

		private string _roomName;

		/// <summary>
		/// Set once the current IME mode has been captured; Deactivate skips capturing when it is
		/// set, and GotFocus/Activated clear it.
		/// </summary>
		private bool _isImeSaved;

		private DateTime _imeSavedTime;

		/// <summary>
		/// False from an IME change until that change is captured into _imeMode; it starts true so
		/// nothing is captured before the first change.
		/// </summary>
		private bool _imeChangeHandled = true;

		/// <summary>
		/// Read only in OnLoad to show or hide the "msg_reply" item, so changing VisibleReply after
		/// load does not affect the toolbar.
		/// </summary>
		private bool _visibleReply = true;

		/// <summary>
		/// Path of the attached image set by ImageFileSelect; cleared to empty whenever the image
		/// panel is hidden.
		/// </summary>
		public string ImageFilePath { get; set; }

		/// <summary>
		/// True only while the image panel is shown and a path is recorded.
		/// </summary>
		public bool HasAttatchImageFile => pnlImageInput.Visible && !string.IsNullOrEmpty(ImageFilePath);

		/// <summary>
		/// Hides the base property so that the text box and image panel, which both carry the
		/// drag-drop handlers, follow the control's setting.
		/// </summary>
		public new bool AllowDrop
		{
			get{return base.AllowDrop;}

			set
			{
				base.AllowDrop = value;
				txtMessage.AllowDrop = value;
				pnlImageInput.AllowDrop = value;
			}
		}

		/// <summary>
		/// Maps straight to the text box's ReadOnly. OnLoad reads it once to decide on drag-drop,
		/// text-change forwarding and the initial save-all button state.
		/// </summary>
		[Description("메시지 텍스트의 모드인지 여부를 가져오거나 설정합니다.")]
		[DefaultValue(false)]
		public bool IsReadMode
		{
			get
			{
				return txtMessage.ReadOnly;
			}

			set
			{
				txtMessage.ReadOnly = value;
			}
		}

		/// <summary>
		/// Menu resource used by OnLoad to build the toolbar. When it is empty, no items are
		/// created and all cached toolbar fields stay null.
		/// </summary>
		[Description("ToolBar의 메뉴를 구성할 메뉴 리소스 이름을 가져오거나 설정합니다.")]
		public string ToolBarResName { get; set; }

		public BarDockStyle ToolBarDocStyle
		{
			get
			{
				return barToolBar.DockStyle;
			}

			set
			{
				barToolBar.DockStyle = value;
			}
		}

		public bool UseSendButton
		{
			get
			{
				return pnlSendButton.Visible;
			}

			set
			{
				pnlSendButton.Visible = value;
			}
		}

		/// <summary>
		/// In chat mode the panel button is the send control; otherwise it is the toolbar
		/// "msg_send" item. The getter returns false when not in chat mode and no such item exists.
		/// </summary>
		public bool SendButtonEnabled
		{
			get
			{
				if (IsChatMode)
				{
					return btnSend.Enabled;
				}

				return _biSend != null && _biSend.Enabled;
			}

			set
			{
				if (IsChatMode)
				{
					btnSend.Enabled = value;
				}
				else if (_biSend != null)
				{
					_biSend.Enabled = value;
				}
			}
		}

		[Description("도구 모음을 화면에 표시할지 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool ViewToolBar
		{
			get
			{
				return barToolBar.Visible;
			}

			set
			{
				barToolBar.Visible = value;
			}
		}

		[Description("메시지 문자열을 가져오거나 설정합니다.")]
		[Browsable(true)]
		public string MessageText
		{
			get
			{
				return txtMessage.Text;
			}

			set
			{
				txtMessage.Text = value;
			}
		}

		[Browsable(false)]
		public int MessageTextLength => txtMessage.TextLength;

		/// <summary>
		/// Enables the panel button and the toolbar send item together, then raises
		/// HasMessageTextChanged. The constructor refreshes it on every KeyUp in the text box, so
		/// setting MessageText in code does not update it by itself.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(false)]
		public bool HasMessageText
		{
			get
			{
				return _hasMessageText;
			}

			set
			{
				if (_hasMessageText == value && _initCompleted)
				{
					return;
				}

				_hasMessageText = value;
				btnSend.Enabled = value;

				if (_biSend != null)
				{
					_biSend.Enabled = value;
				}

				if (HasMessageTextChanged != null)
				{
					HasMessageTextChanged.Invoke(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Assigning the current color returns early with no event. Otherwise the color toolbar
		/// glyph is recolored through OnColorChanged() before MessageForeColorChanged fires.
		/// </summary>
		[DefaultValue(typeof(Color), "WindowText")]
		[Description("메시지 텍스트의 전경색을 가져오거나 설정합니다.")]
		public Color MessageForeColor
		{
			get
			{
				return txtMessage.ForeColor;
			}

			set
			{
				if (txtMessage.ForeColor == value)
				{ 
					return;
				}

				txtMessage.ForeColor = value;
				OnColorChanged();

				if (MessageForeColorChanged != null)
				{
					MessageForeColorChanged.Invoke(this, EventArgs.Empty);
				}
			}
		}

		[DefaultValue(typeof(Color), "Window")]
		[Description("메시지 텍스트의 배경색을 가져오거나 설정합니다.")]
		public Color MessageBackColor
		{
			get
			{
				return txtMessage.BackColor;
			}

			set
			{
				txtMessage.BackColor = value;
			}
		}

		/// <summary>
		/// With no selection, this reads and writes the whole text box font and raises
		/// MessageFontChanged. With a selection, it affects only the selected text and raises
		/// nothing.
		/// </summary>
		[Description("메시지 텍스트의 글꼴을 가져오거나 설정합니다.")]
		[DefaultValue(typeof(Font), "맑은 고딕; 9pt")]
		public Font MessageFont
		{
			get
			{
				return txtMessage.SelectionLength == 0 ? txtMessage.Font :
					txtMessage.SelectionFont;
			}

			set
			{
				if (txtMessage.SelectionLength == 0)
				{
					txtMessage.Font = value;
					if (MessageFontChanged != null)
					{
						MessageFontChanged.Invoke(this, EventArgs.Empty);
					}

					return;
				}

				txtMessage.SelectionFont = value;
			}
		}

		/// <summary>
		/// The setter first syncs the bold button's Down state, then, unless _ignoreStyle is set,
		/// rebuilds the font with Bold added or removed. It does nothing when there is no bold
		/// button, and leaves the font alone when FontTest reports IsBoldHold for the font name.
		/// </summary>
		[Browsable(false)]
		public bool MessageBold
		{
			get
			{
				return MessageFont.Bold;
			}

			set
			{
				if (_biBold == null)
				{
					return;
				}

				((BarButtonItem)_biBold).Down = value;
				if (MessageFont.Bold != value && !_ignoreStyle)
				{
					FontTestInfo fontInfo = FontTest.Test(MessageFont.Name);
					if (fontInfo.IsBoldHold)
					{
						return;
					}

					FontStyle fontStyle = GetInputFontStyle(FontStyle.Bold, value);
					SetInputFontStyle(fontStyle);
				}
			}
		}

		/// <summary>
		/// Same path as MessageBold, but guarded by the italic button and FontTest's IsItalicHold.
		/// </summary>
		[Browsable(false)]
		public bool MessageItalic
		{
			get
			{
				return MessageFont.Italic;
			}

			set
			{
				if (_biItalic == null)
				{
					return;
				}

				((BarButtonItem)_biItalic).Down = value;
				if (MessageItalic != value && !_ignoreStyle)
				{
					FontTestInfo fontInfo = FontTest.Test(MessageFont.Name);
					if (fontInfo.IsItalicHold)
					{
						return;
					}

					FontStyle fontStyle = GetInputFontStyle(FontStyle.Italic, value);
					SetInputFontStyle(fontStyle);
				}
			}
		}

		/// <summary>
		/// Underline and strikeout follow the MessageBold path without the FontTest check.
		/// </summary>
		[Browsable(false)]
		public bool MessageUnderline
		{
			get
			{
				return MessageFont.Underline;
			}

			set
			{
				if (_biUnderLine == null)
				{
					return;
				}

				((BarButtonItem)_biUnderLine).Down = value;
				if (MessageUnderline != value && !_ignoreStyle)
				{
					FontStyle fontStyle = GetInputFontStyle(FontStyle.Underline, value);
					SetInputFontStyle(fontStyle);
				}
			}
		}

		[Browsable(false)]
		public bool MessageStrikeout
		{
			get
			{
				return MessageFont.Strikeout;
			}

			set
			{
				if (_biStrikeOut == null)
				{
					return;
				}

				((BarButtonItem)_biStrikeOut).Down = value;
				if (MessageStrikeout != value && !_ignoreStyle)
				{
					FontStyle fontStyle = GetInputFontStyle(FontStyle.Strikeout, value);
					SetInputFontStyle(fontStyle);
				}
			}
		}

		public Font MessageSelectionFont
		{
			get
			{
				return txtMessage.SelectionFont;
			}

			set
			{
				txtMessage.SelectionFont = value;
			}
		}

		public Color MessageSelectionColor
		{
			get
			{
				return txtMessage.SelectionColor;
			}

			set
			{
				txtMessage.SelectionColor = value;
			}
		}

		public bool MessageEnabled
		{
			get
			{
				return txtMessage.Enabled;
			}

			set
			{
				txtMessage.Enabled = value;
			}
		}

		[Description("채팅 입력 텍스트의 ZoomFactor를 가져오거나 설정합니다.")]
		[DefaultValue(1f)]
		public float MessageZoomFactor
		{
			get
			{
				return txtMessage.ZoomFactor;
			}

			set
			{
				txtMessage.ZoomFactor = value;
			}
		}

		[Browsable(false)]
		public bool MessageInvokeRequired => txtMessage.InvokeRequired;

		/// <summary>
		/// Assigning the same value returns early, which keeps SetChatModeChange from attaching the
		/// send click handler twice.
		/// </summary>
		[DefaultValue(false)]
		[Description("컨트롤이 채팅 모드로 동작되는지 여부를 가져오거나 설정합니다.")]
		public bool IsChatMode
		{
			get
			{
				return _isChatMode;
			}

			set
			{
				if (_isChatMode == value)
				{
					return;
				}

				_isChatMode = value;
				SetChatModeChange();
			}
		}

		/// <summary>
		/// This and the other file-button flags read false and ignore writes until OnLoad has
		/// cached the matching toolbar item.
		/// </summary>
		[DefaultValue(true)]
		[Description("파일 추가 버튼의 활성화 여부를 가져오거나 설정합니다.")]
		public bool FileAddEnabled
		{
			get
			{
				return _biFileAdd != null && _biFileAdd.Enabled;
			}

			set
			{
				if(_biFileAdd == null)		return;
				_biFileAdd.Enabled = value;
			}
		}

		[Description("파일 삭제 버튼의 활성화 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool FileDeleteEnabled
		{
			get
			{
				return _biFileDelete != null && _biFileDelete.Enabled;
			}

			set
			{
                     if(_biFileDelete == null) return;
				_biFileDelete.Enabled = value;
			}
		}

		[DefaultValue(true)]
		[Description("파일 저장 버튼의 활성화 여부를 가져오거나 설정합니다.")]
		public bool FileSaveEnabled
		{
			get
			{
				return _biFileSave != null && _biFileSave.Enabled;
			}

			set
			{
				if(_biFileSave == null)	return;
				_biFileSave.Enabled = value;
			}
		}

		/// <summary>
		/// Set by OnLoad to popupSave when a toolbar resource is given, then attached as the
		/// "file_save" item's dropdown.
		/// </summary>
		[Browsable(false)]
		public DevExpress.XtraBars.PopupControl FileSaveDropDownControl { get; set; }

		[Description("다른 이름으로 저장 버튼의 활성화 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)] 
		public bool FileSaveAsEnabled
		{
			get
			{
				return _biFileSaveAs != null && _biFileSaveAs.Enabled;
			}

			set
			{
				if(_biFileSaveAs == null)	return;
				_biFileSaveAs.Enabled = value;
			}
		}

		[Description("모두 받기 버튼의 활성화 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)] 
		public bool FileSaveAllEnabled
		{
			get
			{
				return _biFileSaveAll != null && _biFileSaveAll.Enabled;
			}

			set
			{
				if(_biFileSaveAll == null)	return;
				_biFileSaveAll.Enabled = value;
			}
		}

		[Browsable(false)]
		public DevExpress.XtraBars.PopupControl FileSaveAllDropDownControl { get; set; }

		[Description("다른 위치에 저장 버튼의 활성화 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool FileLocSaveAllEnabled
		{
			get
			{
				return _biFileLocSaveAll != null && _biFileLocSaveAll.Enabled;
			}

			set
			{
				if(_biFileLocSaveAll == null)	return;
				_biFileLocSaveAll.Enabled = value;
			}
		}

		[DefaultValue(false)]
		[Description("스크롤이 잠겨 있는지 여부를 가져오거나 설정합니다.")]
		public bool IsScrollLock
		{
			get
			{
				return _biScrollLock != null && _biScrollLock.Down;
			}

			set
			{
				if(_biScrollLock == null) return;
				_biScrollLock.Down = value;
			}
		}

		/// <summary>
		/// Returns the localized text for the action the button performs next: the unlock text
		/// while locked, the lock text while unlocked.
		/// </summary>
		private string ScrollLockCaption
		{
			get
			{
				string str=IsScrollLock?"Sid.Frm_MsgInCtrl_SclUnLock_Cap":"Sid.Frm_MsgInCtrl_SclLock_Cap";

				return Localizer.GetString(str);
			}
		}

		private string ScrollLockHint
		{
			get
			{
				string str=IsScrollLock?"Sid.Frm_MsgInCtrl_SclUnLock_Hint":"Sid.Frm_MsgInCtrl_SclLock_Hint";

				return Localizer.GetString(str);
			}
		}

		/// <summary>
		/// Icon resource name matching the current lock state; InternalButtonCheckedChanged uses it
		/// to refresh the glyph.
		/// </summary>
		private string ScrollLockGlyph=>IsScrollLock?"scroll_lock":"scroll_unlock";

        public bool VisibleReply
        {
            get
            {
                return this._visibleReply;
            }
            set
            {
                this._visibleReply = value;
            }
        }

		internal bool HtmlToImage
		{
			get{return _editHandler.HtmlToImage;}
			set{_editHandler.HtmlToImage = value;}
		}

		/// <summary>
		/// Raised only when InternalButtonCheckedChanged leaves the action unhandled.
		/// </summary>
		public event EventHandler<ActionEventArgs> BarButtonDownChanged;

		/// <summary>
		/// Raised only when ActionProc leaves the action unhandled.
		/// </summary>
		public event EventHandler<ActionEventArgs> BarItemClick;

		public event EventHandler ScrollLockChanged;

		public event EventHandler HasMessageTextChanged;

		public event EventHandler MessageTextChanged;

		public event KeyEventHandler MessageKeyDown;

		public event KeyPressEventHandler MessageKeyPress;

		public event EventHandler SendButtonClick;

		public event EventHandler<LinkClickedEventArgs> MessageLinkClicked;

		public event EventHandler MessageFontChanged;

		public event EventHandler MessageForeColorChanged;

		/// <summary>
		/// Raised when the user cancels the attached image with the panel's X button.
		/// </summary>
		public event EventHandler ClipboardFileDelete;

		/// <summary>
		/// Builds the designer layout and wires text box events and IME tracking. The toolbar
		/// itself is built later in OnLoad, because it depends on ToolBarResName being set after
		/// construction.
		/// </summary>
		public MessageInputControl()
		{
			InitializeComponent();
			// Enter on the control itself (not inside the text box, whose keys go to
			// MessageKeyPress) raises SendButtonClick.
			KeyPress += MessageInputControl_KeyPress;
			btnSend.Text = Localizer.GetString("Sid.Frm_MsgInCtrl_Send");
			components ??= new Container();
			// The edit context handler gets the shared components container, so it is disposed
			// along with it.
			_editHandler = new EditContextHandler(this, components, new Control[] { txtMessage});
			_editHandler.TargetTextBox = txtMessage;
			if (MyInfo.Instance.Auth.Print && MyInfo.Instance.Auth.DocumentSave)
			{
				_print = new PrintHandler(this);
				_print.SetRichText(txtMessage);
			}

			// Static event subscription; Dispose removes it first, so a disposed control is not
			// kept alive or called by it.
			UIUtils.SizeModeChanged += SizeModeChanged;
			txtMessage.LanguageOption = RichTextBoxLanguageOptions.AutoFont;
			txtMessage.GetEmoticonInfo += GetEmoticonInfo;
			txtMessage.KeyDown += MessageText_KeyDown;
			txtMessage.KeyPress += MessageText_KeyPress;
			// Recomputes HasMessageText after every key release, which keeps the send buttons in
			// step with typing.
			txtMessage.KeyUp += delegate
			{
				HasMessageText = txtMessage.TextLength > 0;
			};
			txtMessage.LinkClicked += delegate (object snd, LinkClickedEventArgs ev)
			{
				if (MessageLinkClicked != null)
				{
					MessageLinkClicked.Invoke(snd, ev);
				}
			};
			// The text box and the remembered mode both start from the client default, and both
			// timestamps start now.
			txtMessage.ImeMode = ClientUtils.GetDefaultImeMode();
			_imeChangedTime = DateTime.Now;
			_imeMode = ClientUtils.GetDefaultImeMode();
			_imeSavedTime = DateTime.Now;
			// Gaining focus puts the remembered IME mode back and marks it as not yet saved.
			txtMessage.GotFocus += delegate
			{
				_isImeSaved = false;
				txtMessage.ImeMode = _imeMode;
			};
			// Records when the user changed the IME mode and marks the change as pending capture.
			txtMessage.ImeModeChanged += delegate
			{
				_imeChangedTime = DateTime.Now;
				_imeChangeHandled = false;
			};
			// Captures here only while the parent form is active; when focus is lost because the
			// form deactivated, the Deactivate handler captures instead. For example, a switch to
			// Hangul at t=0 with focus lost at t=2000 ms passes the 300 ms check, so Hangul is
			// restored on the next focus. A switch made within 300 ms of losing focus is not
			// captured.
			txtMessage.LostFocus += delegate
			{
				if (_isParentActive)
				{
					if (DateTime.Now.Subtract(_imeChangedTime).TotalMilliseconds > 300.0 && !_imeChangeHandled)
					{
						_imeChangeHandled = true;
						_isImeSaved = true;
						_imeMode = txtMessage.ImeMode;
					}
				}
			};
			btnAttImgCancel.Click += AttImgCancelClick;
			pnlImageInput.DragDrop += InternalOnDragDrop;
			pnlImageInput.DragEnter += InternalOnDragEnter;
			// Fills popupSentence from the bar manager and inserts into the text box; the
			// "sentence" action shows that popup.
			_usefulSentenceHandler = new UsefulSentenceHandlerDevExpress(barManager, popupSentence, txtMessage);
		}

		/// <summary>
		/// Unsubscribes from the static SizeModeChanged event on every call. It then disposes the
		/// popups, print handler, every bar item's glyph bitmaps and the bar manager before the
		/// components container. Each field is nulled, so a second call skips them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			UIUtils.SizeModeChanged -= SizeModeChanged;
			if (!IsDisposed)
			{
				if (disposing)
				{
					if (_colorPicker != null)
					{
						_colorPicker.Dispose();
						_colorPicker = null;
					}

					if (_colorPickupContainer != null)
					{
						_colorPickupContainer.Dispose();
						_colorPickupContainer = null;
					}

					if (_emoticonCtrl != null)
					{
						_emoticonCtrl.Dispose();
						_emoticonCtrl = null;
					}

					if (_emoticonContainer != null)
					{
						_emoticonContainer.Dispose();
						_emoticonContainer = null;
					}

					if (_print != null)
					{
						_print.Dispose();
						_print = null;
					}

					if (barManager != null)
					{
						// Glyph bitmaps are disposed and cleared per item before the bar manager
						// goes; GetFontColorGlyph and the scroll-lock refresh create new bitmaps
						// for these glyphs.
						foreach (BarItem item in barManager.Items)
						{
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
						}

						barManager.Dispose();
						barManager = null;
					}
				}
			}

			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			// In the designer no toolbar is built and no handlers are attached.
			if (DesignMode)
			{
				return;
			}

			// Builds the toolbar and both save popups from resources, with every click routed to
			// OnBarItemClick. The popups are stored before the item walk below, so file_save and
			// file_save_all can take them as dropdowns.
			if (!string.IsNullOrEmpty(ToolBarResName))
			{
				barManager.ForceInitialize();
				BaseMenuUtils.CreateToolBar(barManager,
					barToolBar.ItemLinks, ToolBarResName,
					OnBarItemClick, false);
				BaseMenuUtils.CreatePopupMenu(barManager,
					popupSave.ItemLinks, "Sid.Tool_SaveAs",
					OnBarItemClick);
				BaseMenuUtils.CreatePopupMenu(barManager,
					popupSaveAll.ItemLinks, "Sid.Tool_LocSaveAll",
					OnBarItemClick);
				FileSaveDropDownControl = popupSave;
				FileSaveAllDropDownControl = popupSaveAll;
			}

			// The tag is matched by type name; the as-cast below still skips tags that are not
			// actually UxBarItem.
			string fullName = typeof(UxBarItem).Name;
			foreach (BarItem item in barManager.Items)
			{
				if (item.Tag != null && string.Compare(
					item.Tag.GetType().Name, fullName) == 0)
				{
					UxBarItem uxBarItem = item.Tag as UxBarItem;
					if (uxBarItem == null)
					{
						continue;
					}

					// Items of type "check" report toggles through DownChanged to
					// OnBarButtonCheckedChanged rather than through clicks.
					if (string.Compare(uxBarItem.ItemType, "check") == 0)
					{
						((BarButtonItem)item).DownChanged +=
							OnBarButtonCheckedChanged;
					}

					// Caches items by action, and creates the emoticon and color popups only when
					// their items exist.
					switch (uxBarItem.Action)
					{
						case "emoticon":
							CreateEmoticon();
							((BarButtonItem)item).DropDownControl =
								_emoticonContainer;
							_biEmoticon = item;
							break;
						case "scroll_lock":
							_biScrollLock = (BarButtonItem)item;
							break;
						case "txt_color":
							CreateColorPickup();
							((BarButtonItem)item).DropDownControl =
								_colorPickupContainer;
							_biColor = item;
							break;
						case "txt_bold":
							_biBold = item;
							break;
						case "txt_italic":
							_biItalic = item;
							break;
						case "txt_underline":
							_biUnderLine = item;
							break;
						case "txt_strikeout":
							_biStrikeOut = item;
							break;
						// In chat mode this copies the panel button's state; otherwise
						// SendButtonEnabled now reads this item itself, so its state stays as it
						// was.
						case "msg_send":
							_biSend = item;
							_biSend.Enabled = SendButtonEnabled;
							break;
						case "file_add":
							_biFileAdd = item;
							_biFileAdd.Enabled = FileAddEnabled;
							break;
						case "file_delete":
							_biFileDelete = item;
							break;
						case "file_save":
							_biFileSave = item;
							// The dropdown is attached only if reflection finds a DropDownControl
							// property on the item's type and a popup was built above.
							if (_biFileSave.GetType().GetProperty(
								"DropDownControl") !=
								null
								&& FileSaveDropDownControl != null)
							{
								((BarButtonItem)_biFileSave).DropDownControl =
									FileSaveDropDownControl;
							}

							break;
						case "file_save_as":
							_biFileSaveAs = item;
							break;
						case "file_save_all":
							_biFileSaveAll = item;
							if (_biFileSaveAll.GetType().GetProperty(
								"DropDownControl") !=
								null &&
								FileSaveAllDropDownControl != null)
							{
								((BarButtonItem)_biFileSaveAll).DropDownControl =
									FileSaveAllDropDownControl;
							}

							break;
						case "file_loc_save_all":
							_biFileLocSaveAll = item;
							break;
						// Document items are shown or hidden once here from the user's rights;
						// ActionProc checks again through _print.
						case "doc_save":
						case "doc_save_as":
							item.Visibility = MyInfo.Instance.Auth.DocumentSave
								? BarItemVisibility.Always
								: BarItemVisibility.Never;
							break;
						case "doc_print":
						case "doc_print_preview":
						case "doc_page_setup":
							item.Visibility = MyInfo.Instance.Auth.Print
								? BarItemVisibility.Always
								: BarItemVisibility.Never;
							break;
						case "msg_reply":
							item.Visibility = VisibleReply
								? BarItemVisibility.Always
								: BarItemVisibility.Never;
							break;
						case "msg_reply_all":
						case "msg_forward":
							item.Visibility = MyInfo.Instance.Auth.Message
								? BarItemVisibility.Always
								: BarItemVisibility.Never;
							break;
					}
				}
			}

			// Only editable controls accept drops and forward text changes. The initial
			// MessageTextChanged call lets listeners see the starting text.
			if (!IsReadMode)
			{
				AllowDrop = true;
				txtMessage.TextChanged += OnMessageTextChanged;
				txtMessage.DragDrop += InternalOnDragDrop;
				txtMessage.DragEnter += InternalOnDragEnter;
				OnMessageTextChanged(this, EventArgs.Empty);
			}

			// Because _initCompleted is still false, this assignment always runs the setter,
			// giving both send buttons their first state.
			HasMessageText = txtMessage.TextLength == 0 ? false : true;
			// File buttons start disabled; the save-all buttons start enabled only in read mode.
			FileDeleteEnabled = false;
			FileSaveEnabled = false;
			FileSaveAsEnabled = false;
			FileSaveAllEnabled = IsReadMode;
			FileLocSaveAllEnabled = IsReadMode;

			ParentFormEventJoin();
			_initCompleted = true;
		}

		/// <summary>
		/// ParentForm can still be null during OnLoad, so joining is retried whenever visibility
		/// changes.
		/// </summary>
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);
			ParentFormEventJoin();
		}

		/// <summary>
		/// Activated restores the remembered IME mode. Deactivate captures a pending change under
		/// the same 300 ms rule as LostFocus. The form is assumed active at the moment of joining.
		/// </summary>
		private void ParentFormEventJoin()
		{
			if (ParentForm != null && !_initEventJoin)
			{
				ParentForm.Activated += delegate (object sender, EventArgs e2)
				{
					_isParentActive = true;
					_isImeSaved = false;
					txtMessage.ImeMode = _imeMode;
				};
				ParentForm.Deactivate += delegate (object sender2, EventArgs e2)
				{
					_isParentActive = false;
					// A mode already captured on focus loss is kept and not overwritten on
					// deactivation.
					if (_isImeSaved)
					{
						return;
					}

					if (DateTime.Now.Subtract(_imeChangedTime).TotalMilliseconds >
						300.0
						&& !_imeChangeHandled)
					{
						_imeChangeHandled = true;
						_isImeSaved = true;
						_imeMode = txtMessage.ImeMode;
					}
				};
				_isParentActive = true;
				_initEventJoin = true;
			}
		}

		/// <summary>
		/// Runs the delegate on the text box's UI thread through Control.Invoke, blocking the
		/// caller until it finishes.
		/// </summary>
		public void MessageInvoke(Delegate method)
		{
			txtMessage.Invoke(method);
		}

		public void MessageInvoke(Delegate method, params object[]
			args)
		{
			txtMessage.Invoke(method, args);
		}

		public void MessageSuspendLayout()
		{
			txtMessage.SuspendLayout();
		}

		public void MessageResumeLayout()
		{
			txtMessage.ResumeLayout();
		}

		public void MessageAppendText(string text)
		{
			txtMessage.AppendText(text);
		}

		public void MessageSelect(int start, int length)
		{
			txtMessage.Select(start, length);
		}

		public void SetInputBoxFocus()
		{
			txtMessage.Focus();
		}

		/// <summary>
		/// GetMessageHtml and GetMessageHtmlSpace differ only in the flag passed to WriteHTML.
		/// </summary>
		public string GetMessageHtml()
		{
			return txtMessage.WriteHTML(false);
		}

		public string GetMessageHtmlSpace()
		{
			return txtMessage.WriteHTML(true);
		}

		public string GetMessageEmoticonText()
		{
			return txtMessage.WriteEmoticonText();
		}

		/// <summary>
		/// The box is disabled while the HTML loads, and the caret is moved to the start before it
		/// is enabled again.
		/// </summary>
		public void SetMessageHtml(string html)
		{
			txtMessage.Enabled = false;
			txtMessage.ReadHTML(html);
			txtMessage.SelectionStart = 0;
			txtMessage.Enabled = true;
		}

		public void SetMessageEmoticonText(string txt)
		{
			txtMessage.ReadEmoticonText(txt);
		}

		/// <summary>
		/// Matches toolbar links by item Name, not by action tag, and writes Enabled only when it
		/// differs.
		/// </summary>
		public void SetEnableToolbarFileItems(bool enable)
		{
			foreach (BarItemLink itemLink in barToolBar.ItemLinks)
			{
				switch (itemLink.Item.Name)
				{
				case "open_dn_folder":
				case "capture":
				case "file_add":
					if (itemLink.Item.Enabled != enable)
					{
						itemLink.Item.Enabled = enable;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Same name-based matching as SetEnableToolbarFileItems, applied to Visibility.
		/// </summary>
		public void SetVisibleToolbarFileItems(BarItemVisibility visiliity)
		{
			foreach (BarItemLink itemLink in barToolBar.ItemLinks)
			{
				switch (itemLink.Item.Name)
				{
				case "open_dn_folder":
				case "capture":
				case "file_add":
					if (itemLink.Item.Visibility != visiliity)
					{
						itemLink.Item.Visibility = visiliity;
					}
					break;
				}
			}
		}

		public BarItem[] FindBarItem(string itemName)
		{
			return MenuUtils.GetBarItems(barManager, itemName);
		}

		public Control[] GetControlsInRich()
		{
			Control[] controlItems = txtMessage.GetControls().ToArray();

			return controlItems;
		}

		private void OnMessageTextChanged(object sender, EventArgs e)
		{
			if (MessageTextChanged != null)
			{
				MessageTextChanged.Invoke(sender, e);
			}
		}

		private void InternalOnDragDrop(object sender, DragEventArgs e)
		{
			OnDragDrop(e);
		}

		private void InternalOnDragEnter(object sender, DragEventArgs e)
		{
			OnDragEnter(e);
		}

		private void MessageText_KeyDown(object sender, KeyEventArgs e)
		{
			if (MessageKeyDown != null)
			{
				MessageKeyDown.Invoke(sender, e);
			}
		}

		private void MessageText_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (MessageKeyPress != null)
			{
				MessageKeyPress.Invoke(sender, e);
			}
		}

		private void MessageInputControl_KeyPress(
			object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				OnSendButtonClick(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// On a load failure it logs and returns, leaving any current attachment untouched.
		/// Otherwise it chooses Zoom when the image exceeds the picture box in either dimension,
		/// and CenterImage when it does not. For example, 800x600 into 319x55 gives Zoom, and 16x16
		/// gives CenterImage. The displayed copy is a clone, and the loaded image is disposed,
		/// which releases the file that Image.FromFile keeps open.
		/// </summary>
		internal void ImageFileSelect(string imgPath)
		{
			Image image = null;
			try
			{
				image = Image.FromFile(imgPath);
			}
			catch (Exception)
			{
				DLog.WARN("ChatInputControl.OnImageSeleced  Image is empty!");
				if (image != null)
				{
					image.Dispose();
				}
				image = null;
				return;
			}

			ImageFilePath = imgPath;
			if (image.Width > picAttImage.Width
			    || image.Height > picAttImage.Height)
			{
				picAttImage.SizeMode =
					PictureBoxSizeMode.Zoom;
			}
			else
			{
				picAttImage.SizeMode =
					PictureBoxSizeMode.CenterImage;
			}

			// Showing the panel disables the text box, so the attachment replaces typed input
			// until it is cancelled.
			SetImagePanelVisible(true);
			if (picAttImage.Image != null)
			{
				picAttImage.Image.Dispose();
				picAttImage.Image = null;
			}

			picAttImage.Image = (Image)image.Clone();
			image.Dispose();
			image = null;
			SendButtonEnabled = true;
		}

		/// <summary>
		/// Hides and clears the attachment before telling the host through ClipboardFileDelete.
		/// </summary>
		private void AttImgCancelClick(object sender, EventArgs e)
		{
			SetImagePanelVisible(false);
			if (ClipboardFileDelete != null)
			{
				ClipboardFileDelete.Invoke(sender, e);
			}
		}

		/// <summary>
		/// The image panel and text box are mutually exclusive. Hiding the panel disposes the
		/// image, clears the path, refocuses the text box and enables send only for non-blank text;
		/// for example, "  " trims to length 0, so send stays disabled.
		/// </summary>
		private void SetImagePanelVisible(bool visible)
		{
			pnlImageInput.Visible = visible;
			txtMessage.Enabled = !visible;
			if (!visible)
			{
				if (picAttImage.Image != null)
				{
					picAttImage.Image.Dispose();
					picAttImage.Image = null;
				}

				ImageFilePath = string.Empty;
				txtMessage.Focus();
				SendButtonEnabled = MessageText.Trim().Length > 0;
			}
		}

		internal void AttatchFileClear()
		{
			SetImagePanelVisible(false);
		}

		/// <summary>
		/// Reapplies the zoom factor read before clearing, trying up to three times until the text
		/// box reports the same value back.
		/// </summary>
		public void MessageClear()
		{
			float zoomFactor = txtMessage.ZoomFactor;
			txtMessage.Clear();
			int num = 0;
			do
			{
				txtMessage.ZoomFactor = zoomFactor;
				num++;
			}
			while (!(txtMessage.ZoomFactor == zoomFactor) && num < 3);
		}

		/// <summary>
		/// The container is registered with components and added hidden to Controls. ColorChanged
		/// applies the picked color, and Popup seeds the picker with the current text color.
		/// </summary>
		private void CreateColorPickup()
		{
			components ??= new Container();
			_colorPickupContainer = new DevExpress.XtraBars.PopupControlContainer(components);
			_colorPicker = new ColorPickerPanel();
			_colorPickupContainer.AutoSize = true;
			_colorPickupContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_colorPickupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			_colorPickupContainer.Controls.Add(_colorPicker);
			_colorPickupContainer.Location = new Point(0, 0);
			_colorPickupContainer.Manager = barManager;
			_colorPickupContainer.Name = "colorPickupContainer";
			_colorPickupContainer.Size = new Size(200, 181);
			_colorPickupContainer.Visible = false;
			_colorPicker.BackColor = Color.FromArgb(240, 240, 240);
			_colorPicker.CurrentColor = Color.FromArgb(32, 31, 53);
			_colorPicker.Location = new Point(0, 0);
			_colorPicker.Name = "colorPicker";
			_colorPicker.NewColor = Color.Empty;
			_colorPicker.Size = new Size(197, 178);
			Controls.Add(_colorPickupContainer);
			_colorPicker.ColorChanged += this.OnColorChanged;
			_colorPickupContainer.Popup += ColorPickupContainer_Popup;
		}

		/// <summary>
		/// Same setup as CreateColorPickup, for the emoticon picker; a picked emoticon goes to
		/// EmoticonClick.
		/// </summary>
		private void CreateEmoticon()
		{
			components ??= new Container();
			_emoticonContainer = new DevExpress.XtraBars.PopupControlContainer(components);
			_emoticonCtrl = new EmoticonControl();
			_emoticonContainer.AutoSize = true;
			_emoticonContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_emoticonContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			_emoticonContainer.Controls.Add(_emoticonCtrl);
			_emoticonContainer.Location = new Point(0, 0);
			_emoticonContainer.Manager = barManager;
			_emoticonContainer.Name = "emoticonContainer";
			_emoticonContainer.Size = new Size(168, 163);
			_emoticonContainer.Visible = false;
			_emoticonCtrl.AutoSize = true;
			_emoticonCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_emoticonCtrl.BackColor = Color.White;
			_emoticonCtrl.Location = new Point(0, 0);
			_emoticonCtrl.Name = "emoticonCtrl";
			_emoticonCtrl.Size = new Size(165, 160);
			Controls.Add(_emoticonContainer);
			_emoticonCtrl.EmoticonClick += EmoticonClick;
		}

		/// <summary>
		/// Entering chat mode shows the send panel, enables it only for non-blank text, resets the
		/// layout (including zoom) and hooks its click. Leaving chat mode clears MaximumSize, hides
		/// and disables the button, and unhooks the click.
		/// </summary>
		private void SetChatModeChange()
		{
			if (IsChatMode)
			{
				pnlSendButton.Visible = true;
				btnSend.Enabled = MessageText.Trim().Length > 0;
				 ResetControlLayout();
				btnSend.Click += OnSendButtonClick;
				return;
			}

			MaximumSize = new Size(0, 0);
			pnlSendButton.Visible = false;
			btnSend.Enabled = false;
			btnSend.Click -= OnSendButtonClick;
		}

		public void SetDocumentName(string name)
		{
		}

		private void OnSendButtonClick(object sender, System.EventArgs e)
		{
			if (SendButtonClick != null)
			{
				SendButtonClick.Invoke(this, e);
			}
		}

		/// <summary>
		/// Closes the popup only when the picker is set to close on click, then inserts the
		/// emoticon into the text box.
		/// </summary>
		private void EmoticonClick(object sender, EmoticonEventArgs e)
		{
			if (_emoticonCtrl.ClickToClose)
			{
				_emoticonContainer.HidePopup();
			}

			txtMessage.InsertEmoticon(e);
		}

		/// <summary>
		/// Resolves the emoticon by name when one is given, and by id otherwise.
		/// </summary>
		private void GetEmoticonInfo(object sender, EmoticonEventArgs e)
		{
			if (!string.IsNullOrEmpty(e.Name))
			{
				EmoticonUtil.FromName(sender, e);
				return;
			}

			EmoticonUtil.FromId(sender, e);
		}

		/// <summary>
		/// Adds or removes one flag from the current font style; for example, Bold|Italic with
		/// Italic and false gives Bold.
		/// </summary>
		private FontStyle GetInputFontStyle(FontStyle style, bool value)
		{
			FontStyle fontStyle = MessageFont.Style;
			if (value)
			{
				fontStyle |= style;
			}
			else
			{
				fontStyle &= ~style;
			}

			return fontStyle;
		}

		/// <summary>
		/// Keeps the current font's name and size. Assigning through MessageFont applies the new
		/// font to the selection if there is one, and to the whole box otherwise.
		/// </summary>
		private void SetInputFontStyle(FontStyle style)
		{
			Font messageFont = MessageFont;
			MessageFont = new Font(messageFont.Name, messageFont.Size,
				style);
		}

		public void ApplySizeMode()
		{
			barManager.BeginUpdate();
			BaseMenuUtils.ResetMenuSizeMode(barToolBar.ItemLinks);
			barManager.EndUpdate();
		}

		/// <summary>
		/// Each time the popup opens, the current color is seeded from the text color and the new
		/// color is reset to black.
		/// </summary>
		private void ColorPickupContainer_Popup(object sender, EventArgs e)
		{
			this._colorPicker.CurrentColor = MessageForeColor;
			this._colorPicker.NewColor = Color.Black;
		}

		/// <summary>
		/// Hides the popup, then assigns the pick through MessageForeColor, which recolors the
		/// toolbar glyph and raises MessageForeColorChanged.
		/// </summary>
		private void OnColorChanged(object sender, EventArgs e)
		{
			_colorPickupContainer.HidePopup();
			MessageForeColor = _colorPicker.NewColor;
		}

		/// <summary>
		/// The small and large glyphs share the same recolored bitmap; nothing happens when there
		/// is no color button.
		/// </summary>
		private void OnColorChanged()
		{
			if (_biColor == null)
			{
				return;
			}

			_biColor.Glyph = GetFontColorGlyph();
			_biColor.LargeGlyph = _biColor.Glyph;
		}

		/// <summary>
		/// Loads the item's icon at the size for the current mode and replaces red pixels with the
		/// text color. It returns null when the tag or icon is missing, and the source bitmap is
		/// disposed after the copy is made.
		/// </summary>
		private Bitmap GetFontColorGlyph()
		{
			IconSize size = UIUtils.IsSilverMode
				? IconSize.ExtraSmall
				: IconSize.Small;
			UxBarItem barItem = _biColor.Tag as UxBarItem;
			if (barItem == null)
			{
				return null;
			}

			using (Bitmap iconBitmap = ResManager.GetIconImage(barItem.GlyphName,
				size))
			{
				if (iconBitmap == null)
				{
					return null;
				}

				return ColorUtil.ColorChange(iconBitmap, Color.Red, MessageForeColor);
			}
		}

		/// <summary>
		/// With _ignoreStyle set, the four style setters only sync the toolbar buttons' Down
		/// states. The dialog's complete font is then applied once through MessageFont. The color
		/// is passed by ref, so the dialog can return a new color.
		/// </summary>
		private void ShowFontDialogBox()
		{
			using frmFontDialog dlg = new frmFontDialog();
			dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.SetFont(MessageFont, MessageForeColor);
			if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
			{
				Color color = MessageForeColor;
				Font font = dlg.GetFont(ref color);
				SuspendFontStyle();
				MessageBold = font.Bold; MessageItalic = font.Italic;
				MessageUnderline = font.Underline; MessageStrikeout = font.Strikeout;
				MessageForeColor = color;
				ResumeFontStyle();
				MessageFont = font;
			}
		}

		private void SuspendFontStyle()
		{
			_ignoreStyle = true;
		}

		private void ResumeFontStyle()
		{
			_ignoreStyle = false;
		}

		/// <summary>
		/// Items without a UxBarItem tag are ignored. The link is passed as the event's tag, so
		/// positioned popups can anchor to it.
		/// </summary>
		private void OnBarItemClick(object sender,
			DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item.Tag == null)
			{
				return;
			}

			UxBarItem barItem = e.Item.Tag as UxBarItem;
			if (barItem == null)
			{
				return;
			}

			ActionEventArgs ae = new ActionEventArgs(this, sender, barItem,
				e.Link);
			ActionProc(sender, ae);
			if (ae.Handled)
			{
				return;
			}

			if (BarItemClick != null)
			{
				BarItemClick.Invoke(this, ae);
			}
		}

		/// <summary>
		/// Handles the actions this control owns and marks them Handled. An action stays unhandled,
		/// and so reaches BarItemClick, when the tag is not a BarItemLink or no print handler
		/// exists. Popups are placed with GetEnsureVisiblePoint relative to the clicked link.
		/// </summary>
		public void ActionProc(object sender, ActionEventArgs e)
		{
			if (string.IsNullOrEmpty(e.Action))
			{
				return;
			}

			switch (e.Action)
			{
				case "txt_font":
					ShowFontDialogBox();
					e.Handled = true;
					break;
				case "txt_color":
					if (!(e.Tag is BarItemLink itemLink))
					{
						break;
					}

					Point point =
						ClientUtils.GetEnsureVisiblePoint(itemLink,
							_colorPickupContainer);
					_colorPickupContainer.ShowPopup(point);
					e.Handled = true;
					break;
				case "emoticon":
					if (!(e.Tag is BarItemLink itemLink2))
					{
						break;
					}

					Point point2 = ClientUtils.GetEnsureVisiblePoint(itemLink2,
						_emoticonContainer);
					_emoticonContainer.ShowPopup(point2);
					e.Handled = true;
					break;
				case "doc_save":
					if (_print == null)
					{
						break;
					}

					_print.SaveRTF(this, EventArgs.Empty);
					e.Handled = true;
					break;
				case "doc_save_as":
					if (_print == null)
					{
						break;
					}

					_print.SaveAs(this, EventArgs.Empty);
					e.Handled = true;
					break;
				case "doc_print":
					if (_print == null)
					{
						break;
					}

					_print.PrintDirect(this, EventArgs.Empty);
					e.Handled = true;
					break;
				case "doc_print_preview":
					if (_print == null)
					{
						break;
					}

					_print.PrintPreview(this, EventArgs.Empty);
					e.Handled = true;
					break;
				case "doc_page_setup":
					if (_print == null)
					{
						break;
					}

					_print.PageSetup(this, EventArgs.Empty);
					e.Handled = true;
					break;
				case "sentence":
					if (!(e.Tag is BarItemLink itemLink3))
					{
						break;
					}

					Point point3 = ClientUtils.GetEnsureVisiblePoint(itemLink3, _emoticonContainer);
					popupSentence.ShowPopup(barManager, point3);
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Same filtering as OnBarItemClick, but without a link; unhandled toggles go to
		/// BarButtonDownChanged.
		/// </summary>
		private void OnBarButtonCheckedChanged(
			object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item.Tag == null)
			{
				return;
			}

			UxBarItem barItem = e.Item.Tag as UxBarItem;
			if (barItem == null)
			{
				return;
			}

			ActionEventArgs ae = new ActionEventArgs(this, sender, barItem,
				null);
			InternalButtonCheckedChanged(ae);
			if (ae.Handled)
			{
				return;
			}

			if (BarButtonDownChanged != null)
			{
				BarButtonDownChanged.Invoke(this, ae);
			}
		}

		/// <summary>
		/// Style toggles invert the current font state, and the setters then set each button's Down
		/// to match. Scroll lock is never marked Handled, so it raises both ScrollLockChanged and
		/// BarButtonDownChanged.
		/// </summary>
		private void InternalButtonCheckedChanged(ActionEventArgs e)
		{
			if (string.IsNullOrEmpty(e.Action))
			{
				return;
			}
			switch (e.Action)
			{
				case "txt_bold":
					MessageBold = !MessageBold;
					e.Handled = true;
					break;
				case "txt_italic":
					MessageItalic = !MessageItalic;
					e.Handled = true;
					break;
				case "txt_underline":
					MessageUnderline = !MessageUnderline;
					e.Handled = true;
					break;
				case "txt_strikeout":
					MessageStrikeout = !MessageStrikeout;
					e.Handled = true;
					break;
				case "scroll_lock":
					// The caption, hint and glyph are read after Down has changed, so they
					// describe the next action from the new state.
					IconSize size = UIUtils.IsSilverMode
						? IconSize.ExtraSmall
						: IconSize.Small;
					_biScrollLock.Caption = ScrollLockCaption;
					_biScrollLock.Hint = ScrollLockHint;
					_biScrollLock.Glyph = ResManager.GetIconImage(
						ScrollLockGlyph, size);
					if (ScrollLockChanged != null)
					{
						ScrollLockChanged.Invoke(this, EventArgs.Empty);
					}
					break;
			}
		}

		/// <summary>
		/// The zoom factor is applied only in chat mode; the toolbar size mode is always reset when
		/// a toolbar exists.
		/// </summary>
		private void ResetControlLayout()
		{
			if (barToolBar != null)
			{
				BaseMenuUtils.ResetMenuSizeMode(barToolBar.ItemLinks);
			}

			if (IsChatMode)
			{
				txtMessage.ZoomFactor = UIUtils.GetSizeZoomFactor();
			}
		}

		/// <summary>
		/// Raised through the static UIUtils event that the constructor subscribes to and Dispose
		/// removes.
		/// </summary>
		private void SizeModeChanged(object sender, System.EventArgs e)
		{
			ResetControlLayout();
		}

		private IContainer components;

		private BarManager barManager;

		private Bar barToolBar;

		private BarDockControl barDockControlTop;

		private BarDockControl barDockControlBottom;

		private BarDockControl barDockControlLeft;

		private BarDockControl barDockControlRight;

		private Panel pnlSendButton;

		private SimpleButton btnSend;

		private Panel pnlBack;

		private PopupMenu popupSentence;

		private PopupMenu popupSave;

		private PopupMenu popupSaveAll;

		private EmoticonRichTextBox txtMessage;

		private Panel pnlImageInput;

		private PictureBox picAttImage;

		private SimpleButton btnAttImgCancel;

		/// <summary>
		/// Builds the layout: the toolbar docks at the bottom, the hidden send panel docks at the
		/// right, and pnlBack fills the rest. Inside pnlBack the hidden image panel and the text
		/// box both fill the area, and the text box accepts at most 2000 characters.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			barManager = new BarManager(components);
			barToolBar = new Bar();
			barDockControlTop = new BarDockControl();
			barDockControlBottom = new BarDockControl();
			barDockControlLeft = new BarDockControl();
			barDockControlRight = new BarDockControl();
			pnlSendButton = new Panel();
			btnSend = new SimpleButton();
			pnlBack = new Panel();
			pnlImageInput = new Panel();
			picAttImage = new PictureBox();
			btnAttImgCancel = new SimpleButton();
			txtMessage = new EmoticonRichTextBox();
			popupSentence = new PopupMenu(components);
			popupSave = new PopupMenu(components);
			popupSaveAll = new PopupMenu(components);
			((ISupportInitialize)barManager).BeginInit();
			pnlSendButton.SuspendLayout();
			pnlBack.SuspendLayout();
			pnlImageInput.SuspendLayout();
			((ISupportInitialize)picAttImage).BeginInit();
			((ISupportInitialize)popupSentence).BeginInit();
			((ISupportInitialize)popupSave).BeginInit();
			((ISupportInitialize)popupSaveAll).BeginInit();
			SuspendLayout();
			// barManager
			barManager.AllowCustomization = false;
			barManager.AllowMoveBarOnToolbar = false;
			barManager.AllowQuickCustomization = false;
			barManager.Bars.AddRange(new Bar[] { barToolBar });
			barManager.DockControls.Add(barDockControlTop);
			barManager.DockControls.Add(barDockControlBottom);
			barManager.DockControls.Add(barDockControlLeft);
			barManager.DockControls.Add(barDockControlRight);
			barManager.Form = this;
			barManager.MaxItemId = 0;
			// barToolBar
			barToolBar.BarName = "Tools";
			barToolBar.DockCol = 0;
			barToolBar.DockRow = 0;
			barToolBar.DockStyle = BarDockStyle.Bottom;
			barToolBar.OptionsBar.DisableClose = true;
			barToolBar.OptionsBar.DisableCustomization = true;
			barToolBar.OptionsBar.DrawDragBorder = false;
			barToolBar.OptionsBar.RotateWhenVertical = false;
			barToolBar.OptionsBar.UseWholeRow = true;
			barToolBar.Text = "Tools";
			// barDockControlTop
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = DockStyle.Top;
			barDockControlTop.Location = new Point(0, 0);
			barDockControlTop.Size = new Size(423, 0);
			// barDockControlBottom
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = DockStyle.Bottom;
			barDockControlBottom.Location = new Point(0, 71);
			barDockControlBottom.Size = new Size(423, 29);
			// barDockControlLeft
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = DockStyle.Left;
			barDockControlLeft.Location = new Point(0, 0);
			barDockControlLeft.Size = new Size(0, 71);
			// barDockControlRight
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = DockStyle.Right;
			barDockControlRight.Location = new Point(423, 0);
			barDockControlRight.Size = new Size(0, 71);
			// pnlSendButton
			pnlSendButton.BackColor = Color.White;
			pnlSendButton.Controls.Add(btnSend);
			pnlSendButton.Dock = DockStyle.Right;
			pnlSendButton.Location = new Point(363, 0);
			pnlSendButton.Name = "pnlSendButton";
			pnlSendButton.Padding = new System.Windows.Forms.Padding(3);
			pnlSendButton.Size = new Size(60, 71);
			pnlSendButton.TabIndex = 1;
			pnlSendButton.Visible = false;
			// btnSend
			btnSend.Dock = DockStyle.Fill;
			btnSend.Location = new Point(3, 3);
			btnSend.Name = "btnSend";
			btnSend.Size = new Size(54, 65);
			btnSend.TabIndex = 0;
			btnSend.Text = "보내기";
			// pnlBack
			pnlBack.BackColor = Color.White;
			pnlBack.Controls.Add(pnlImageInput);
			pnlBack.Controls.Add(txtMessage);
			pnlBack.Dock = DockStyle.Fill;
			pnlBack.Location = new Point(0, 0);
			pnlBack.Name = "pnlBack";
			pnlBack.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
			pnlBack.Size = new Size(363, 71);
			pnlBack.TabIndex = 0;
			// pnlImageInput
			pnlImageInput.BackColor = Color.Transparent;
			pnlImageInput.Controls.Add(picAttImage);
			pnlImageInput.Controls.Add(btnAttImgCancel);
			pnlImageInput.Cursor = Cursors.IBeam;
			pnlImageInput.Dock = DockStyle.Fill;
			pnlImageInput.Location = new Point(3, 3);
			pnlImageInput.Name = "pnlImageInput";
			pnlImageInput.Padding = new System.Windows.Forms.Padding(3);
			pnlImageInput.Size = new Size(360, 68);
			pnlImageInput.TabIndex = 9;
			pnlImageInput.Visible = false;
			// picAttImage
			picAttImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			picAttImage.Location = new Point(7, 7);
			picAttImage.Name = "picAttImage";
			picAttImage.Size = new Size(319, 55);
			picAttImage.SizeMode = PictureBoxSizeMode.Zoom;
			picAttImage.TabIndex = 1;
			picAttImage.TabStop = false;
			// btnAttImgCancel
			btnAttImgCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnAttImgCancel.Location = new Point(332, 3);
			btnAttImgCancel.Name = "btnAttImgCancel";
			btnAttImgCancel.Size = new Size(22, 22);
			btnAttImgCancel.TabIndex = 0;
			btnAttImgCancel.Text = "X";
			// txtMessage
			txtMessage.BackColor = Color.White;
			txtMessage.BorderStyle = BorderStyle.None;
			txtMessage.Dock = DockStyle.Fill;
			txtMessage.ImeMode = ImeMode.Hangul;
			txtMessage.Location = new Point(3, 3);
			txtMessage.MaxLength = 2000;
			txtMessage.Name = "txtMessage";
			txtMessage.Size = new Size(360, 68);
			txtMessage.TabIndex = 8;
			txtMessage.Text = "";
			// popupSentence
			popupSentence.Manager = barManager;
			popupSentence.Name = "popupSentence";
			// popupSave
			popupSave.Manager = barManager;
			popupSave.Name = "popupSave";
			// popupSaveAll
			popupSaveAll.Manager = barManager;
			popupSaveAll.Name = "popupSaveAll";
			// MessageInputControl
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(pnlBack);
			Controls.Add(pnlSendButton);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			Name = "MessageInputControl";
			Size = new Size(423, 100);
			((ISupportInitialize)barManager).EndInit();
			pnlSendButton.ResumeLayout(false);
			pnlBack.ResumeLayout(false);
			pnlImageInput.ResumeLayout(false);
			((ISupportInitialize)picAttImage).EndInit();
			((ISupportInitialize)popupSentence).EndInit();
			((ISupportInitialize)popupSave).EndInit();
			((ISupportInitialize)popupSaveAll).EndInit();
			ResumeLayout(false);
		}
	}
}
