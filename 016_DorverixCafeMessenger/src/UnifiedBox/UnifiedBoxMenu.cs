using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.UnifiedBox
{
	/// <summary>
	/// 통합보관함 왼쪽 메뉴. AddGroupMenu로 넣은 그룹마다 제목과 그 그룹의 페이지 항목을 위에서부터
	/// 늘어놓는다. 항목을 누르거나 MenuSelect를 부르면 그 항목을 강조하고 SelectPageChanged를 알린다.
	/// </summary>
	public class UnifiedBoxMenu : UserControl
	{
		private const int GroupHeight = 32;
		private const int ItemHeight = 28;

		/// <summary>
		/// The pages each group offers, in menu order. The received-SMS page has no view in the unified
		/// box, so the SMS group offers the sent list only.
		/// </summary>
		private static readonly Dictionary<UnifiedBoxGroupPage, UnifiedBoxPages[]> GroupPages = new Dictionary<UnifiedBoxGroupPage, UnifiedBoxPages[]>
		{
			{ UnifiedBoxGroupPage.Message, new[] { UnifiedBoxPages.RecvMessage, UnifiedBoxPages.SendMessage } },
			{ UnifiedBoxGroupPage.Chat, new[] { UnifiedBoxPages.ChatHistory } },
			{ UnifiedBoxGroupPage.Call, new[] { UnifiedBoxPages.AllCall, UnifiedBoxPages.MissedCall, UnifiedBoxPages.RecvCall, UnifiedBoxPages.SendCall } },
			{ UnifiedBoxGroupPage.IPTMessage, new[] { UnifiedBoxPages.IPTRecvMessage, UnifiedBoxPages.IPTSendMessage } },
			{ UnifiedBoxGroupPage.SMSMessage, new[] { UnifiedBoxPages.SMSSendMessage } },
		};

		private static readonly Dictionary<UnifiedBoxGroupPage, string> GroupCaptions = new Dictionary<UnifiedBoxGroupPage, string>
		{
			{ UnifiedBoxGroupPage.Message, "쪽지" },
			{ UnifiedBoxGroupPage.Chat, "대화" },
			{ UnifiedBoxGroupPage.Call, "통화" },
			{ UnifiedBoxGroupPage.IPTMessage, "문자동보" },
			{ UnifiedBoxGroupPage.SMSMessage, "SMS" },
		};

		private static readonly Dictionary<UnifiedBoxPages, string> PageCaptions = new Dictionary<UnifiedBoxPages, string>
		{
			{ UnifiedBoxPages.RecvMessage, "받은 쪽지" },
			{ UnifiedBoxPages.SendMessage, "보낸 쪽지" },
			{ UnifiedBoxPages.ChatHistory, "대화 내역" },
			{ UnifiedBoxPages.AllCall, "전체 통화" },
			{ UnifiedBoxPages.MissedCall, "부재중 통화" },
			{ UnifiedBoxPages.RecvCall, "받은 통화" },
			{ UnifiedBoxPages.SendCall, "건 통화" },
			{ UnifiedBoxPages.IPTRecvMessage, "받은 문자동보" },
			{ UnifiedBoxPages.IPTSendMessage, "보낸 문자동보" },
			{ UnifiedBoxPages.SMSSendMessage, "보낸 SMS" },
			{ UnifiedBoxPages.SMSRecvMessage, "받은 SMS" },
		};

		private readonly List<Control> _menuControls = new List<Control>();
		private readonly Dictionary<UnifiedBoxPages, Label> _items = new Dictionary<UnifiedBoxPages, Label>();

		private Color _skinColor = Color.FromArgb(61, 161, 230);
		private Color _highlightColor = Color.FromArgb(61, 161, 230);
		private UnifiedBoxPages? _selectedPage;

		/// <summary>
		/// 고른 페이지가 바뀔 때 발생한다.
		/// </summary>
		public event EventHandler<UnifiedBoxMenuItemSelected> SelectPageChanged;

		public UnifiedBoxMenu()
		{
			this.AutoScroll = true;
			this.BackColor = Color.FromArgb(58, 62, 74);
			this.DoubleBuffered = true;
		}

		/// <summary>
		/// 그룹 제목의 배경색
		/// </summary>
		public Color SkinColor
		{
			get { return _skinColor; }
			set
			{
				_skinColor = value;
				foreach (Control control in _menuControls)
				{
					if (control.Tag is UnifiedBoxGroupPage)
						control.BackColor = value;
				}
			}
		}

		/// <summary>
		/// 고른 항목의 배경색
		/// </summary>
		public Color HighlightColor
		{
			get { return _highlightColor; }
			set
			{
				_highlightColor = value;
				RefreshSelection();
			}
		}

		/// <summary>
		/// 고른 페이지가 속한 그룹. 아무것도 고르지 않았으면 null.
		/// </summary>
		public UnifiedBoxGroupPage? SelectGroup { get; set; }

		/// <summary>
		/// 그룹 제목과 그 그룹의 페이지 항목을 메뉴 끝에 붙인다. 이미 있는 그룹은 다시 넣지 않는다.
		/// </summary>
		public void AddGroupMenu(UnifiedBoxGroupPage group)
		{
			UnifiedBoxPages[] pages;
			if (!GroupPages.TryGetValue(group, out pages) || _items.ContainsKey(pages[0]))
				return;

			Label header = new Label
			{
				AutoSize = false,
				BackColor = _skinColor,
				Font = new Font(this.Font, FontStyle.Bold),
				ForeColor = Color.White,
				Padding = new Padding(10, 0, 0, 0),
				Tag = group,
				Text = GroupCaptions[group],
				TextAlign = ContentAlignment.MiddleLeft,
			};
			AddMenuControl(header, GroupHeight);

			foreach (UnifiedBoxPages page in pages)
			{
				Label item = new Label
				{
					AutoSize = false,
					Cursor = Cursors.Hand,
					ForeColor = Color.FromArgb(220, 222, 228),
					Padding = new Padding(24, 0, 0, 0),
					Tag = page,
					Text = PageCaptions[page],
					TextAlign = ContentAlignment.MiddleLeft,
				};
				item.Click += (sender, e) => MenuSelect((UnifiedBoxPages)((Control)sender).Tag);
				_items.Add(page, item);
				AddMenuControl(item, ItemHeight);
			}

			RefreshSelection();
		}

		private void AddMenuControl(Control control, int height)
		{
			int top = 0;
			foreach (Control c in _menuControls)
				top += c.Height;

			control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			control.SetBounds(0, top + this.AutoScrollPosition.Y, this.ClientSize.Width, height);
			_menuControls.Add(control);
			this.Controls.Add(control);
		}

		/// <summary>
		/// 페이지를 고른다. 메뉴에 없는 페이지도 SelectPageChanged로 알려 그 페이지를 열 수 있게 한다.
		/// </summary>
		public void MenuSelect(UnifiedBoxPages page)
		{
			_selectedPage = page;
			SelectGroup = (UnifiedBoxGroupPage)((int)page & (int)UnifiedBoxGroupPage.MASK);
			RefreshSelection();

			if (SelectPageChanged != null)
				SelectPageChanged(this, new UnifiedBoxMenuItemSelected(page));
		}

		private void RefreshSelection()
		{
			foreach (KeyValuePair<UnifiedBoxPages, Label> pair in _items)
			{
				bool selected = _selectedPage.HasValue && pair.Key == _selectedPage.Value;
				pair.Value.BackColor = selected ? _highlightColor : Color.Transparent;
				pair.Value.ForeColor = selected ? Color.White : Color.FromArgb(220, 222, 228);
				pair.Value.Font = new Font(this.Font, selected ? FontStyle.Bold : FontStyle.Regular);
			}
		}
	}
}
