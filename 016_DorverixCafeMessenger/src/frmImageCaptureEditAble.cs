/*
 * A screen-capture editor window. Start hides this window and minimizes every other open form,
 * plus the owning chat form, while remembering their window states, then runs a modal clipping
 * form. On OK the captured image is loaded into the drawing control pic, the window is sized to it
 * and the saved states are restored; on Cancel the states are restored and the window closes.
 * Tool, colour, thickness and font choices live in static properties shared by every instance, and
 * pic is asked to repaint after each change. Each finished shape pushes the composed image onto a
 * DrawHistory that enables Undo and Redo. The track bar, Ctrl shortcuts and mouse wheel all move
 * an index into a fixed zoom-percentage table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;


using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger {
	internal class frmImageCaptureEditAble : UxForm {
		#region Fields
		/// <summary>
		/// Win32 GetFocus returns the handle of the window that has keyboard focus on the calling
		/// thread's message queue, or zero if none does.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetFocus", CharSet = CharSet.Auto)]
		internal static extern IntPtr GetFocus();

		/// <summary>
		/// Number of table positions one mouse-wheel notch moves, whatever the size of the wheel
		/// delta.
		/// </summary>
		private const int ZoomStep = 3;
		/// <summary>
		/// Zoom percentages addressed by index. The track bar's Maximum is set to the last index,
		/// 69, and every zoom path clamps to that range before indexing here.
		/// </summary>
		private readonly int[] _zoom = new int[] {
			5, 8, 10, 12, 15, 20, 25, 30, 35, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140,
			150, 160, 170, 180, 190, 200, 210, 220, 230, 240, 250, 260, 270, 280, 290, 300,
			310, 320, 330, 340, 350, 360, 370, 380, 390, 400, 450, 500, 550, 600, 650, 700,
			750, 800, 850, 900, 950, 1000, 1050, 1100, 1150, 1200, 1250, 1300, 1350, 1400, 1450, 1500, 1550, 1600
		};

		/// <summary>
		/// Index of 100 in the zoom table, found in the constructor: 15. Ctrl+0 returns to it.
		/// </summary>
		private readonly int ZoomDefaultIdx;
		private readonly string ZoomFitPageString;
		private ShapeModes _shapeMode;
		/// <summary>
		/// The shape settings are static, so every instance shares them, and each new window's Init
		/// resets them to red, thickness 1 and an 18-point font.
		/// </summary>
		private static Color _shapeColor;
		private static int _shapeThick;
		private static Font _shapeFont;
		private DrawHistory _history;

		private System.Windows.Forms.Form _ownerChattingForm;
		/// <summary>
		/// Holds each form minimized by Hide, with its prior window state, until Show or a
		/// cancelled capture restores them and empties it. Because Hide uses Add, a form already in
		/// the list makes Add throw, so a restore must happen between two Hide calls.
		/// </summary>
		private Dictionary<Form, FormWindowState> _activeFormList = new Dictionary<Form, System.Windows.Forms.FormWindowState>();
		#endregion

		#region Constructors
		public frmImageCaptureEditAble(Form ownerChattingForm) {
			InitializeComponent();
			_ownerChattingForm = ownerChattingForm;
			this.SuspendLayout();
			// Scans for the 100% entry instead of hard-coding its position, so the table can be
			// edited.
			for (int i = 0; i < _zoom.Length; ++i) {
				if (_zoom[i] == 100) {
					ZoomDefaultIdx = i;
					break;
				}
			}

			ZoomFitPageString = Localizer.GetString(StringID.Frm_Txt_ZoomFitPage);
			itemEditZoom.Caption = Localizer.GetString(StringID.Frm_Txt_Zoom);
			// The track bar starts at the 100% index. The caption is then left as the fit-page
			// text, since the second Caption assignment replaces the first.
			this.itemEditZoom.EditValue = ZoomDefaultIdx;
			itemEditZoom.Caption = ZoomFitPageString;
			// Replaces the designer's Maximum of 18 so the whole 70-entry table is reachable.
			this.zoomTrackBar.Maximum = _zoom.Length - 1;
			this.zoomTrackBar.ValueChanged += new EventHandler(ZoomValueChanged);
			this.pic.DisplayZoomFactorChanged += new EventHandler(DisplayZoomFactorChanged);
			this.Icon = ResManager.GetIcon("capture");

			this.Text = Localizer.GetString("Sid.Frm_ImgCap_Cap");
			// Init must run after InitializeComponent, because it wires handlers onto the
			// designer-created items and creates the DrawHistory that SetPicture uses.
			this.Init();
			this.ResumeLayout();
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Releases the displayed bitmap and clears the reference so pic no longer points at a
		/// disposed image.
		/// </summary>
		private void InternalDispose() {
			if (pic.Image != null) {
				pic.Image.Dispose();
				pic.Image = null;
			}
		}

		/// <summary>
		/// The 200 ms sleep blocks the UI thread between hiding the windows and opening the
		/// clipping form.
		/// </summary>
		public void Start() {
			this.Hide();
			System.Threading.Thread.Sleep(200);
			StartCapture();
		}

		private void StartCapture() {
			try {
				// 이미지를 캡쳐합니다.
				using (ClippingForm cf = new ClippingForm()) {
					// TopMost keeps the clipping form above any window that is still showing.
					cf.TopMost = true;
					DialogResult result = cf.ShowDialog();

					// 이미지 캡쳐 후 이미지 편집 화면으로 이동합니다.
					if (result == DialogResult.OK) {
						this.SetPicture(cf.GetCaptureImage());
						// Clamps the window to 600–900 wide and 480–720 high. For example, a
						// 1920×300 capture gives 900×480, and a 100×100 capture gives 600×480.
						this.Size = new System.Drawing.Size(Math.Max(600, Math.Min(pic.Image.Width, 900)), Math.Max(480, Math.Min(pic.Image.Height, 720)));
						// This is the form's own Show, so the windows minimized by Hide get their
						// states back before the editor appears.
						this.Show();
					}
					else if (result == DialogResult.Cancel) {
						// On cancel the saved states are restored here instead of through Show,
						// because the editor closes without being shown. Any other dialog result
						// leaves the form hidden and the list untouched.
						foreach (var item in _activeFormList.Keys) {
							item.WindowState = _activeFormList[item];
						}
						_activeFormList.Clear();
						this.Close();
					}
				}
			}
			catch (Exception ex) {
				// Capture failures are reported to the user and logged rather than rethrown,
				// leaving the form in whatever state it reached.
				MessageBox.Show(String.Format("Image Capture Error! \r\n{0}", ex.Message));
				LogUtil.DLog.ERROR("frmImageCapture.StartCapture Exception: {0}", ex);
			}
		}

		private void SetPicture(Image image) {
			this.pic.Image = image;
			//작업 내역
			this.History.Clear();
			History.HistoryAdd(image);

			string value = string.Empty;
			if (image == null) {
				value = "None";
			}
			else {
				value = string.Format("{0} x {1}", image.Width, image.Height);
			}

			// The status caption shows, for example, "<localized size label>: 800 x 600", or
			// "None" when image is null.
			this.itemSize.Caption = String.Format("{0}: {1}", Localizer.GetString(StringID.Frm_PicBox_ImgSize), value);
		}

		/// <summary>
		/// Runs only for items whose Tag is a UxBarItem with a non-empty Action. InternalActionProc
		/// gets the first chance, and the shared ActionManager handles whatever it leaves
		/// unhandled.
		/// </summary>
		private void BarItemClick(object sender, ItemClickEventArgs e) {
			var xItem = e.Item.Tag as Data.UxBarItem;
			if (xItem == null) {
				return;
			}

			if (string.IsNullOrEmpty(xItem.Action)) {
				return;
			}

			ActionEventArgs actionArgs = new ActionEventArgs(this, e.Item, xItem, null);

			InternalActionProc(sender, actionArgs);

			if (actionArgs.Handled == false) {
				Manager.ActionManager.ActionProc(sender, actionArgs);
			}
		}

		/// <summary>
		/// Null until a send succeeds; after a send it holds the full path of the saved PNG for the
		/// caller to read once the dialog returns OK.
		/// </summary>
		public string ImageFileName { get; private set; }
		#endregion

		#region Internal Methods
		/// <summary>
		/// Only "capture" and "send_to_chat" are handled here. Other actions, and a send with no
		/// image, return with Handled still false, so BarItemClick forwards them to ActionManager.
		/// </summary>
		private void InternalActionProc(object sender, ActionEventArgs e) {
			LogUtil.DLog.INFO(string.Format("[{0}] Form: {1} / Action: {2}", "frmImageCapture.InternalActionProc", e.Owner.Name, e.Action));

			switch (e.Action) {
			#region [ 캡쳐 ]
			case "capture":
				//캡쳐
				this.Start();
				e.Handled = true;
				break;
			#endregion
			
			#region [ 보내기 ]
			case "send_to_chat":
				if (this.pic.Image == null) {
					return;
				}
				this.DialogResult = DialogResult.OK;

				// The file name uses the yyyy.MM.dd_HHmmss pattern, so two sends within the same
				// second produce the same path.
				var path = String.Format("{0}\\Capture_{1}.png", Core.CoreUtils.MyDocumentPath, DateTime.Now.ToString("yyyy.MM.dd_HHmmss"));
				this.ImageFileName = path;
				this.pic.Image.Save(path, ImageFormat.Png);
				e.Handled = true;
				this.Close();
				break;
			#endregion
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Hides the editor, then records and minimizes every other open form. The owning chat form
		/// is added separately when it is not already among the open forms.
		/// </summary>
		public void Hide() {
			base.Hide();

			foreach (Form item in System.Windows.Forms.Application.OpenForms) {
				if (item != this) {
					_activeFormList.Add(item, item.WindowState);
					item.WindowState = FormWindowState.Minimized;
				}
			}

			if (_activeFormList.ContainsKey(_ownerChattingForm) == false) {
				_activeFormList.Add(_ownerChattingForm, _ownerChattingForm.WindowState);
				_ownerChattingForm.WindowState = FormWindowState.Minimized;
			}
		}

		/// <summary>
		/// Restores every recorded window state and empties the list before the editor itself
		/// becomes visible.
		/// </summary>
		public void Show() {
			foreach (var item in _activeFormList.Keys) {
				item.WindowState = _activeFormList[item];
			}
			this._activeFormList.Clear();
			base.Show();
		}

		#endregion

		#region Track bar

		/// <summary>
		/// Moves the zoom index by direction and clamps it to the track bar range. For example,
		/// wheel-up at index 15 (100%) goes to 18 (130%), and +5 at index 67 clamps to 69 (1600%).
		/// </summary>
		private void SetZoomTrackValueDirection(int direction) {			
			// Assumes EditValue holds a boxed int, as the constructor and the zoom methods store
			// it.
			int value = (int)itemEditZoom.EditValue;
			value += direction;
			// 최대값, 최소값
			value = Math.Max(zoomTrackBar.Minimum, Math.Min(zoomTrackBar.Maximum, value));
			itemEditZoom.EditValue = value;
			SetZoomFactor(value);			
		}

		private void SetZoomTrackValue(int value) {			
			itemEditZoom.EditValue = value;
			SetZoomFactor(value);
		}

		private void SetZoomFactor(int value) {			
			// Maps the table index to a percentage and sets pic's ZoomFactor as a fraction, for
			// example index 18 → 130 → 1.3f.
			int displayFitOnPercent = _zoom[value];
			
			float factorValue = displayFitOnPercent * 0.01f;
			pic.ZoomFactor = factorValue;

			// At exactly 100% the caption shows the fit-page text instead of "100%".
			if (displayFitOnPercent != 100) {
				itemEditZoom.Caption = string.Format("{0}%", displayFitOnPercent);
			}
			else {
				itemEditZoom.Caption = ZoomFitPageString;
			}
		}

		/// <summary>
		/// Truncates pic's display zoom to a whole percent, for example 0.456 → 45, and shows it
		/// after the fit-page text.
		/// </summary>
		private void DisplayZoomFactorChanged(object sender, EventArgs e) {
			int displayFitOnPercent = (int)(this.pic.DisplayZoomFactor * 100f);
			itemEditZoom.Caption = string.Format("{0}({1}%)", ZoomFitPageString, displayFitOnPercent);
		}

		#endregion

		#region Events

		private void ZoomValueChanged(object sender, EventArgs e) {
			// Track-bar moves are ignored until an image is loaded, and the zoom is not reapplied
			// afterwards.
			if (this.pic.Image == null) {
				return;
			}
			var trackBarControl = sender as ZoomTrackBarControl;
			if (trackBarControl == null) {
				return;
			}

			SetZoomFactor(trackBarControl.Value);
		}
		#endregion

		#region Override Form

		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);

			// KeyPreview is on, so the form sees keys first. Delete turns a currently selected
			// shape into a delete request on pic.
			if (pic.DrawMode == DrawModes.ShapeSelcted && e.KeyCode == Keys.Delete) {
				pic.DrawMode = DrawModes.ShapeDelete;
			}

			if (e.Control) {
				switch (e.KeyCode) {
				case Keys.Subtract:
				case Keys.Down:
					// With Ctrl held, minus or Down steps one table entry smaller and plus or Up
					// one larger. Ctrl+0 jumps back to 100%, and PageUp/PageDown step five,
					// clamped; for example, Ctrl+PageDown at index 2 lands on 0 (5%).
					SetZoomTrackValueDirection(-1);
					break;

				case Keys.Add:
				case Keys.Up:
					SetZoomTrackValueDirection(1);
					break;

				case Keys.D0:
					SetZoomTrackValue(ZoomDefaultIdx);					
					break;

				case Keys.PageUp:
					SetZoomTrackValueDirection(5);					
					break;

				case Keys.PageDown:
					SetZoomTrackValueDirection(-5);					
					break;
				}
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			// Only the sign of Delta is used, so each wheel event moves three entries, for example
			// 100% → 130% or 100% → 70%.
			int direction = ZoomStep * ((e.Delta > 0) ? 1 : -1);
			SetZoomTrackValueDirection(direction);
		}

		#endregion

		#region Clean up resource

		protected override void Dispose(bool disposing) {
			// The displayed bitmap is freed on every Dispose call, including finalizer calls where
			// disposing is false; the designer components are freed only when disposing.
			this.InternalDispose();
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer

		/// <summary>
		/// Designer-generated layout of the bar manager, its three bars, the editors and the
		/// fill-docked drawing control. The constructor and Init later override several of the
		/// values set here, such as the track bar's Maximum and the sub-toolbar's visibility.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.bar = new DevExpress.XtraBars.BarManager(this.components);
			this.barTool = new DevExpress.XtraBars.Bar();
			this.btnUndo = new DevExpress.XtraBars.BarButtonItem();
			this.btnRedo = new DevExpress.XtraBars.BarButtonItem();			
			this.btnPen = new DevExpress.XtraBars.BarButtonItem();
			this.btnShape = new DevExpress.XtraBars.BarSubItem();
			this.btnLine = new DevExpress.XtraBars.BarButtonItem();
			this.btnRectangle = new DevExpress.XtraBars.BarButtonItem();
			this.btnTriangle = new DevExpress.XtraBars.BarButtonItem();
			this.btnOval = new DevExpress.XtraBars.BarButtonItem();
			this.btnText = new DevExpress.XtraBars.BarButtonItem();
			this.btnChatSend = new DevExpress.XtraBars.BarButtonItem();
			this.btnRetry = new DevExpress.XtraBars.BarButtonItem();
			this.barStatus = new DevExpress.XtraBars.Bar();
			this.itemSize = new DevExpress.XtraBars.BarStaticItem();
			this.itemEditZoom = new DevExpress.XtraBars.BarEditItem();			
			this.zoomTrackBar = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
			this.barSubTools = new DevExpress.XtraBars.Bar();
			this.barColorEdit = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
			this.btnThick1 = new DevExpress.XtraBars.BarButtonItem();
			this.btnThick2 = new DevExpress.XtraBars.BarButtonItem();
			this.btnThick3 = new DevExpress.XtraBars.BarButtonItem();
			this.btnThick4 = new DevExpress.XtraBars.BarButtonItem();
			this.barFontEdit = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemFontEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
			this.barFontSizeEdit = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.btnBold = new DevExpress.XtraBars.BarButtonItem();
			this.btnItalic = new DevExpress.XtraBars.BarButtonItem();
			this.btnUnderline = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();			
			this.pic = new CafeMessenger.DrawControl();
			((System.ComponentModel.ISupportInitialize)(this.bar)).BeginInit();			
			((System.ComponentModel.ISupportInitialize)(this.zoomTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
			this.SuspendLayout();
			// 
			// bar
			// 
			this.bar.AllowCustomization = false;
			this.bar.AllowQuickCustomization = false;
			this.bar.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTool,
            this.barStatus,
            this.barSubTools});
			this.bar.DockControls.Add(this.barDockControlTop);
			this.bar.DockControls.Add(this.barDockControlBottom);
			this.bar.DockControls.Add(this.barDockControlLeft);
			this.bar.DockControls.Add(this.barDockControlRight);
			this.bar.Form = this;
			this.bar.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.itemSize,
            this.itemEditZoom,
            this.btnUndo,
            this.btnRedo,
            this.btnPen,
            this.btnShape,
            this.btnText,
            this.btnChatSend,
            this.btnRetry,
            this.barColorEdit,
            this.btnThick1,
            this.btnThick2,
            this.btnThick3,
            this.btnThick4,
            this.barFontEdit,
            this.barFontSizeEdit,
            this.btnBold,
            this.btnItalic,
            this.btnUnderline,
            this.btnLine,
            this.btnRectangle,
            this.btnTriangle,
            this.btnOval});
			this.bar.MaxItemId = 24;
			this.bar.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemColorEdit1,
            this.repositoryItemFontEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemSpinEdit1});
			this.bar.StatusBar = this.barStatus;
			// 
			// barTool
			// 
			this.barTool.BarName = "Tools";
			this.barTool.DockCol = 0;
			this.barTool.DockRow = 1;
			this.barTool.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barTool.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUndo, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnRedo, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnPen, true),
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnShape, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnText, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnChatSend, true),
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnRetry, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Caption)});
			this.barTool.OptionsBar.AllowQuickCustomization = false;
			this.barTool.OptionsBar.DisableClose = true;
			this.barTool.OptionsBar.DisableCustomization = true;
			this.barTool.OptionsBar.DrawDragBorder = false;
			this.barTool.OptionsBar.UseWholeRow = true;
			this.barTool.Text = "Tools";
			// 
			// btnUndo
			// 
			this.btnUndo.Caption = "뒤로";
			this.btnUndo.Id = 0;
			this.btnUndo.Name = "btnUndo";
			// 
			// btnRedo
			// 
			this.btnRedo.Caption = "앞으로";
			this.btnRedo.Id = 1;
			this.btnRedo.Name = "btnRedo";
			// 
			// btnPen
			// 
			this.btnPen.Caption = "펜";
			this.btnPen.Id = 3;
			this.btnPen.Name = "btnPen";
			// 
			// btnShape
			// 
			this.btnShape.Caption = "도형";
			this.btnShape.Id = 4;
			this.btnShape.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRectangle),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnTriangle),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOval)});
			this.btnShape.Name = "btnShape";
			// 
			// btnLine
			// 
			this.btnLine.Caption = "직선";
			this.btnLine.Id = 20;
			this.btnLine.Name = "btnLine";
			// 
			// btnRectangle
			// 
			this.btnRectangle.Caption = "사각형";
			this.btnRectangle.Id = 21;
			this.btnRectangle.Name = "btnRectangle";
			// 
			// btnTriangle
			// 
			this.btnTriangle.Caption = "삼각형";
			this.btnTriangle.Id = 22;
			this.btnTriangle.Name = "btnTriangle";
			// 
			// btnOval
			// 
			this.btnOval.Caption = "원";
			this.btnOval.Id = 23;
			this.btnOval.Name = "btnOval";
			// 
			// btnText
			// 
			this.btnText.Caption = "텍스트";
			this.btnText.Id = 5;
			this.btnText.Name = "btnText";
			// 
			// btnChatSend
			// 
			this.btnChatSend.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.btnChatSend.Caption = "대화창에보내기";
			this.btnChatSend.Id = 6;
			this.btnChatSend.Name = "btnChatSend";
			// 
			// btnRetry
			// 
			this.btnRetry.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.btnRetry.Caption = "다시 캡쳐";
			this.btnRetry.Id = 7;
			this.btnRetry.Name = "btnRetry";
			// 
			// barStatus
			// 
			this.barStatus.BarName = "Status bar";
			this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.barStatus.DockCol = 0;
			this.barStatus.DockRow = 0;
			this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.itemSize),
            new DevExpress.XtraBars.LinkPersistInfo(this.itemEditZoom)});
			this.barStatus.OptionsBar.AllowQuickCustomization = false;
			this.barStatus.OptionsBar.DrawDragBorder = false;
			this.barStatus.OptionsBar.UseWholeRow = true;
			this.barStatus.Text = "Status bar";
			// 
			// itemSize
			// 
			this.itemSize.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
			this.itemSize.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Content;
			this.itemSize.Caption = "Size";
			this.itemSize.Id = 1;
			this.itemSize.Name = "itemSize";
			this.itemSize.TextAlignment = System.Drawing.StringAlignment.Near;
			this.itemSize.Width = 32;
			// 
			// itemEditZoom
			// 
			this.itemEditZoom.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.itemEditZoom.Caption = "확대/축소";
			this.itemEditZoom.Edit = this.zoomTrackBar;
			this.itemEditZoom.Id = 0;
			this.itemEditZoom.Name = "itemEditZoom";
			this.itemEditZoom.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
			this.itemEditZoom.Width = 100;
			// 
			// zoomTrackBar
			// 
			this.zoomTrackBar.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
			this.zoomTrackBar.Maximum = 18;
			this.zoomTrackBar.Middle = 5;
			this.zoomTrackBar.Name = "zoomTrackBar";
			this.zoomTrackBar.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
			// 
			// barSubTools
			// 
			this.barSubTools.BarName = "SubTools";
			this.barSubTools.DockCol = 0;
			this.barSubTools.DockRow = 2;
			this.barSubTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barSubTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barColorEdit, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnThick1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnThick2),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnThick3),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnThick4),
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barFontEdit, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
			new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barFontSizeEdit, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnBold, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnItalic),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnUnderline)});
			this.barSubTools.OptionsBar.AllowQuickCustomization = false;
			this.barSubTools.OptionsBar.DrawDragBorder = false;
			this.barSubTools.OptionsBar.MultiLine = true;
			this.barSubTools.OptionsBar.UseWholeRow = true;
			this.barSubTools.Text = "SubTools";
			// 
			// barColorEdit
			// 
			this.barColorEdit.Caption = "색";
			this.barColorEdit.Edit = this.repositoryItemColorEdit1;
			this.barColorEdit.Id = 9;
			this.barColorEdit.Name = "barColorEdit";
			// 
			// repositoryItemColorEdit1
			// 
			this.repositoryItemColorEdit1.AutoHeight = false;
			this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
			// 
			// btnThick1
			// 
			this.btnThick1.Caption = "두께1";
			this.btnThick1.Id = 10;
			this.btnThick1.Name = "btnThick1";
			// 
			// btnThick2
			// 
			this.btnThick2.Caption = "두께2";
			this.btnThick2.Id = 11;
			this.btnThick2.Name = "btnThick2";
			// 
			// btnThick3
			// 
			this.btnThick3.Caption = "두께3";
			this.btnThick3.Id = 12;
			this.btnThick3.Name = "btnThick3";
			// 
			// btnThick4
			// 
			this.btnThick4.Caption = "두께4";
			this.btnThick4.Id = 13;
			this.btnThick4.Name = "btnThick4";
			// 
			// barFontEdit
			// 
			this.barFontEdit.Caption = "글꼴";
			this.barFontEdit.Edit = this.repositoryItemFontEdit1;
			this.barFontEdit.Id = 14;
			this.barFontEdit.Name = "barFontEdit";
			this.barFontEdit.Width = 93;
			// 
			// repositoryItemFontEdit1
			// 
			this.repositoryItemFontEdit1.AutoHeight = false;
			this.repositoryItemFontEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemFontEdit1.Name = "repositoryItemFontEdit1";
			// 
			// barFontSizeEdit
			// 
			this.barFontSizeEdit.Caption = "크기";
			this.barFontSizeEdit.Edit = this.repositoryItemSpinEdit1;
			this.barFontSizeEdit.Id = 16;
			this.barFontSizeEdit.Name = "barFontSizeEdit";
			// 
			// repositoryItemSpinEdit1
			// 
			this.repositoryItemSpinEdit1.AutoHeight = false;
			this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
			// 
			// btnBold
			// 
			this.btnBold.Caption = "Bold";
			this.btnBold.Id = 17;
			this.btnBold.Name = "btnBold";
			// 
			// btnItalic
			// 
			this.btnItalic.Caption = "Italic";
			this.btnItalic.Id = 18;
			this.btnItalic.Name = "btnItalic";
			// 
			// btnUnderline
			// 
			this.btnUnderline.Caption = "Underline";
			this.btnUnderline.Id = 19;
			this.btnUnderline.Name = "btnUnderline";
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(624, 58);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 417);
			this.barDockControlBottom.Size = new System.Drawing.Size(624, 25);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 58);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 359);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(624, 58);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 359);
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// repositoryItemTextEdit2
			// 
			this.repositoryItemTextEdit2.AutoHeight = false;
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";			
			// 
			// pic
			// 
			this.pic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pic.CursorInImage = true;
			this.pic.CursorLocation = CafeMessenger.CursorLocations.NotContain;
			this.pic.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pic.DrawMode = CafeMessenger.DrawModes.None;
			this.pic.ImgRect = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.pic.Location = new System.Drawing.Point(0, 58);
			this.pic.Name = "pic";
			this.pic.Padding = new System.Windows.Forms.Padding(3);
			this.pic.ShapeMode = CafeMessenger.ShapeModes.None;
			this.pic.Size = new System.Drawing.Size(624, 359);
			this.pic.sourceX = 0;
			this.pic.sourceY = 0;
			this.pic.TabIndex = 4;
			this.pic.TabStop = false;
			// 
			// frmImageCaptureEditAble
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 442);
			this.Controls.Add(this.pic);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "frmImageCaptureEditAble";
			this.Text = "frmImageCaptureEditAble";
			((System.ComponentModel.ISupportInitialize)(this.bar)).EndInit();			
			((System.ComponentModel.ISupportInitialize)(this.zoomTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemFontEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Container that Dispose(true) releases along with every designer component registered in
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraBars.BarManager bar;
		private DevExpress.XtraBars.Bar barTool;
		private DevExpress.XtraBars.Bar barStatus;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarStaticItem itemSize;
		private DevExpress.XtraBars.BarEditItem itemEditZoom;
		private DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar zoomTrackBar;
		/// <summary>
		/// Drawing surface that holds the captured image, the current shape and the zoom.
		/// </summary>
		private DrawControl pic;
		private DevExpress.XtraBars.BarButtonItem btnUndo;
		private DevExpress.XtraBars.BarButtonItem btnRedo;
		private DevExpress.XtraBars.Bar barSubTools;
		private DevExpress.XtraBars.BarButtonItem btnPen;
		private DevExpress.XtraBars.BarSubItem btnShape;
		private DevExpress.XtraBars.BarButtonItem btnText;
		private DevExpress.XtraBars.BarButtonItem btnChatSend;
		private DevExpress.XtraBars.BarButtonItem btnRetry;
		private DevExpress.XtraBars.BarEditItem barColorEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
		private DevExpress.XtraBars.BarButtonItem btnThick1;
		private DevExpress.XtraBars.BarButtonItem btnThick2;
		private DevExpress.XtraBars.BarButtonItem btnThick3;
		private DevExpress.XtraBars.BarButtonItem btnThick4;
		private DevExpress.XtraBars.BarEditItem barFontEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemFontEdit repositoryItemFontEdit1;
		private DevExpress.XtraBars.BarEditItem barFontSizeEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
		private DevExpress.XtraBars.BarButtonItem btnBold;
		private DevExpress.XtraBars.BarButtonItem btnItalic;
		private DevExpress.XtraBars.BarButtonItem btnUnderline;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
		private DevExpress.XtraBars.BarButtonItem btnLine;
		private DevExpress.XtraBars.BarButtonItem btnRectangle;
		private DevExpress.XtraBars.BarButtonItem btnTriangle;
		private DevExpress.XtraBars.BarButtonItem btnOval;

		#endregion

		#region 캡쳐 이미지 편집 기능 Region
		/// <summary>
		/// 도형을 그릴때 도형들의 모양 설정
		/// </summary>
		public ShapeModes ShapeMode {
			get {
				return _shapeMode;
			}
			// Forwards the mode to pic only when it differs, so selecting the same tool again does
			// not reset pic.
			set {
				if (_shapeMode == value) {
					return;
				}
				_shapeMode = value;
				this.pic.ShapeMode = value;
			}
		}
		/// <summary>
		/// 도형을 그릴때 도형들의 색을 설정합니다.
		/// </summary>
		public static Color ShapeColor {
			get {
				return _shapeColor;
			}
			// The static setters skip assignment when the value is unchanged; they do not repaint,
			// so callers call pic.RePainting themselves.
			set {
				if (_shapeColor == value) {
					return;
				}
				_shapeColor = value;
			}
		}
		/// <summary>
		/// 도형을 그릴때 도형들의 두께를 설정합니다.
		/// </summary>
		public static int ShapeThick {
			get {
				return _shapeThick;
			}
			set {
				if (_shapeThick == value) {
					return;
				}
				_shapeThick = value;
			}
		}
		/// <summary>
		/// 도형을 그릴때 도형들의 폰트를 설정합니다.
		/// </summary>
		public static Font ShapeFont {
			get {
				return _shapeFont;
			}
			set {
				if (_shapeFont == value) {
					return;
				}
				_shapeFont = value;
			}
		}
		/// <summary>
		/// 그림판의 작업 History를 관리하기 위한 History 클래스를 관리합니다.
		/// </summary>
		internal DrawHistory History {
			get {
				return _history;
			}
			// Init assigns the backing field directly, so the Undo/Redo handlers are attached only
			// there; assigning a new history through this setter would not wire them.
			set {
				_history = value;
			}
		}
		/// <summary>
		/// 도형의 폰트를 설정하기 위한 패밀리
		/// </summary>
		public static FontFamily ShapeFontFamily {
			get;
			set;
		}
		/// <summary>
		/// 도형의 폰트를 설정하기 위한 사이즈
		/// </summary>
		public static float ShapeFontSize {
			get;
			set;
		}
		/// <summary>
		/// 도형의 폰트를 설정하기 위한 스타일
		/// </summary>
		public static FontStyle ShapeFontStyle {
			get;
			set;
		}
		/// <summary>
		/// frmImageCapture에서 사용하는 컨트롤등을 초기화합니다.
		/// </summary>
		private void Init() {
			// btnUndo 설정
			this.btnUndo.Glyph = ResManager.GetCapImage("undo");
			// Undo and Redo start disabled and are re-enabled by ShapeCompleted and the history's
			// enable-check events.
			this.btnUndo.Enabled = false;
			this.btnUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnUndo_ItemClick);

			// btnRedo 설정
			this.btnRedo.Glyph = ResManager.GetCapImage("redo");
			this.btnRedo.Enabled = false;
			this.btnRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnRedo_ItemClick);

			// btnPen 설정
			this.btnPen.Tag = "pen";
			this.btnPen.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			// GroupIndex 1 makes the pen, the four shapes and text a single exclusive set of check
			// buttons, and each one's string Tag picks the mode in SelectedShape.
			this.btnPen.GroupIndex = 1;
			this.btnPen.Glyph = ResManager.GetCapImage("pen");
			this.btnPen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShape);
			// btnShape 설정
			this.btnShape.ShowMenuCaption = false;			
			this.btnShape.Glyph = ResManager.GetCapImage("shape");

			// 도형추가 삽입
			// 직선
			this.btnLine.Tag = "line";
			this.btnLine.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnLine.GroupIndex = 1;
			this.btnLine.Glyph = ResManager.GetCapImage("line");
			this.btnLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShape);
			// 타원
			this.btnOval.Tag = "oval";
			this.btnOval.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnOval.GroupIndex = 1;
			this.btnOval.Glyph = ResManager.GetCapImage("oval");
			this.btnOval.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShape);
			//사각형
			this.btnRectangle.Tag = "rectangle";
			this.btnRectangle.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnRectangle.GroupIndex = 1;
			this.btnRectangle.Glyph = ResManager.GetCapImage("rectangle");
			this.btnRectangle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShape);
			//삼각형
			this.btnTriangle.Tag = "triangle";
			this.btnTriangle.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnTriangle.GroupIndex = 1;
			this.btnTriangle.Glyph = ResManager.GetCapImage("triangle");
			this.btnTriangle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShape);

			// btntext 설정
			this.btnText.Tag = "text";
			this.btnText.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnText.GroupIndex = 1;
			this.btnText.Glyph = ResManager.GetCapImage("font");
			this.btnText.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShape);
			// barColorEdit 설정
			this.barColorEdit.EditValue = Color.Red;
			this.barColorEdit.EditValueChanged += new EventHandler(SelectedColor);
			// btnBold 설정
			this.btnBold.Tag = FontStyle.Bold;
			// The style buttons have no group, so they toggle independently; FontStyleChanged
			// reads all three Down states instead of using these tags.
			this.btnBold.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnBold.Glyph = ResManager.GetCapImage("text_bold");
			this.btnBold.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(FontStyleChanged);
			// btnItalic 설정
			this.btnItalic.Tag = FontStyle.Italic;
			this.btnItalic.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnItalic.Glyph = ResManager.GetCapImage("text_italic");
			this.btnItalic.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(FontStyleChanged);
			// btnUnderline 설정
			this.btnUnderline.Tag = FontStyle.Underline;
			this.btnUnderline.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnUnderline.Glyph = ResManager.GetCapImage("text_underline");
			this.btnUnderline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(FontStyleChanged);
			// barFontEdit 설정
			this.barFontEdit.EditValue = "맑은 고딕";
			this.barFontEdit.EditValueChanged += new EventHandler(FontFamilyChanged);
			// barFontSizeEdit 설정
			this.barFontSizeEdit.EditValue = 18m;
			// The font size is edited as a number and displayed with two decimals, for example
			// 18.00.
			this.barFontSizeEdit.Edit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.barFontSizeEdit.Edit.DisplayFormat.FormatString = "N2";
			this.repositoryItemSpinEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(FontSizeChanged);
			this.repositoryItemSpinEdit1.MinValue = 1;
			this.repositoryItemSpinEdit1.MaxValue = 50;
			// btnThich1 설정
			this.btnThick1.Tag = 1;
			this.btnThick1.GroupIndex = 3;
			this.btnThick1.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnThick1.Glyph = ResManager.GetCapImage("thick_level01");
			this.btnThick1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShapeThick);
			// btnThich2 설정 
			this.btnThick2.Tag = 2;
			this.btnThick2.GroupIndex = 3;
			this.btnThick2.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnThick2.Glyph = ResManager.GetCapImage("thick_level02");
			this.btnThick2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShapeThick);
			// btnThich3 설정 
			this.btnThick3.Tag = 3;
			this.btnThick3.GroupIndex = 3;
			this.btnThick3.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnThick3.Glyph = ResManager.GetCapImage("thick_level03");
			this.btnThick3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShapeThick);
			// btnThich4 설정
			this.btnThick4.Tag = 4;
			this.btnThick4.GroupIndex = 3;
			this.btnThick4.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnThick4.Glyph = ResManager.GetCapImage("thick_level04");
			this.btnThick4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SelectedShapeThick);

			// barSubTools 설정
			this.barSubTools.Visible = false;
			// btnRetry 설정
			this.btnRetry.Glyph = ResManager.GetCapImage("capture");
			this.btnRetry.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnRetry_ItemClick);
			// btnChatSend 설정
			this.btnChatSend.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnChatSend_ItemClick);

			// 작업내역 추적을 위한 객체 생성
			_history = new DrawHistory();
			// History reports when Undo or Redo should be enabled, and these handlers mirror that
			// onto the buttons.
			this.History.UndoBtnEnableCheck += new EventHandler<DrawHistoryEventArg>(History_UndoBtnEnableCheck);
			this.History.RedoBtnEnableCheck += new EventHandler<DrawHistoryEventArg>(History_RedoBtnEnableCheck);

			this.pic.ShapeCompleted += new EventHandler<DrawControlEventArgs>(ShapeCompleted);

			// 도형들의 속성 초기값 설정
			ShapeColor = Color.Red;
			ShapeFontFamily = new FontFamily("맑은 고딕");
			ShapeFontSize = 18F;
			ShapeFontStyle = FontStyle.Regular;
			// The defaults match the editors' initial values — the same family, 18 points and
			// Regular — so the toolbar and the shared font agree before any change.
			ShapeFont = new Font(ShapeFontFamily, ShapeFontSize, ShapeFontStyle);
			// Pressing Thick1 and setting ShapeThick to 1 keep the button state and the value
			// aligned.
			this.btnThick1.Down = true;
			ShapeThick = 1;
		}
		/// <summary>
		/// 그림판톨바의 도형 선택
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectedShape(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// A shape still selected for editing is moved to ShapeCompleted before the tool
			// changes.
			if (pic.DrawMode == DrawModes.ShapeSelcted) {
				pic.DrawMode = DrawModes.ShapeCompleted;
			}

			DevExpress.XtraBars.BarButtonItem selectShape = e.Item as DevExpress.XtraBars.BarButtonItem;
			if (selectShape == null) {
				return;
			}

			ShapeModes shapeMode = ShapeModes.None;
			// A tag outside these six leaves the mode as None.
			switch ((string)selectShape.Tag) {
			case "pen":
				shapeMode = ShapeModes.FreeCurve;
				break;
			case "rectangle":
				shapeMode = ShapeModes.Rectangle;
				break;
			case "triangle":
				shapeMode = ShapeModes.Triangle;
				break;
			case "line":
				shapeMode = ShapeModes.Line;
				break;
			case "oval":
				shapeMode = ShapeModes.Oval;
				break;
			case "text":
				shapeMode = ShapeModes.Text;
				break;
			}
			ShapeMode = shapeMode;

			BarItemVisibleCheck(shapeMode);
		}

		/// <summary>
		/// 툴바의 도형 선택에 따른 보조툴바의 아이템들의 표시여부
		/// </summary>
		/// <param name="shapeMode"></param>
		private void BarItemVisibleCheck(ShapeModes shapeMode) {
			// The sub-toolbar is shown for any tool. Line-type tools show the thickness buttons
			// and hide the font items, Text does the reverse, and None leaves the item visibility
			// unchanged.
			barSubTools.Visible = true;
			switch (shapeMode) {
				case ShapeModes.FreeCurve:
				case ShapeModes.Rectangle:
				case ShapeModes.Line:
				case ShapeModes.Triangle:
				case ShapeModes.Oval:
					this.btnThick1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.btnThick2.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.btnThick3.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.btnThick4.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.barFontEdit.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.barFontSizeEdit.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.btnBold.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.btnUnderline.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.btnItalic.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					break;
				case ShapeModes.Text:
					this.btnThick1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.btnThick2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.btnThick3.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.btnThick4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					this.barFontEdit.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.barFontSizeEdit.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.btnBold.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.btnUnderline.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					this.btnItalic.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					break;
			}
		}
		/// <summary>
		/// 색깔변화 Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectedColor(object sender, EventArgs e) {
			// Casts the editor value to Color, so a value that is not a Color would throw here.
			ShapeColor = (Color)barColorEdit.EditValue;
			this.pic.RePainting();
		}
		/// <summary>
		/// 도형들의 두께 Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SelectedShapeThick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			ShapeThick = (int)e.Item.Tag;
			this.pic.RePainting();
		}
		/// <summary>
		/// 글씨의 FontFamily변경에 따른 Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FontFamilyChanged(object sender, EventArgs e) {
			FontFamily fontFamily = new FontFamily((string)barFontEdit.EditValue);
			ShapeFontFamily = fontFamily; ;
			SetShapeFont();
		}
		/// <summary>
		/// 글씨의 FontStyle변경을 위한 이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FontStyleChanged(object sender, ItemClickEventArgs e) {
			// Rebuilds the style from all three buttons on each click, for example Bold and Italic
			// down with Underline up gives Bold|Italic.
			FontStyle fontStyle = FontStyle.Regular;
			if (this.btnBold.Down) {
				fontStyle |= FontStyle.Bold;
			}
			if (this.btnUnderline.Down) {
				fontStyle |= FontStyle.Underline;
			}
			if (this.btnItalic.Down) {
				fontStyle |= FontStyle.Italic;
			}
			ShapeFontStyle = fontStyle;
			SetShapeFont();
		}
		/// <summary>
		/// 글씨의 Size변경을 위한 이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FontSizeChanged(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) {
			// Typed text arrives as a string and is clamped here: anything below 1 becomes 1 and
			// anything above 50 becomes 50. An empty box or text that is not a number is ignored.
			// Spinner values arrive as decimal.
			if (e.NewValue == null) {
				return;
			}
			if (e.NewValue.GetType().Name == "String") {
				float newSize;
				if (!float.TryParse((string)e.NewValue, out newSize) || float.IsNaN(newSize)) {
					return;
				}
				if (newSize < 1) {
					ShapeFontSize = 1;
				}
				else if (newSize > 50) {
					ShapeFontSize = 50;
				}
				else {
					ShapeFontSize = newSize;
				}
			}
			else {
				ShapeFontSize = (float)(decimal)e.NewValue;
			}
			// Both accepted paths rebuild the shared font from the current family, size and style
			// and repaint.
			SetShapeFont();
		}
		/// <summary>
		/// ShapeFont 설정
		/// </summary>
		private void SetShapeFont() {
			// Creates a new Font from the three static parts on each change; the previous
			// ShapeFont object is replaced, not modified.
			ShapeFont = new Font(ShapeFontFamily, ShapeFontSize, ShapeFontStyle);
			this.pic.RePainting();
		}

		/// <summary>
		/// 도형을 수정이 가능한 경우 수정이 완료되어 새로 그려진 경우 발생 이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ShapeCompleted(object sender, DrawControlEventArgs e) {
			// A newly drawn shape starts a new branch of history, so Redo is disabled while Undo
			// becomes available.
			this.btnUndo.Enabled = true;
			this.btnRedo.Enabled = false;
			this.pic.DrawMode = DrawModes.ShapeCreate;
			// Records pic's composed image from the event, so Undo steps back one shape at a time.
			History.HistoryAdd(e.BackgroundImage);
		}
		/// <summary>
		/// Redo버튼 활성여부에 따른 이벤트 처리
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void History_RedoBtnEnableCheck(object sender, DrawHistoryEventArg e) {
			this.btnRedo.Enabled = e.BtnEnable;
		}
		/// <summary>
		/// Undo버튼 활성여부에 따른 이벤트 처리
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void History_UndoBtnEnableCheck(object sender, DrawHistoryEventArg e) {
			this.btnUndo.Enabled = e.BtnEnable;
		}
		/// <summary>
		/// 앞이동 작업 Click이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRedo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// Redo and Undo replace the displayed image with the history entry and hide the
			// sub-toolbar until a tool is picked again.
			pic.Image = History.Redo();
			this.barSubTools.Visible = false;
		}
		/// <summary>
		/// 뒤로이동 작업 Click이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUndo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			pic.Image = History.Undo();
			this.barSubTools.Visible = false;
		}
		/// <summary>
		/// 캡쳐하기 click이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRetry_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// A pending shape is marked for deletion before recapturing; the later SetPicture then
			// clears the history.
			if (pic.Shape != null) {
				pic.DrawMode = DrawModes.ShapeDelete;
			}
			this.Start();
		}
		/// <summary>
		/// 채팅방 보내기 Click이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnChatSend_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			// Finishes a shape still being edited before the image is checked and saved.
			if (pic.DrawMode == DrawModes.ShapeSelcted) {
				pic.DrawMode = DrawModes.ShapeCompleted;
			}

			if (this.pic.Image == null) {
				return;
			}
			// DialogResult is set before saving, so the caller sees OK and reads ImageFileName
			// when the form closes.
			this.DialogResult = DialogResult.OK;

			// The folder is made first, as PrintHandler does (nothing else makes it), and the path is
			// joined by the system's separator: the image is written by GDI+, which Mono's path
			// mapping does not reach.
			System.IO.Directory.CreateDirectory(Core.CoreUtils.MyDocumentPath);
			var path = System.IO.Path.Combine(Core.CoreUtils.MyDocumentPath, String.Format("Capture_{0}.png", DateTime.Now.ToString("yyyy.MM.dd_HHmmss")));
			this.ImageFileName = path;
			this.pic.Image.Save(path, ImageFormat.Png);
			this.Close();
		}
		#endregion
	}
}
