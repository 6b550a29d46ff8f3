/*
 * Runs the update window: the command line becomes an UpdateInfo, which is handed to an
 * UpdateManager. The manager's status, progress, pause and exception events become list lines, a
 * painted status string and button changes. Those events can arrive on update threads, so the
 * handlers marshal control changes through Invoke or BeginInvoke. The borderless form draws its
 * own caption, images and texts, and it is dragged by its top strip. A pause shows Next, which
 * resumes the manager. Completion or failure leads to btn_Close_Click, which relaunches the
 * updated program unless an exception was seen and then exits. Silent mode keeps the form hidden,
 * presses Next itself and runs the close path on failure.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Updater.Engine;
using Dorverix.CafeMessenger.Updater.Properties;
using System.IO;

namespace Dorverix.CafeMessenger.Updater
{
	/// <summary>
	/// Cafe Messenger Update 프로그램.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1061:DoNotHideBaseClassMethods", Justification="Reviewed. Suppression is OK here, as it hides non-virtual methods."), SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Reviewed. Suppression is OK here."), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Reviewed. Suppression is OK here."), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Reviewed. Suppression is OK here.")]
	public class frmUpdator : Form
	{
		#region Const

		/// <summary>
		/// Height of the painted caption strip; it bounds the drag area in the mouse handlers and
		/// places the overlap image and the separator line in OnPaint.
		/// </summary>
		const int CaptionHeight = 31;
		/// <summary>
		/// Gap between the brand image and the bottom-right corner, also used for the title's
		/// vertical position.
		/// </summary>
		const int BiMargin = 15;
		/// <summary>
		/// Left inset of the title and the update-info text block.
		/// </summary>
		const int UpdateInfoMargin = 25;

		#endregion

		#region Variable

		UpdateManager _updater;
		UpdateInfo _updateInfo;
		/// <summary>
		/// Set by the exception handler; btn_Close_Click reads it to skip relaunching the updated
		/// program after a failure.
		/// </summary>
		bool _hasException;
		bool _silentMode = false;
		string _updateInfoText = string.Empty;
		string _statusText = string.Empty;
		Color _statusColor = SystemColors.WindowText;
		Font _statusFont = Control.DefaultFont;
		Color _workingTextColor = SystemColors.WindowText;
		Font _workingTextFont = Control.DefaultFont;
		Point _mouseDownLocation;
		ManualResetEvent autoClosing = new ManualResetEvent(false);
		bool _isMoveMode = false;
		/// <summary>
		/// Set when help was requested; OnLoad then closes the form before the updater is started.
		/// </summary>
		bool IsExist = false;
		/// <summary>
		/// When true, exception details are also shown in a message box; nothing shown here sets
		/// it.
		/// </summary>
		bool UseExMsgBox = false;

		#endregion

		#region ctor
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="args"></param>
		public frmUpdator(string[] args, bool silent)
		{
			this._silentMode = silent;

			InitializeComponent();
			if(silent) this.Visible = false;
			SuspendLayout();

			SetStyle(ControlStyles.UserPaint | ControlStyles.FixedWidth | ControlStyles.FixedHeight | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			Text	 = Resources.CaptionInfo;
			
			ResumeLayout();

			// Arguments are joined with spaces and parsed as one string, so "/?" is found anywhere
			// in the line, even inside another argument.
			string argStr = string.Join(" ", args);

			if (argStr.IndexOf("/?") > -1)
			{
				string helpText = Resources.UpdateHelp;
				MessageBox.Show(helpText);
				IsExist = true;
			}

			// The help case still builds the UpdateInfo and manager; only OnLoad's early close
			// keeps UpdateStart from running.
			_updateInfo = new UpdateInfo(argStr);

            _updater = new UpdateManager(_updateInfo);
			_updater.ReadMeFileName = Resources.ReadMeFileName;
			_updater.ChangeStatus += new EventHandler<ChangeStatusEvArgs>(updater_ChangeStatus);
			_updater.UpdateProgress += new EventHandler<UpdateProgressEvArgs>(updater_UpdateProgress);
			_updater.UpdateException += new EventHandler<UpdateExceptionEvArgs>(updater_UpdateException);
			_updater.UpdatePause += new EventHandler<UpdatePauseEvArgs>(updater_UpdatePause);

			// The resource text holds literal backslash-n pairs, which are turned into real line
			// breaks here so the painted info block wraps onto separate lines.
			_updateInfoText = string.Format(Resources.UpdateInfo, 
				_updateInfo.UpdVersion).Replace("\\n", Environment.NewLine);

			if (_updateInfo.IsBackgroundProc)
			{
				// For a background run, PauseStatus is set to the Backup and Process_Complete
				// flags together; pauses come back through UpdatePause, whose handler brings the
				// hidden form up with Next.
				_updater.PauseStatus = UpdateStatus.Backup | UpdateStatus.Process_Complete;
			}
		}

		#endregion

		#region Overrides method & events
		/// <summary>
		/// OnLoad
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Hide in silent mode before anything else, since Form.OnLoad can make the window
			// visible.
			if(_silentMode) this.Hide();

			
			if (IsExist)
			{
				this.Close();
				return;
			}

			// The hidden buttons get their handles here, on the UI thread: Mono answers InvokeRequired
			// false for a control that has none yet, and the update threads would then show them.
			IntPtr closeHandle = btn_Close.Handle, nextHandle = btn_Next.Handle;

			// The updater starts only after the event handlers and button handles exist, because
			// its events touch those controls.
			_updater.UpdateStart();
			LogWriter.LogFileClear();
		}

		
		protected override void OnShown(EventArgs e)
		{
			// In silent mode base.OnShown is skipped, so the Shown event is not raised at all.
			if(_silentMode) return;

			base.OnShown (e);

			if (_updateInfo.IsBackgroundProc)
			{
				// A background run hides the form right after its first showing; ShowForm(true) on
				// a pause or an exception brings it back.
				ShowForm(false);
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			// Whatever makes the form visible in silent mode, this flips it straight back to
			// hidden.
			if(_silentMode && this.Visible) this.Visible = false; 
		}

		#endregion

		#region Update Delegate Events
		/// <summary>
		/// 업데이트 진행상황을 받는 이벤트.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void updater_UpdateProgress(object sender, UpdateProgressEvArgs e)
		{
			// Progress is dropped while the form is hidden, so silent and hidden background runs
			// write no progress lines; only events carrying Process_Progressing are handled.
			if (Visible && (e.Status & UpdateStatus.Process_Progressing) == UpdateStatus.Process_Progressing)
			{
				// Masking off Process_Progressing leaves the stage flag to switch on.
				switch (e.Status & ~(UpdateStatus.Process_Progressing))
				{
					case UpdateStatus.FileDownload:
						// A 0% report opens a new list line, and later reports overwrite that
						// line. For example, a download at 0% adds a line, and at 40% that same
						// last line is rewritten.
						if (e.Percentage == 0)
						{
							this.SetWorkingTextNextLine(string.Format(Resources.UpdWork_DownloadUpdFile, 
								e.Percentage));	
						}
						else
						{
							this.SetWorkingTextCurrLine(string.Format(Resources.UpdWork_DownloadUpdFile, 
								e.Percentage));					
						}
						break;
					case UpdateStatus.ZipExtract:
						if (e.Percentage == 0)
						{
							this.SetWorkingTextNextLine(string.Format(Resources.UpdWork_ExtractUpdFile, 
								GetOnlyFileName(e.TargetName), e.Percentage));	
						}
						else
						{
							this.SetWorkingTextCurrLine(string.Format(Resources.UpdWork_ExtractUpdFile, 
								GetOnlyFileName(e.TargetName), e.Percentage));					
						}
						break;
					case UpdateStatus.Backup:
						if (e.Percentage == 0)
						{
							this.SetWorkingTextNextLine(string.Format(Resources.UpdWork_Bakup, 
								GetOnlyFileName(e.TargetName), e.Percentage));	
						}
						else
						{
							this.SetWorkingTextCurrLine(string.Format(Resources.UpdWork_Bakup, 
								GetOnlyFileName(e.TargetName), e.Percentage));				
						}
						break;
					case UpdateStatus.FilePatch:
						if (e.Percentage == 0)
						{
							this.SetWorkingTextNextLine(string.Format(Resources.UpdWork_PatchUpdFile, 
								GetOnlyFileName(e.TargetName), e.Percentage));	
						}
						else
						{
							this.SetWorkingTextCurrLine(string.Format(Resources.UpdWork_PatchUpdFile, 
								GetOnlyFileName(e.TargetName), e.Percentage));					
						}
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// 상태가 변할 때마다 받는 이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void updater_ChangeStatus(object sender, ChangeStatusEvArgs e)
		{
			// Cases match the exact combined flags, so any other combination, including progress
			// flags, falls to default and is ignored.
			switch (e.Status)
			{
				case UpdateStatus.Update | UpdateStatus.Process_Begin:
					this.SetStatusText(Resources.UpdStatus_UpdateBegin);
					this.SetWorkingTextNextLine(Resources.UpdStatus_UpdateBegin);
					break;
				case UpdateStatus.Update | UpdateStatus.Process_Complete:
					this.SetStatusText(Resources.UpdStatus_UpdateComplete);
					this.SetWorkingTextNextLine(Resources.UpdStatus_UpdateComplete);
					// Reaching overall completion leads to the exit path, which closes only when
					// IsAutoUpdate is set.
					this.UpdateProgramExit();
					break;
				case UpdateStatus.FileDownload | UpdateStatus.Process_Begin:
					this.SetStatusText(Resources.UpdStatus_DownloadUpdFile);
					break;
				case UpdateStatus.FileDownload | UpdateStatus.Process_Complete:
					this.SetStatusText(Resources.UpdStatus_DownloadCompleteUpdFile);
					break;
				case UpdateStatus.ZipExtract | UpdateStatus.Process_Begin:
					this.SetStatusText(Resources.UpdStatus_ExtractUpdFile);
					break;
				case UpdateStatus.ZipExtract | UpdateStatus.Process_Complete:
					this.SetStatusText(Resources.UpdStatus_ExtractUpdFileComplete);
					break;
				case UpdateStatus.Backup | UpdateStatus.Process_Begin:
					this.SetStatusText(Resources.UpdStatus_Backup);
					break;
				case UpdateStatus.Backup | UpdateStatus.Process_Complete:
					this.SetStatusText(Resources.UpdStatus_BackupComplete);
					break;
				case UpdateStatus.FilePatch | UpdateStatus.Process_Begin:
					this.SetStatusText(Resources.UpdStatus_PatchUpdFile);
					break;
				case UpdateStatus.FilePatch | UpdateStatus.Process_Complete:
					this.SetStatusText(Resources.UpdStatus_PatchUpdFileComplete);
					break;
					
				default:
					break;
			}
		}
		/// <summary>
		/// 업데이트 실패시
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void updater_UpdateException(object sender, UpdateExceptionEvArgs e)
		{
			// In silent mode ShowForm(true) and ShowColseButton(true) return without effect, so
			// only the Next button is hidden.
			ShowForm(true);
			ShowNextButton(false);
			ShowColseButton(true);
			_hasException = true;

			this.SetStatusText(e.Message);
			// The full exception text goes into the list, where a double-click shows the selected
			// line in a message box.
			this.SetWorkingTextNextLine(string.Format("{0}", e.Ex));

			if (UseExMsgBox)
				MessageBox.Show(string.Format("{0}", e.Ex));

			// With no user to press the close button in silent mode, the exit path runs here. It
			// closes on its own whether or not IsAutoUpdate is set.
			if(_silentMode)
			{
				UpdateProgramExit();
				if (!_updateInfo.IsAutoUpdate)
				{
					btn_Close_Click(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Update Pause 신호가 들어 왔을 경우
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void updater_UpdatePause(object sender, UpdatePauseEvArgs e)
		{
			// Only a pause (IsPause true) changes the UI; a resume signal is ignored here.
			if (e.IsPause)
			{
				ShowForm(true);
				ShowColseButton(false);
				// In silent mode this does not show the button but posts a Next click after half a
				// second, so the update continues by itself.
				ShowNextButton(true);
			}
		}

		#endregion

		#region Private method

		/// <summary>
		/// 다음 업데이트
		/// </summary>
		/// <param name="autoProc"></param>
		private void GoNextProc(bool autoProc)
		{
			// The choice is stored before the manager is resumed, so later exit logic
			// (UpdateProgramExit) sees an auto update and closes itself.
			_updateInfo.IsAutoUpdate = autoProc;
			_updater.GoNextProcess(_updateInfo.IsAutoUpdate);
		}
		/// <summary>
		/// 업데이트 프로그램 종료
		/// </summary>
		private void UpdateProgramExit()
		{
			ShowNextButton(false);
			ShowColseButton(true);

			// Without auto update, the window stays open with Close visible for the user to press.
			if (_updateInfo.IsAutoUpdate)
			{
				btn_Close_Click(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Client Program Run
		/// </summary>
		private void UpdateProgramRun()
		{
			if (_updateInfo.UpdateApplication != null && _updateInfo.UpdateApplication.Length > 0)
			{
				LogWriter.Info("[frmUpdator.SelfUpdate] Updated Program Start Up : {0}", _updateInfo.UpdateApplication);

				if (System.IO.File.Exists(_updateInfo.UpdateApplication))
				{
					try
					{
						if (_updater.RequireUpdAppUpdate && _updater.UpdateAppPath != "")
						{
							// The extra flag is appended to the stored ClientArg itself, not to a
							// copy.
							_updateInfo.ClientArg += ",updAppUp=true";
						}
						//새로이 실행 해 줌
						System.Diagnostics.Process.Start(_updateInfo.UpdateApplication, _updateInfo.ClientArg);
					}
					catch(Exception)
					{
						System.Windows.Forms.MessageBox.Show(string.Format(Resources.Exception_FileNotFound, _updateInfo.UpdateApplication));
					}
				}
			}
		}

		/// <summary>
		/// FullPath에서 파일명만 가져올 수 있도록 수정한다.
		/// </summary>
		/// <param name="baseFileName"></param>
		/// <returns></returns>
		private string GetOnlyFileName(string baseFileName)
		{
			// Returns the text after the last backslash. "C:\\app\\a.dll" gives "a.dll", while a
			// name with no backslash, or one only at index 0, gives an empty string.
			string retFileName = string.Empty;

			if (baseFileName != null && baseFileName.Length > 0)
			{
				int foundIndex = baseFileName.LastIndexOf("\\");

				if (foundIndex > 0)
				{
					retFileName = baseFileName.Substring(foundIndex + "\\".Length);
				}
			}

			return retFileName;
		}

		/// <summary>
		/// Set Status Message
		/// </summary>
		/// <param name="str"></param>
		private void SetStatusText(string str)
		{			
			// The property setter stores the text and, when not silent and called off the UI
			// thread, marshals a repaint, since the status line is painted rather than held in a
			// control.
			this.StatusText = str;
		}
		/// <summary>
		/// Set Status text and foreColor
		/// </summary>
		/// <param name="str"></param>
		/// <param name="color"></param>
		private void SetStatusText(string str, Color color)
		{
			this.SetStatusText(str);
			this.StatusColor = color;
		}
		/// <summary>
		/// Set Status text, Forecolor, Font
		/// </summary>
		/// <param name="str"></param>
		/// <param name="color"></param>
		/// <param name="font"></param>
		private void SetStatusText(string str, Color color, Font font)
		{
			this.SetStatusText(str, color);
			this.StatusFont = font;
		}
		private void SetWorkingTextCurrLine(string str)
		{
			// Rewrites the last list item, so at least one line must already exist; Invoke runs
			// the delegate on the list's UI thread and waits for it.
			workingList.Invoke
			(
				new MethodInvoker
				(
					delegate()
					{
						this.WorkingTextItems[WorkingTextItems.Count-1] = str;
					}
				)
			);
		}
		private void SetWorkingTextCurrLine(string str, Color color)
		{
			this.SetWorkingTextCurrLine(str);
			this.WorkingTextColor = color;
		}
		private void SetWorkingTextCurrLine(string str, Color color, Font font)
		{
			SetWorkingTextCurrLine(str, color);
			this.WorkingTextFont = font;
		}
		private void SetWorkingTextNextLine(string str)
		{
			workingList.Invoke
				(
				new MethodInvoker
				(
				delegate()
				{
					// Selecting the new last item keeps the newest line scrolled into view.
					this.WorkingTextItems.Add(str);
					workingList.SelectedIndex = workingList.Items.Count-1;
				}
				)
				);
		}
		private void SetWorkingTextNextLine(string str, Color color)
		{
			this.SetWorkingTextNextLine(str);
			this.WorkingTextColor = color;
		}
		private void SetWorkingTextNextLine(string str, Color color, Font font)
		{
			SetWorkingTextNextLine(str, color);
			this.WorkingTextFont = font;
		}
		private void WorkingTextClean()
		{
			this.WorkingTextItems.Clear();
		}

		#endregion

		#region Paint

		protected override void OnPaint (PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rect = ClientRectangle;

			g.Clear(Color.White);

			Image ovlap = Resources.Cafe_Updator_OverLap;
			// The source rectangle takes the rightmost client-width slice of the overlap image.
			// For a 500-pixel image and a 400-pixel client, it starts at x = 100.
			Rectangle cutRect = new Rectangle(rect.X + (ovlap.Width - rect.Width), 0, rect.Width, ovlap.Height);
			// The slice is drawn just below the caption strip, at y = 31.
			g.DrawImage(ovlap, new Rectangle(rect.X, rect.Y + CaptionHeight, rect.Width, ovlap.Height), cutRect, GraphicsUnit.Pixel);

			Image BiImage = Resources.Cafe_Updator_BI;
			// The brand image is pinned to the bottom-right corner. For a 400x300 client, its left
			// edge is 400 - (width + 15).
			Rectangle biRect = new Rectangle(rect.Right - (BiImage.Width + BiMargin), rect.Bottom - (BiImage.Height + BiMargin), BiImage.Width, BiImage.Height);
			g.DrawImageUnscaledAndClipped(BiImage, biRect);
			SolidBrush brush = new SolidBrush(Color.Black);

			Font boldFont = new Font(Font, FontStyle.Bold);

			// The title is inset 22 pixels and raised by a third of the bold font's height from
			// the 15-pixel margin.
			Point titlePoint = new Point(rect.X + UpdateInfoMargin-3, BiMargin-boldFont.Height/3);
			g.DrawString(Resources.CaptionInfo, boldFont, brush, titlePoint);

			SolidBrush fontBrush = new SolidBrush(Color.Black);
			Font textfont = new Font(Font.FontFamily, 9.0f, FontStyle.Regular);
			// Room for three text lines plus 5 pixels, starting 12 pixels below the caption line,
			// 25 pixels in from the left.
			Rectangle upInfo = new Rectangle(rect.X + UpdateInfoMargin, rect.Y + CaptionHeight + 12, rect.Width - UpdateInfoMargin, (textfont.Height * 3) + 5);
			g.DrawString(_updateInfoText, textfont, fontBrush, upInfo);

			SolidBrush fontBrush2 = new SolidBrush(Color.Black);
			Font textfont2 = new Font(Font.FontFamily, 9.0f, FontStyle.Regular);

			// The status text sits 5 pixels under the list. With the designer layout (top 92,
			// height 144), that puts it at y = 241.
			g.DrawString(_statusText, textfont, fontBrush, workingList.Left, workingList.Bottom +5);

			// Draws a one-pixel frame and the caption separator, since the form has no system
			// border.
			g.DrawRectangle(new Pen(Color.FromArgb(150,150,150)), rect.X, rect.Y, rect.Right-1, rect.Bottom-1);
			g.DrawLine(new Pen(Color.FromArgb(190,190,190)), rect.X+1, rect.Y + CaptionHeight, rect.Right-2, rect.Y+ CaptionHeight);
		}

		protected override void OnPaintBackground (PaintEventArgs e)
		{
			base.OnPaintBackground (e);
		}

		#endregion

		#region Mouse Move Method
		/// <summary>
		/// OnMouseDown
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Location is the form's screen position, so this rectangle is the caption strip in
			// screen coordinates, matching the PointToScreen result below.
			Rectangle rect = new Rectangle(Location.X, Location.Y, this.Width, CaptionHeight);

			if (rect.Contains(this.PointToScreen(e.Location)))
			{
				_isMoveMode = true;
				// Stored in client coordinates; moves are measured against this point.
				_mouseDownLocation = e.Location;
			}
		}

		/// <summary>
		/// OnMouseUp
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			Rectangle rect = new Rectangle(Location.X,Location.Y, this.Width, CaptionHeight);

			if (rect.Contains(this.PointToScreen(e.Location)))
			{
				_isMoveMode = false;
			}
		}
		/// <summary>
		/// OnMouseMove
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			
			if (_isMoveMode)
			{
				// The form moves with the cursor, so the client-space offset from the press point
				// is the distance still to travel. Pressing at (100,10) and moving to (110,14)
				// shifts the form by (10,4).
				int intMargin_X = (e.X - _mouseDownLocation.X);
				int intMargin_Y = (e.Y - _mouseDownLocation.Y);

				Location = new Point(Location.X + intMargin_X, Location.Y + intMargin_Y);
			}
		}

		/// <summary>
		/// OnTextChanged Override
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			// Repaints the form whenever its Text changes.
			Invalidate();
		}
		#endregion

		#region UI Control

		void ShowColseButton(bool visible)
		{
			// In silent mode requests to show Close are dropped; hiding it still goes through.
			if (_silentMode)
			{
				if(visible) return;
			}

			if (btn_Close.InvokeRequired)
			{
				btn_Close.Invoke
				(
					new MethodInvoker
					(
					delegate()
					{
						btn_Close.Visible = visible;
					}
					)
				);
			}
			else
			{
				btn_Close.Visible = visible;
			}
		}
		
		void ShowNextButton(bool visible)
		{
			if (_silentMode)
			{
				if (visible)
				{
					// The half-second wait blocks the calling thread, which here is the one
					// raising the pause event, before the Next click is queued to the UI thread.
					Thread.Sleep(500);
					this.BeginInvoke(new EventHandler(btn_Next_Click), new object[]{this, EventArgs.Empty});
				}

				return;
			}

			if (btn_Next.InvokeRequired)
			{
				btn_Next.Invoke
				(
					new MethodInvoker
					(
					delegate()
					{
						btn_Next.Visible = visible;
						// Showing Next also enables it, undoing the disable done in
						// btn_Next_Click.
						ShowNextButtonEnable(visible);
					}
					)
				);
			}
			else
			{
				btn_Next.Visible = visible;
				ShowNextButtonEnable(visible);
			}
		}

		void ShowNextButtonEnable(bool enable)
		{
			if (btn_Next.InvokeRequired)
			{
				btn_Next.Invoke
				(
					new MethodInvoker
					(
					delegate()
					{
						btn_Next.Enabled = enable;
					}
					)
				);
			}
			else
			{
				btn_Next.Enabled = enable;
			}
		}


		void ShowForm(bool visible)
		{
			// In silent mode the form is never shown, though hiding still proceeds.
			if (_silentMode)
			{
				if(visible) return;

			}

			if (this.InvokeRequired)
			{
				this.Invoke
					(
					new MethodInvoker
					(
					delegate()
					{
						this.Visible = visible;
						// TopMost follows visibility so a reshown window comes to the front.
						this.TopMost = visible;
					}
					)
					);
			}
			else
			{
				this.Visible = visible;
				this.TopMost = visible;
			}
		}

		#endregion

		#region Control Events son
		
		private void btn_Close_Click(object sender, EventArgs e)
		{
			try
			{
				autoClosing.Set();

				// The updated program is relaunched only when no exception was reported.
				if (!_hasException)
				{
					//이전 프로그램 시작.
					UpdateProgramRun();
				}

				LogWriter.Info("frmUpdator.btn_Close_Click Update Finish");

				// Close is posted rather than called, because this handler can be entered from
				// update-thread callbacks.
				BeginInvoke(new MethodInvoker(delegate(){Close();}));
			}
			catch (Exception ex)
			{
				LogWriter.Err("frmUpdator.btn_Close_Click Exception: {0}", ex);
			}
			finally
			{
				// Exit runs in the finally block, so the application ends even when the relaunch
				// or logging throws.
				Application.Exit();
			}
		}

		private void btn_Next_Click(object sender, EventArgs e)
		{
			// Next is disabled before the manager resumes and stays so until the next pause
			// re-enables it.
			ShowNextButtonEnable(false);
			GoNextProc(true);
		}

		private void workingList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListBox lb =  sender as ListBox;
			if (lb != null)
			{
				// Shows the selected line in full, useful for long exception texts that the narrow
				// list cuts off.
				MessageBox.Show(lb.Text);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a 400x300 borderless window: the list, then the Close and Next buttons at
		/// nearly the same bottom-right spot, both hidden until a pause or the exit path shows one.
		/// The missing border is why the caption is painted and dragging is handled by hand.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdator));
            this.workingList = new System.Windows.Forms.ListBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // workingList
            // 
            this.workingList.BackColor = System.Drawing.Color.White;
            this.workingList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.workingList.ForeColor = System.Drawing.Color.Black;
            this.workingList.ItemHeight = 12;
            this.workingList.Location = new System.Drawing.Point(50, 92);
            this.workingList.Name = "workingList";
            this.workingList.Size = new System.Drawing.Size(304, 144);
            this.workingList.TabIndex = 0;
            this.workingList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.workingList_MouseDoubleClick);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.BackColor = System.Drawing.Color.Transparent;
            this.btn_Close.Location = new System.Drawing.Point(323, 275);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "확 인";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Visible = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Next.BackColor = System.Drawing.Color.Transparent;
            this.btn_Next.Location = new System.Drawing.Point(313, 275);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Next.TabIndex = 2;
            this.btn_Next.Text = "다 음";
            this.btn_Next.UseVisualStyleBackColor = false;
            this.btn_Next.Visible = false;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // frmUpdator
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.workingList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "frmUpdator";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cafe Messenger - 자동 업데이트";
            this.ResumeLayout(false);

		}

		#endregion

        private IContainer components;
        private ListBox workingList;
        private Button btn_Close;
        private Button btn_Next;

		#region 프로퍼티
		/// <summary>
		/// 상단 상태창에 나오는 글
		/// 값이 업데이트 될때마다 InvalidateRect 호출하여
		/// </summary>
		private string StatusText
		{
			get {return _statusText;}
			set
			{
                _statusText = value;
                // Invalidate is marshalled with Invoke so that calls from update threads are safe;
                // in silent mode no repaint is requested.
                if (!_silentMode && InvokeRequired)
                {
                    MethodInvoker ivk = () => this.Invalidate();
                    this.Invoke(ivk);
                }
			}
		}

		/// <summary>
		/// 상단 상태창에 나오는 글
		/// 값이 업데이트 될때마다 InvalidateRect 호출하여
		/// </summary>
		private Color StatusColor
		{
			get {return _statusColor;}
			set 
			{
				_statusColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// 상단 상태창에 나오는 글
		/// </summary>
		private Font StatusFont
		{
			get {return _statusFont;}
			set
			{
				_statusFont = value;
			}
		}

		/// <summary>
		/// 진행 상태창. 출력할 Item과 Color, Font를 가진다.
		/// </summary>
		private ListBox.ObjectCollection WorkingTextItems
		{
			// Exposes the list's own item collection, so changes through this property change the
			// list directly.
			get {return this.workingList.Items;}
		}
		/// <summary>
		/// 상단 상태창에 나오는 글
		/// 값이 업데이트 될때마다 InvalidateRect 호출하여
		/// </summary>
		private Color WorkingTextColor
		{
			get {return _workingTextColor;}
			set
			{
				_workingTextColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// 상단 상태창에 나오는 글
		/// </summary>
		private Font WorkingTextFont
		{
			get {return _workingTextFont;}
			set
			{
				_workingTextFont = value;
			}
		}

		#endregion

	}
}
