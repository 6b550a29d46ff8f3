/*
 * Drives a five-button vertical settings menu: the constructor lays out the buttons, loads on/off
 * image pairs, tags each button with a page name and wires every click to one handler. That
 * handler repaints all buttons so only the clicked one shows the skin color and white text, then
 * forwards the click to MainButtonClick subscribers, who read the sender's Tag to pick the page.
 * MenuClick lets code select a button the same way without a mouse.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	public partial class EnvMainMenuControl : UserControl
	{
		/// <summary>
		/// Page names stored in each button's Tag; MainMenuClick compares Tags to find the selected
		/// button, so each name must stay distinct.
		/// </summary>
		internal const string NamePageDefault = "default";
		internal const string NamePageNotify = "notify";
		internal const string NamePageChat = "chat";
		internal const string NamePagePhone = "phone";
		internal const string NamePageMyInfo = "myInfo";

		#region Instance variables

		
		Color		clr_mainMenuOff					= Color.FromArgb(58, 62, 75);
		Color		clr_foreColorOn					= Color.FromArgb(255, 255, 255);
		Color		clr_foreColorOff				= Color.FromArgb(163, 170, 180);
		
		Image		img_defaultOn;
		Image		img_defaultOff;
		Image		img_alarmOn;
		Image		img_alarmOff;
		Image		img_chatOn;
		Image		img_chatOff;
		Image		img_PhoneOn;
		Image		img_PhoneOff;
		Image		img_MyInfoOn;
		Image		img_MyInfoOff;

		Image[]		arrImg_mainMenuOn;
		Image[]		arrImg_mainMenuOff;
		ImageTextButton[] arrImgBtn_mainMenu;

		/// <summary>
		/// Read once at construction; changing SkinColor later takes effect only on the next
		/// selection.
		/// </summary>
		private Color _skinColor = SystemLoader.Theme.SkinColor;
		#endregion
		#region Event handler
		EventHandler mainButtonClick;
		public event EventHandler MainButtonClick { add { mainButtonClick += value; } remove { mainButtonClick -= value; } }

		#endregion

		/// <summary>
		/// Null until setButtonEvent runs in the constructor; ordered default, alarm, chat, phone,
		/// my info, the same order as the image arrays.
		/// </summary>
		public ImageTextButton[] MainMenus
		{
			get { return arrImgBtn_mainMenu; }
		}
		public EnvMainMenuControl()
		{
			InitializeComponent();

			setButtonImage();
			setButtonEvent();
		}

		private void setButtonImage()
		{
			img_defaultOn	= Localizer.Active.GetImage("ctrl_env_setting_on");
			img_defaultOff	= Localizer.Active.GetImage("ctrl_env_setting_off");

			img_alarmOn		= Localizer.Active.GetImage("ctrl_env_alarm_on");
			img_alarmOff	= Localizer.Active.GetImage("ctrl_env_alarm_off");

			img_chatOn		= Localizer.Active.GetImage("ctrl_env_chat_on");
			img_chatOff		= Localizer.Active.GetImage("ctrl_env_chat_off");

			img_PhoneOn		= Localizer.Active.GetImage("ctrl_unibox_call_on");
			img_PhoneOff	= Localizer.Active.GetImage("ctrl_unibox_call_off");

			img_MyInfoOn	= Localizer.Active.GetImage("ctrl_setting_personal_on_24");
			img_MyInfoOff	= Localizer.Active.GetImage("ctrl_setting_personal_off_24");
				
			// Index i here pairs with arrImgBtn_mainMenu[i], so the three arrays must keep the
			// same order.
			arrImg_mainMenuOn = new Image[5];
			arrImg_mainMenuOn[0] = img_defaultOn;
			arrImg_mainMenuOn[1] = img_alarmOn;
			arrImg_mainMenuOn[2] = img_chatOn;
			arrImg_mainMenuOn[3] = img_PhoneOn;
			arrImg_mainMenuOn[4] = img_MyInfoOn;

			arrImg_mainMenuOff = new Image[5];
			arrImg_mainMenuOff[0] = img_defaultOff;
			arrImg_mainMenuOff[1] = img_alarmOff;
			arrImg_mainMenuOff[2] = img_chatOff;
			arrImg_mainMenuOff[3] = img_PhoneOff;
			arrImg_mainMenuOff[4] = img_MyInfoOff;

		}

		public Color SkinColor
		{
			get { return _skinColor; }
			set { _skinColor = value; }
		}

		private void setButtonEvent()
		{
			imgBtn_default.Tag = NamePageDefault;
			imgBtn_default.Click += new EventHandler(MainMenuClick);

			imgBtn_alarm.Tag = NamePageNotify;
			imgBtn_alarm.Click += new EventHandler(MainMenuClick);

			imgBtn_chat.Tag = NamePageChat;
			imgBtn_chat.Tag = NamePageChat;
			imgBtn_chat.Click += new EventHandler(MainMenuClick);

			imgBtn_phone.Tag = NamePagePhone;
			imgBtn_phone.Click += new EventHandler(MainMenuClick);

			imgBtn_myInfo.Tag = NamePageMyInfo;
			imgBtn_myInfo.Click += new EventHandler(MainMenuClick);

			arrImgBtn_mainMenu = new ImageTextButton[5];
			arrImgBtn_mainMenu[0] = imgBtn_default;
			arrImgBtn_mainMenu[1] = imgBtn_alarm;
			arrImgBtn_mainMenu[2] = imgBtn_chat;
			arrImgBtn_mainMenu[3] = imgBtn_phone;
			arrImgBtn_mainMenu[4] = imgBtn_myInfo;

		}

		/// <summary>
		/// Sender must be an ImageTextButton or the cast throws. For example, clicking the chat
		/// button matches index 2 only, so it gets SkinColor and white text while the other four
		/// get the off colors; the event then fires with the original sender.
		/// </summary>
		private void MainMenuClick(object sender, EventArgs e)
		{
			ImageTextButton SenderButton = (ImageTextButton)sender;

			for (int index = 0; index < arrImgBtn_mainMenu.Length; index++)
			{
				if (SenderButton.Tag == arrImgBtn_mainMenu[index].Tag)
				{
					arrImgBtn_mainMenu[index].BackColor = this.SkinColor;
					arrImgBtn_mainMenu[index].ForeColor = clr_foreColorOn;
				}
				else
				{
					arrImgBtn_mainMenu[index].BackColor = clr_mainMenuOff;
					arrImgBtn_mainMenu[index].ForeColor = clr_foreColorOff;
				}
			}

			EventHandler handler = mainButtonClick;
			if (handler != null)
				handler(sender, e);
		}

		/// <summary>
		/// 선택된 버튼(Tag) 혹은 메뉴 컨트롤 입력
		/// </summary>
		public ImageTextButton MenuClick
		{
			// Runs the same path as a real click, including raising MainButtonClick with
			// EventArgs.Empty.
			set
			{
				MainMenuClick(value, EventArgs.Empty);
			}
		}
	}
}
