/*
 * Hosts a remote-screen view under a menu bar and turns local mouse and keyboard input on the view
 * into MouseControlled and KeyboardControlled events, with coordinates mapped to the remote image.
 * Mouse down and up go straight to MouseControl, while move and wheel events are first queued in a
 * LossMouseEventSenderProxy and return through its MouseMoveEventRaised event. Whether input is
 * forwarded depends on CanRemoteControl, which combines the hover mode flag with _canCtrlFlag, set
 * by StartControl and cleared by StopControl. Menu clicks set the screen, size and quality
 * properties, and the screen and quality setters raise change events for the owner.
 */
using CafeRemote.Client.Enums;
using CafeRemote.Client.Proxy;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Controls;
using CafeRemote.Core.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CafeRemote.Client.Controller
{
	internal class Controller_ControlView : UserControl
	{
		#region <<< Event Area >>>
		#region <<< ScreenModeChanged event >>>
		/// <summary>
		/// Carries the screen mode that ScreenMode has just changed to.
		/// </summary>
		internal class ScreenModeChangedEventArgs : EventArgs
		{
			public RemoteScreenMode ScreenMode { get; private set; }
			public ScreenModeChangedEventArgs(RemoteScreenMode scrMode)
				: base()
			{
				this.ScreenMode = scrMode;
			}
		}
		public event EventHandler<ScreenModeChangedEventArgs> ScreenModeChanged;
		#endregion
		#region <<< DispQualityModeChanged event >>>
		/// <summary>
		/// Carries the quality mode that DispQuality has just changed to.
		/// </summary>
		internal class DispQualityModeChangedEventArgs : EventArgs
		{
			public DispQualityMode DispQulity { get; private set; }
			public DispQualityModeChangedEventArgs(DispQualityMode dispQuality)
				: base()
			{
				this.DispQulity = dispQuality;
			}
		}
		public event EventHandler<DispQualityModeChangedEventArgs> DispQualityModeChanged;
		#endregion
		#region <<< RemoteMouseControlled event >>>
		/// <summary>
		/// Pairs the action with a MouseEventArgs whose location is already in remote image
		/// coordinates.
		/// </summary>
		internal class RemoteMouseControlledEventArgs : EventArgs
		{
			public ControlActions Action { get; private set; }
			public MouseEventArgs MouseEv { get; private set; }
			public RemoteMouseControlledEventArgs(ControlActions action, MouseEventArgs ev)
				: base()
			{
				this.Action = action;
				this.MouseEv = ev;
			}
		}
		public event EventHandler<RemoteMouseControlledEventArgs> MouseControlled;
		#endregion
		#region <<< RemoteKeyboardControlledEventArgs event >>>
		/// <summary>
		/// Pairs the action with a fresh KeyEventArgs built from the original key data.
		/// </summary>
		internal class RemoteKeyboardControlledEventArgs : EventArgs
		{
			public ControlActions Action { get; private set; }
			public KeyEventArgs KeyEv { get; private set; }
			public RemoteKeyboardControlledEventArgs(ControlActions action, KeyEventArgs ev)
				: base()
			{
				this.Action = action;
				this.KeyEv = ev;
			}
		}
		public event EventHandler<RemoteKeyboardControlledEventArgs> KeyboardControlled;
		#endregion
		#endregion
		#region <<< Field Area >>>
		private Form _ownerForm;
		private ViewSizeMode _viewSizeMode;
		private RemoteScreenMode _screenMode;
		private DispQualityMode _dispQualityMode;

		/// <summary>
		/// True while control is active; with hover mode off it is toggled by Ctrl releases.
		/// </summary>
		private bool _canCtrlFlag;
		/// <summary>
		/// Set on every key down, so it is true only when the most recent key pressed was Ctrl.
		/// </summary>
		private bool _isCtrlKeyDown;
		private bool _isMouseOverControl;
		private bool _isShowMyCursor;
		/// <summary>
		/// Receives mouse move and wheel events from viewCtrl and raises them back through
		/// MouseMoveEventRaised, where ProxyMouseEventRaised forwards them to MouseControl.
		/// </summary>
		private LossMouseEventSenderProxy _mouseMouseEvProxy = new LossMouseEventSenderProxy();
		#endregion

		#region <<< Property Area >>>

		#region <<< IsRunDisplay >>>
		public bool IsRunDisplay { get; private set; }
		#endregion
		#region <<< ScreenMode property >>>
		public RemoteScreenMode ScreenMode
		{
			get
			{
				return _screenMode;
			}
			set
			{
				if (_screenMode != value)
				{
					_screenMode = value;
					OnScreenModeChanged(_screenMode);
				}
			}
		}
		#endregion
		#region <<< ViewSizeMode >>>
		public ViewSizeMode ViewSizeMode
		{
			get
			{
				return this._viewSizeMode;
			}
			set
			{
				if (this._viewSizeMode != value)
				{
					this._viewSizeMode = value;
					// The layout change runs through Invoke so it reaches the child controls on
					// the thread that owns the handle.
					MethodInvoker mi = new MethodInvoker(() =>
					{
						this.viewCtrl.Location = new Point(3, 27);

						switch (this._viewSizeMode)
						{
							case ViewSizeMode.ORIGINAL_SIZE:
								// Original size lets the panel scroll and sizes the view to the
								// image; with no image yet, the view keeps its current size.
								this.pnlView.AutoScroll = true;
								this.viewCtrl.Dock = DockStyle.None;
								if (viewCtrl.DisplayImage != null)
								{
									this.viewCtrl.Size = viewCtrl.DisplayImage.Size;
								}
								break;
							case ViewSizeMode.AUTO_SIZE:
								this.pnlView.AutoScroll = false;
								// The panel is sized to the control minus the borders and menu,
								// e.g. 819x462 gives 813x432, the designer size.
								this.pnlView.Size = new Size(this.Width - 6, this.Height - 30);
								this.viewCtrl.Dock = DockStyle.Fill;
								break;
						}
					});
					this.Invoke(mi);
				}
			}
		}
		#endregion
		#region <<< DispQualityMode >>>
		public DispQualityMode DispQuality
		{
			get
			{
				return this._dispQualityMode;
			}
			set
			{
				if (this._dispQualityMode == value)
					return;

				this._dispQualityMode = value;
				OnDispQualityModeChanged(_dispQualityMode);
			}

		}
		#endregion
		#region <<< IsMouseOverControl >>>
		public bool IsMouseOverControl
		{
			get
			{
				return _isMouseOverControl;
			}
			// Both branches reset the control state: turning hover mode on clears the Ctrl and
			// control flags, and turning it off calls StopControl, which also releases any cursor
			// clip.
			set
			{
				_isMouseOverControl = value;
				if (tsMouseOverControl.Checked != this._isMouseOverControl)
				{
					tsMouseOverControl.Checked = this._isMouseOverControl;
				}
				if (_isMouseOverControl)
				{
					this._isCtrlKeyDown = this._canCtrlFlag = false;
				}
				else
				{
					StopControl();
				}
			}
		}
		#endregion
		#region <<< ShowMyCursor property >>>
		public bool ShowMyCursor
		{
			get
			{
				return this._isShowMyCursor;
			}
			set
			{
				if (this._isShowMyCursor != value)
				{
					this._isShowMyCursor = value;
				}

				// The check is synced here as well, so setting the property in code keeps the menu
				// in step with it.
				if (tsShowMyCursor.Checked != this._isShowMyCursor)
				{
					tsShowMyCursor.Checked = this._isShowMyCursor;
				}

				// The local cursor is hidden or shown immediately only while control is active and
				// the cursor position lies within viewCtrl.Bounds; otherwise the next StartControl
				// or mouse enter applies it.
				if (CanRemoteControl && viewCtrl.IsHandleCreated)
				{
					if (viewCtrl.Bounds.Contains(Cursor.Position))
					{
						this.viewCtrl.HideCursor = !this._isShowMyCursor;
					}
				}
			}
		}
		#endregion
		#region <<< CanRemoteControl >>>
		/// <summary>
		/// Hover mode counts as control permission on its own, so in that mode input is forwarded
		/// whenever the mouse is over the view, whatever _canCtrlFlag holds.
		/// </summary>
		private bool CanRemoteControl
		{
			get
			{
				return this.IsMouseOverControl || this._canCtrlFlag;
			}
		}
		#endregion
		#endregion

		#region <<< Constructor Area >>>
		public Controller_ControlView()
		{
			// The fields are set before InitializeComponent, and the properties are reassigned
			// after it to push these defaults onto the menu checks.
			_isMouseOverControl = true;
			_isShowMyCursor = true;

			InitializeComponent();
			this.ShowMyCursor = this._isShowMyCursor;
			this.IsMouseOverControl = this._isMouseOverControl;
			// The proxy handler is attached before any viewCtrl mouse handlers, so queued moves
			// always have somewhere to go.
			this._mouseMouseEvProxy.MouseMoveEventRaised += new EventHandler<LossMouseEventSenderProxy.MouseEventWrapperArgs>(ProxyMouseEventRaised);
			this.InitializeMenuEvents();

			this.viewCtrl.MouseDown += (snd, ev) =>
			{
				MouseControl(snd, ControlActions.MouseDown, ev);
			};
			this.viewCtrl.MouseUp += (snd, ev) =>
			{
				MouseControl(snd, ControlActions.MouseUp, ev);
			};
			this.viewCtrl.MouseMove += (snd, ev) =>
			{
				this._mouseMouseEvProxy.AddMouseEvent(new LossMouseEventSenderProxy.MouseEventWrapperArgs(ControlActions.MouseMove, ev));
			};
			this.viewCtrl.MouseWheel += (snd, ev) =>
			{
				this._mouseMouseEvProxy.AddMouseEvent(new LossMouseEventSenderProxy.MouseEventWrapperArgs(ControlActions.MouseWheel, ev));
			};

			this.viewCtrl.MouseEnter += (snd, ev) =>
			{
				// Hides the local cursor on entry only when it is set to hidden and control is
				// already allowed.
				if (!ShowMyCursor && CanRemoteControl)
				{
					this.viewCtrl.HideCursor = true;
				}
				if (this.IsMouseOverControl)
				{
					StartControl();
				}
			};
			this.viewCtrl.MouseLeave += (snd, ev) =>
				{
					// In hover mode, leaving the view ends control; in Ctrl mode leaving does
					// nothing, because the cursor is clipped to the view.
					if (this._canCtrlFlag && this.IsMouseOverControl)
					{
						StopControl();
					}
				};

			this.viewCtrl.KeyDown += (snd, ev) =>
			{
				this._isCtrlKeyDown = ev.KeyValue == 17; //ctrl key
				KeyboardControl(snd, ControlActions.KeyDown, ev);
			};
			this.viewCtrl.KeyUp += (snd, ev) =>
			{
				// The key up is forwarded before the toggle check, so the Ctrl release that stops
				// control still reaches the remote side.
				KeyboardControl(snd, ControlActions.KeyUp, ev);

				// With hover mode off, releasing Ctrl right after pressing it toggles control: if
				// _canCtrlFlag is false StartControl clips the cursor, and a second Ctrl tap calls
				// StopControl.
				if (!this.IsMouseOverControl && this._isCtrlKeyDown && ev.KeyValue == (int)Keys.ControlKey)
				{
					if (this._canCtrlFlag)
					{
						StopControl();
					}
					else
					{
						StartControl();
					}
				}
			};
			this.Disposed += (snd, ev) =>
				{
					// Closes the proxy and drops all subscribers so that no handlers are called
					// after disposal.
					this._mouseMouseEvProxy.Close();
					ScreenModeChanged = null;
					DispQualityModeChanged = null;
					MouseControlled = null;
					KeyboardControlled = null;
				};
		}
		#endregion

		#region <<< Start/Stop Control >>>
		/// <summary>
		/// Clips the cursor only in Ctrl mode, because in hover mode control must end when the
		/// mouse leaves the view.
		/// </summary>
		private void StartControl()
		{
			this.viewCtrl.HideCursor = !this.ShowMyCursor;
			this._canCtrlFlag = true;
			if (!IsMouseOverControl)
			{
				ClipMouseOnViewControl();
			}
		}
		private void StopControl()
		{
			this.viewCtrl.HideCursor = false;
			this._canCtrlFlag = false;
			// Called in both modes; clearing the clip with Rectangle.Empty is harmless when none
			// was set.
			this.ReleseClipMouseOnViewControl();
		}
		#endregion

		#region <<< Menu TabPage Event Area >>>
		private void InitializeMenuEvents()
		{
			// Removing the handler before adding it keeps the cursor item from being subscribed
			// twice.
			this.tsShowMyCursor.Click -= new EventHandler(this.ShowMyCursorChanged);
			this.tsShowMyCursor.Click += new EventHandler(this.ShowMyCursorChanged);

			this.tsScreenAll.Click += new EventHandler(this.ScreenAll_Clicked);
			this.tsScreen1.Click += new EventHandler(this.Screen1_Clicked);
			this.tsScreen2.Click += new EventHandler(this.Screen2_Clicked);
			// These calls set the starting states (screen 1, auto size, and the hover flag read
			// back from its check), in line with the items the designer marks as checked.
			Screen1_Clicked(this, EventArgs.Empty);

			this.tsAutoSize.Click += new EventHandler(this.AutoSize_Click);
			this.tsOriginalSize.Click += new EventHandler(this.OriginalSize_Click);
			AutoSize_Click(this, EventArgs.Empty);

			this.tsMouseOverControl.Click += new EventHandler(this.MouseOverControl_Click);
			MouseOverControl_Click(this, EventArgs.Empty);

			this.tsDispHighQuality.Click += new EventHandler(this.DispHighQuality_Click);
			this.tsDispNomalQuality.Click += new EventHandler(this.DispNomalQuality_Click);
			this.tsDispLowQuality.Click += new EventHandler(this.DispLowQuality_Click);

		}

		private void ShowMyCursorChanged(object sender, EventArgs e)
		{
			// CheckOnClick has already flipped the check by the time Click fires, so the new state
			// is read from it.
			this.ShowMyCursor = this.tsShowMyCursor.Checked;
		}
		/// <summary>
		/// The screen, size and quality handlers each set the property and then check only their
		/// own item, so the items in each group act as radio choices.
		/// </summary>
		private void ScreenAll_Clicked(object sender, EventArgs e)
		{
			this.ScreenMode = RemoteScreenMode.All;
			this.tsScreenAll.Checked = true;
			this.tsScreen1.Checked = this.tsScreen2.Checked = false;
		}
		private void Screen1_Clicked(object sender, EventArgs e)
		{
			this.ScreenMode = RemoteScreenMode.Screen1;
			this.tsScreen1.Checked = true;
			this.tsScreenAll.Checked = this.tsScreen2.Checked = false;
		}
		private void Screen2_Clicked(object sender, EventArgs e)
		{
			this.ScreenMode = RemoteScreenMode.Screen2;
			this.tsScreen2.Checked = true;
			this.tsScreen1.Checked = this.tsScreenAll.Checked = false;
		}

		private void OriginalSize_Click(object sender, EventArgs e)
		{
			this.ViewSizeMode = ViewSizeMode.ORIGINAL_SIZE;
			this.tsOriginalSize.Checked = true;
			this.tsAutoSize.Checked = false;
		}
		private void AutoSize_Click(object sender, EventArgs e)
		{
			this.ViewSizeMode = ViewSizeMode.AUTO_SIZE;
			this.tsAutoSize.Checked = true;
			this.tsOriginalSize.Checked = false;
		}

		private void MouseOverControl_Click(object sender, EventArgs e)
		{
			this.IsMouseOverControl = this.tsMouseOverControl.Checked;
		}

		private void DispLowQuality_Click(object sender, EventArgs e)
		{
			this.DispQuality = DispQualityMode.LowQuality;
			this.tsDispLowQuality.Checked = true;
			this.tsDispNomalQuality.Checked = this.tsDispHighQuality.Checked = false;
		}
		private void DispNomalQuality_Click(object sender, EventArgs e)
		{
			this.DispQuality = DispQualityMode.NomalQuality;
			this.tsDispNomalQuality.Checked = true;
			this.tsDispLowQuality.Checked = this.tsDispHighQuality.Checked = false;
		}
		private void DispHighQuality_Click(object sender, EventArgs e)
		{
			this.DispQuality = DispQualityMode.HeightQuality;
			this.tsDispHighQuality.Checked = true;
			this.tsDispLowQuality.Checked = this.tsDispNomalQuality.Checked = false;
		}

		#endregion

		#region <<< MouseProxy Area >>>
		private void ProxyMouseEventRaised(object sender, LossMouseEventSenderProxy.MouseEventWrapperArgs e)
		{
			// Queued events are forwarded with viewCtrl as the sender, the same as direct mouse
			// events.
			MouseControl(this.viewCtrl, e.Action, e.EventArgs);
		}
		#endregion
		#region <<< Mouse control  Area >>>
		private void MouseControl(object sender, ControlActions actions, MouseEventArgs e)
		{
			if (!this.CanRemoteControl)
			{
				return;
			}

			// Events outside the client area are dropped, e.g. a wheel event reported while the
			// cursor is outside the view.
			if (!this.viewCtrl.ClientRectangle.Contains(e.Location))          //패널에 마우스가 없음.
			{
				return;
			}

			Point loc = e.Location;
			if (viewCtrl.DisplayImage != null)
			{
				try
				{
					// Maps view pixels to image pixels: with LargestDrawRatio 2.0 and
					// ExtraDrawWidth 10, X 100 becomes 2.0*100-10 = 190; if the computation
					// throws, the event is dropped.
					loc.X = (int)((loc.X * viewCtrl.LargestDrawRatio) - viewCtrl.ExtraDrawWidth);
					loc.Y = (int)((loc.Y * viewCtrl.LargestDrawRatio) - viewCtrl.ExtraDrawHeight);
				}
				catch { return; }

			}

			// A new MouseEventArgs keeps button, clicks and delta but carries the mapped location.
			OnMouseControlled(actions, new MouseEventArgs(e.Button, e.Clicks, loc.X, loc.Y, e.Delta));
		}
		#endregion

		#region <<< KEyboardProxy Area >>>
		private void KeyboardControl(object sender, ControlActions action, KeyEventArgs e)
		{
			if (!this.CanRemoteControl)
			{
				return;
			}
			// Only KeyData is copied, so the forwarded args start with Handled and
			// SuppressKeyPress false.
			OnKeyboardControlled(action, new KeyEventArgs(e.KeyData));
		}
		#endregion
		#region <<< Clip Mouse On ViewControl  Area >>>

		public void ClipMouseOnViewControl()
		{
			// The clip starts at the view's screen origin and spans the control minus margins,
			// e.g. 819x462 with a 24-pixel menu gives 809x430.
			Cursor.Clip = new Rectangle(
				viewCtrl.PointToScreen(Point.Empty),
				new Size(this.Width - 10, this.Height - (this.menuStrip_Main.Height + 8)));
		}
		public void ReleseClipMouseOnViewControl()
		{
			// Cursor.Clip set to Rectangle.Empty removes the restriction.
			Cursor.Clip = Rectangle.Empty;
		}
		#endregion


		internal void SetOwnerForm(Form frm)
		{
			this._ownerForm = frm;
		}

		#region <<< Event Invoke >>>
		/// <summary>
		/// Each raiser checks for null subscribers before invoking, so firing with no listeners
		/// does nothing.
		/// </summary>
		private void OnScreenModeChanged(RemoteScreenMode _screenMode)
		{
			if (ScreenModeChanged != null)
			{
				ScreenModeChanged(this, new ScreenModeChangedEventArgs(_screenMode));
			}
		}
		private void OnDispQualityModeChanged(DispQualityMode dispQuality)
		{
			if (this.DispQualityModeChanged != null)
			{
				this.DispQualityModeChanged(this, new DispQualityModeChangedEventArgs(dispQuality));
			}
		}
		private void OnMouseControlled(ControlActions action, MouseEventArgs e)
		{
			if (MouseControlled != null)
			{
				MouseControlled(this, new RemoteMouseControlledEventArgs(action, e));
			}
		}
		private void OnKeyboardControlled(ControlActions action, KeyEventArgs e)
		{
			if (KeyboardControlled != null)
			{
				KeyboardControlled(this, new RemoteKeyboardControlledEventArgs(action, e));
			}
		}
		#endregion

		#region <<< SetDisplayInfos >>>
		internal void SetDisplayInfos(DisplayInfo[] dispInfos)
		{
			if (dispInfos == null || dispInfos.Length == 0)
			{
				return;
			}

			// The blocks are applied on the calling thread, while the handle exists and the panel
			// is not disposed; the view locks its image and marshals its own repaint.
			if (this.IsHandleCreated && !this.IsDisposed)
			{
				this.viewCtrl.SetDisplayBlock(dispInfos);
			}
		}
		#endregion

		#region <<< Designer Area >>>
		private System.ComponentModel.IContainer components;
		private ViewControl viewCtrl;
		private MenuStrip menuStrip_Main;
		private ToolStripMenuItem tsAction;
		private ToolStripMenuItem tsShowMyCursor;
		private ToolStripMenuItem tsSetting;
		private ToolStripMenuItem tsSizeSetting;
		private ToolStripMenuItem tsOriginalSize;
		private ToolStripMenuItem tsAutoSize;
		private ToolStripMenuItem tsMultiMonitorSetting;
		private ToolStripMenuItem tsScreenAll;
		private ToolStripMenuItem tsScreen1;
		private ToolStripMenuItem tsScreen2;
		private Panel pnlView;
		private ToolStripMenuItem tsMouseOverControl;
		private ToolStripMenuItem tsQualitySetting;
		private ToolStripMenuItem tsDispHighQuality;
		private ToolStripMenuItem tsDispNomalQuality;
		private ToolStripMenuItem tsDispLowQuality;

		/// <summary>
		/// Disposes the component container when one exists, then lets the base class dispose the
		/// child controls.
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
		/// Lays out the menu bar above pnlView, which is anchored on all sides and holds viewCtrl
		/// docked to fill; the quality submenu is created hidden, so its items show only once it is
		/// made visible.
		/// </summary>
		private void InitializeComponent()
		{
			this.viewCtrl = new ViewControl();
			this.menuStrip_Main = new MenuStrip();
			this.tsAction = new ToolStripMenuItem();
			this.tsShowMyCursor = new ToolStripMenuItem();
			this.tsMouseOverControl = new ToolStripMenuItem();
			this.tsSetting = new ToolStripMenuItem();
			this.tsSizeSetting = new ToolStripMenuItem();
			this.tsAutoSize = new ToolStripMenuItem();
			this.tsOriginalSize = new ToolStripMenuItem();
			this.tsMultiMonitorSetting = new ToolStripMenuItem();
			this.tsScreenAll = new ToolStripMenuItem();
			this.tsScreen1 = new ToolStripMenuItem();
			this.tsScreen2 = new ToolStripMenuItem();
			this.tsQualitySetting = new ToolStripMenuItem();
			this.tsDispHighQuality = new ToolStripMenuItem();
			this.tsDispNomalQuality = new ToolStripMenuItem();
			this.tsDispLowQuality = new ToolStripMenuItem();
			this.pnlView = new Panel();
			this.menuStrip_Main.SuspendLayout();
			this.pnlView.SuspendLayout();
			this.SuspendLayout();
			// 
			// viewCtrl
			// 
			this.viewCtrl.Dock = DockStyle.Fill;
			this.viewCtrl.HideCursor = false;
			this.viewCtrl.Location = new Point(0, 0);
			this.viewCtrl.Name = "viewCtrl";
			this.viewCtrl.Size = new Size(813, 432);
			this.viewCtrl.TabIndex = 0;
			// 
			// menuStrip_Main
			// 
			this.menuStrip_Main.BackColor = SystemColors.ButtonShadow;
			this.menuStrip_Main.Items.AddRange(new ToolStripItem[] {
				this.tsAction,
				this.tsSetting});
			this.menuStrip_Main.Location = new Point(0, 0);
			this.menuStrip_Main.Name = "menuStrip_Main";
			this.menuStrip_Main.Size = new Size(819, 24);
			this.menuStrip_Main.TabIndex = 1;
			// 
			// tsAction
			// 
			this.tsAction.DropDownItems.AddRange(new ToolStripItem[] {
				this.tsShowMyCursor,
				this.tsMouseOverControl});
			this.tsAction.Name = "tsAction";
			this.tsAction.Size = new Size(43, 20);
			this.tsAction.Text = "동작";
			// 
			// tsShowMyCursor
			// 
			this.tsShowMyCursor.CheckOnClick = true;
			this.tsShowMyCursor.Name = "tsShowMyCursor";
			this.tsShowMyCursor.Size = new Size(242, 22);
			this.tsShowMyCursor.Text = "내 커서 보이기";
			// 
			// tsMouseOverControl
			// 
			this.tsMouseOverControl.CheckOnClick = true;
			this.tsMouseOverControl.Name = "tsMouseOverControl";
			this.tsMouseOverControl.Size = new Size(242, 22);
			this.tsMouseOverControl.Text = "마우스 올리면 자동컨트롤 하기";
			// 
			// tsSetting
			// 
			this.tsSetting.DropDownItems.AddRange(new ToolStripItem[] {
				this.tsSizeSetting,
				this.tsMultiMonitorSetting,
				this.tsQualitySetting});
			this.tsSetting.Name = "tsSetting";
			this.tsSetting.Size = new Size(43, 20);
			this.tsSetting.Text = "설정";
			// 
			// tsSizeSetting
			// 
			this.tsSizeSetting.DropDownItems.AddRange(new ToolStripItem[] {
				this.tsAutoSize,
				this.tsOriginalSize});
			this.tsSizeSetting.Name = "tsSizeSetting";
			this.tsSizeSetting.Size = new Size(152, 22);
			this.tsSizeSetting.Text = "사이즈 설정";
			// 
			// tsAutoSize
			// 
			this.tsAutoSize.Checked = true;
			this.tsAutoSize.CheckState = CheckState.Checked;
			this.tsAutoSize.Name = "tsAutoSize";
			this.tsAutoSize.Size = new Size(162, 22);
			this.tsAutoSize.Text = "사이즈 자동조절";
			// 
			// tsOriginalSize
			// 
			this.tsOriginalSize.Name = "tsOriginalSize";
			this.tsOriginalSize.Size = new Size(162, 22);
			this.tsOriginalSize.Text = "원본 사이즈";
			// 
			// tsMultiMonitorSetting
			// 
			this.tsMultiMonitorSetting.DropDownItems.AddRange(new ToolStripItem[] {
				this.tsScreenAll,
				this.tsScreen1,
				this.tsScreen2});
			this.tsMultiMonitorSetting.Name = "tsMultiMonitorSetting";
			this.tsMultiMonitorSetting.Size = new Size(152, 22);
			this.tsMultiMonitorSetting.Text = "다중 모니터";
			// 
			// tsScreenAll
			// 
			this.tsScreenAll.Name = "tsScreenAll";
			this.tsScreenAll.Size = new Size(177, 22);
			this.tsScreenAll.Text = "같이보기";
			// 
			// tsScreen1
			// 
			this.tsScreen1.Checked = true;
			this.tsScreen1.CheckState = CheckState.Checked;
			this.tsScreen1.Name = "tsScreen1";
			this.tsScreen1.Size = new Size(177, 22);
			this.tsScreen1.Text = "모니터1 (주모니터)";
			// 
			// tsScreen2
			// 
			this.tsScreen2.Name = "tsScreen2";
			this.tsScreen2.Size = new Size(177, 22);
			this.tsScreen2.Text = "모니터2";
			// 
			// tsQualitySetting
			// 
			this.tsQualitySetting.DropDownItems.AddRange(new ToolStripItem[] {
				this.tsDispHighQuality,
				this.tsDispNomalQuality,
				this.tsDispLowQuality});
			this.tsQualitySetting.Name = "tsQualitySetting";
			this.tsQualitySetting.Size = new Size(152, 22);
			this.tsQualitySetting.Text = "화질 설정";
			this.tsQualitySetting.Visible = false;
			// 
			// tsDispHighQuality
			// 
			this.tsDispHighQuality.Name = "tsDispHighQuality";
			this.tsDispHighQuality.Size = new Size(152, 22);
			this.tsDispHighQuality.Text = "고화질 (느림)";
			// 
			// tsDispNomalQuality
			// 
			this.tsDispNomalQuality.Name = "tsDispNomalQuality";
			this.tsDispNomalQuality.Size = new Size(152, 22);
			this.tsDispNomalQuality.Text = "보통 (권장)";
			// 
			// tsDispLowQuality
			// 
			this.tsDispLowQuality.Name = "tsDispLowQuality";
			this.tsDispLowQuality.Size = new Size(152, 22);
			this.tsDispLowQuality.Text = "저화질 (빠름)";
			// 
			// pnlView
			// 
			this.pnlView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlView.AutoScroll = true;
			this.pnlView.Controls.Add(this.viewCtrl);
			this.pnlView.Location = new Point(3, 27);
			this.pnlView.Name = "pnlView";
			this.pnlView.Size = new Size(813, 432);
			this.pnlView.TabIndex = 2;
			// 
			// Controller_ControlView
			// 
			this.AutoScaleDimensions = new SizeF(7F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Desktop;
			this.Controls.Add(this.pnlView);
			this.Controls.Add(this.menuStrip_Main);
			this.Name = "Controller_ControlView";
			this.Size = new Size(819, 462);
			this.menuStrip_Main.ResumeLayout(false);
			this.menuStrip_Main.PerformLayout();
			this.pnlView.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
