/*
 * Turns application requests into shell, sound, browser and HTTP side effects through named
 * actions. The public static Call and Open methods wrap their input in a UxBarItem and an
 * ActionEventArgs and pass them to ActionManager.ActionProc, using action strings that match cases
 * in InternalProc. InternalProc switches on e.Action and runs one private handler. Most handlers
 * read their input from e.Tag, check its type by short type name, log what they do, and several
 * set e.Handled once the work has started. The static SoundPlayer and the ieList map of open
 * Internet Explorer windows are shared by every call, and the POST browser window and both HTTP
 * requests are started on thread-pool threads through MethodInvoker.BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Manager.ExternalLink;

namespace Dorverix.CafeMessenger.Manager {
	/// <summary>
	/// 공통 Action 처리 담당
	/// </summary>
	internal class CommonActionHandler : BaseActionHandler {
		
		#region /* [Public] Method              -------------------- */

		/// <summary>
		/// 프로세스 수행
		/// </summary>
		/// <param name="sender">CallSender Object</param>
		/// <param name="procPath">Procedure Path</param>
		public static void CallRunProcess(Control sender, String procPath) {
			// "proc_run" matches the case in InternalProc that calls ProcessRun, which logs and
			// skips a null, non-string or empty path instead of throwing.
			var barItem = new UxBarItem("control", String.Empty, "proc_run");
			var e = new ActionEventArgs(sender, null, barItem, procPath);
			ActionManager.ActionProc(sender, e);
		}


		/// <summary>
		/// Explorer 수행
		/// </summary>
		/// <param name="sender">CallSender Object</param>
		/// <param name="path">Target Path</param>
		public static void CallOpenFolder(Control sender, String path) {
            // "open_dn_folder" leads to OpenDownloadFolder, which falls back to the configured
            // download path when path is null or empty.
            var barItem = new UxBarItem("control", String.Empty, "open_dn_folder");
			var e = new ActionEventArgs(sender, null, barItem, path);
			ActionManager.ActionProc(sender, e);
		}

		/// <summary>
		/// Email 전송
		/// </summary>
		/// <param name="source">Call Source</param>
		/// <param name="address">Target Email Address List</param>
		public static void CallSendEmail(String source, String[] address) {
			// Unlike the two methods above, the email and web calls take no caller control; the
			// inherited static control is used as the sender instead.
			var barItem = new UxBarItem("control", source, "send_email");
			var e = new ActionEventArgs(control, null, barItem, address);
			ActionManager.ActionProc(control, e);
		}

		/// <summary>
		/// Web Request
		/// </summary>
		/// <param name="source">Call Source</param>
		/// <param name="action">Target Action Name</param>
		/// <param name="param">Parameter</param>
		public static void CallWebData(String source, String action, String[] param) {
			// action is used as given, so it must equal a case label in InternalProc exactly,
			// including case; any other string reaches no handler.
			var barItem = new UxBarItem("control", source, action);
			var e = new ActionEventArgs(control, null, barItem, param);
			ActionManager.ActionProc(control, e);
		}

		/// <summary>
		/// External Link Info에 지정된 정보로 Browser를 엽니다.
		/// </summary>
		/// <param name="linkInfoName">Link Info Name</param>
		public static void OpenBrowserByLinkInfo(String linkInfoName, String method, Boolean isSame) {
			// An unknown link name returns silently without logging and without raising any
			// action.
			if (!DataManager.ExtnalLinkMgr.Contains(linkInfoName))
				return;

			// 1. LinkInfo를 가져옴
			LinkInfo linkInfo = DataManager.ExtnalLinkMgr[linkInfoName];

			// 2. Action ID 생성
			String actionId = "open_browser";
			// 2-1. Action 기본 구성 완료
			if (!String.IsNullOrEmpty(method)) {
				// The method is lower-cased, so method "POST" gives "open_browser_post", and with
				// isSame true "open_browser_post_same", the two labels that route to
				// OpenBrowserPost.
				actionId = actionId + "_" + method.ToLower();
			}

			// 2-3. 새로운 Window에서 처리가 아닌 경우 처리 (default는 새로운 Window)
			if (isSame) {
				actionId += "_same";
			}

			// 3. Parameter Replacment 로직
			String targetUrl = DataManager.ReplaceParameterCode(linkInfo.Parameter);

			// 4. Bar Item 생성
			UxBarItem barItem = new UxBarItem("control", "OpenBrowser", actionId);

			// 5. Event Arguments 생성
			ActionEventArgs e = new ActionEventArgs(control, null, barItem, new String[] { linkInfo.URL, targetUrl });

			// 6. Action 수행
			ActionManager.ActionProc(control, e);
		}

		#endregion


		#region /* [Private] Methods             -------------------- */

		/// <summary>
		/// HI Talk 항상 위로 처리
		/// </summary>
		private static void AlwaysOnTop(Object sender, ActionEventArgs e) {
			// 1. Null처리
			if (e.Source == null)
				return;

			// 2. Type Check
			Boolean isSet = false;
			// The check compares exact types, so a subclass of BarButtonItem falls to the final
			// else and returns without changing anything.
			Type aType = e.Source.GetType();
			if (aType == typeof(DevExpress.XtraBars.BarButtonItem)) {
				DevExpress.XtraBars.BarButtonItem bbItem = e.Source as DevExpress.XtraBars.BarButtonItem;
				if (bbItem == null) return;
				isSet = bbItem.Down;
			} else if (aType == typeof(Boolean))
				isSet = (Boolean)e.Source;
			else
				return;

			// The pressed state of the button, or the boxed flag, decides whether the window is
			// pinned on top or released.
			if (isSet)
				LogUtil.DLog.INFO(String.Format("[{0}] Set", "CommonHandler.AlwaysOnTop"));
			else
				LogUtil.DLog.INFO(String.Format("[{0}] Release", "CommonHandler.AlwaysOnTop"));
            // e.Handled is set only after a recognised source; a null or unsupported source
            // returns before this point.
            UIUtils.TopMost = isSet;

			// 3. Event Handled 처리
			e.Handled = true;
		}

		/// <summary>
		/// 다운로드 폴더 Explore 실행
		/// </summary>
		private static void OpenDownloadFolder(Object sender, ActionEventArgs e) {
			// 1. Default Path를 설정
			String targetPath = SystemLoader.Environment.Basic.DownPath;

			// 2. Event의 Tag Property에 지정된 Path가 있는지 확인
			if ((e.Tag != null)
					&& (String.Compare(e.Tag.GetType().Name, typeof(String).Name) == 0)
					&& (!String.IsNullOrEmpty((String)e.Tag))) {
				// Only a non-empty string Tag overrides the default path; a Tag of any other type
				// is ignored rather than logged.
				targetPath = (String)e.Tag;
			}

			LogUtil.DLog.INFO(String.Format("[{0}] Path: {1}", "CommonHandler.OpenDownloadFolder", targetPath));

			// 3. Explore 수행 및 Desktop 수행 여부 결과 반영
			if (Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Equals(targetPath)) {
				// The desktop folder is opened with a plain path; any other folder gets the
				// explorer "/root," switch, which shows that folder as the root of the window.
				System.Diagnostics.Process.Start("explorer.exe", targetPath);
			} else {
				System.Diagnostics.Process.Start("explorer.exe", "/root," + targetPath);
			}
		}

		/// <summary>
		/// Process 수행
		/// </summary>
		private static void ProcessRun(Object sender, ActionEventArgs e) {
			// 1. Parameter Check
			if (e.Tag == null) {
				LogUtil.DLog.WARN(String.Format("{0} Param is NULL", "CommonHandler.ProcessRun"));
				return;
			}

			// Type names are compared by short name, so this accepts a Tag whose type is named
			// "String"; the cast below then reads it.
			if (String.Compare(e.Tag.GetType().Name, typeof(String).Name) != 0) {
				LogUtil.DLog.WARN(String.Format("{0} Param Type not Supported / Type: {1}",
													"CommonHandler.ProcessRun", e.Tag.GetType().FullName));
				return;
			}

			String fileName = (String)e.Tag;
			if (String.IsNullOrEmpty(fileName)) {
				LogUtil.DLog.WARN(String.Format("{0} Param is Empty", "CommonHandler.ProcessRun"));
				return;
			}

			// 2. Process Run Action 수행
			try {
				LogUtil.DLog.INFO(String.Format("[{0}] Param: {1}", "CommonHandler.ProcessRun", fileName));

				// The using block disposes only this Process object; the started program keeps
				// running after it.
				using (System.Diagnostics.Process pr = new System.Diagnostics.Process()) {
					pr.StartInfo = new System.Diagnostics.ProcessStartInfo();
					pr.StartInfo.FileName = fileName;
					// Only FileName is set, so with the default shell execution a document or URL
					// opens in its associated program; start failures are logged, not rethrown.
					pr.Start();
				}
			} catch (Exception ex) {
				LogUtil.DLog.ERROR(String.Format("[{0}] Exception: {1}", "CommonHandler.ProcessRun", ex));
			}
		}


		/// <summary>
		/// Email 전송
		/// </summary>
		private static void SendEmail(Object sender, ActionEventArgs e) {
			String[] param = GetValue(e.BarItem, e.Tag);
			if ((param != null) && (param.Length > 0)) {
				// Entries are joined with semicolons after the mailto: prefix, so entries "x" and
				// "y" give "mailto:x;y"; a null or empty list sends nothing and leaves e.Handled
				// unset.
				String cmd = String.Format("{0}{1}", "mailto:", String.Join(";", param));
				LogUtil.DLog.INFO(String.Format("[{0}] Command : {1}", "CommonHandler.SendEmail", cmd));
				// ShellExecute with the "open" verb hands the mailto command to the default mail
				// handler, owned by the shared control's window.
				Dorverix.Windows.Win32.ShellExecute(control.Handle, "open", cmd, String.Empty, String.Empty, 5);
				e.Handled = true;
			}
		}


		/// <summary>
		/// One player is shared by every PlaySound call, so each call replaces its SoundLocation
		/// before playing.
		/// </summary>
		static System.Media.SoundPlayer player = new System.Media.SoundPlayer();

		/// <summary>
		/// Sound 재생
		/// </summary>
		private static void PlaySound(Object sender, ActionEventArgs e) {
			// 1. Parameter Check
			if (e.Tag == null) {
				LogUtil.DLog.WARN(String.Format("{0} Sound FileName is NULL", "CommonHandler.PlaySound"));
				return;
			}

			if (String.Compare(e.Tag.GetType().Name, typeof(String).Name) != 0) {
				LogUtil.DLog.WARN(String.Format("{0} Param Type not Supported / Type: {1}",
													"CommonHandler.PlaySound", e.Tag.GetType().FullName));
				return;
			}

			String fileName = (String)e.Tag;
			if (String.IsNullOrEmpty(fileName)) {
				LogUtil.DLog.WARN(String.Format("{0} Param is Empty", "CommonHandler.PlaySound"));
				return;
			}

			// 2. Sound Play수행
			try {
				// A missing file is only logged as a warning, and e.Handled stays false.
				if (!File.Exists(fileName)) {
					LogUtil.DLog.WARN(string.Format("{0} Sound File not Found / Name: {1}",
														"CommonHandler.PlaySound", fileName));
					return;
				}

				// Play File
				player.SoundLocation = fileName;
				// Play returns at once and loads and plays the file in the background.
				player.Play();
				e.Handled = true;
			} catch (System.Exception ex) {
				LogUtil.DLog.ERROR(string.Format("{0} FileName: {1} / Exception: {2}",
													"CommonHandler.PlaySound", fileName, ex));
			}
		}

        /// <summary>
        /// Keyed by URL, so opening the same URL twice keeps only the later window here; entries
        /// are removed again when a window quits.
        /// </summary>
        private static Dictionary<string, Object> ieList = new Dictionary<string, Object>();
        /// <summary>
        /// Open Browser (First Parameter: Url, Second Parameter: Any Param)
        /// </summary>
        private static void OpenBrowser(object sender, ActionEventArgs e) {
			// control_gateway의 handler 관련 thread 문제로 독자 처리 : start
			if (control.InvokeRequired) {
				// Re-posts the same call onto the control's thread and returns; the queued call
				// then passes this check and does the work there.
				control.BeginInvoke(new EventHandler<ActionEventArgs>(OpenBrowser), new object[] { sender, e });
				return;
			}
			// control_gateway의 handler 관련 thread 문제로 독자 처리 : end

			// 1. Parameter Check
			if (e.Tag == null) {
                LogUtil.DLog.WARN(String.Format("{0} Param is NULL", "CommonHandler.OpenBrowser"));
                return;
            }

			// For arrays the short type name is "String[]", so only a string array Tag gets past
			// this check.
			if (String.Compare(e.Tag.GetType().Name, typeof(String[]).Name) != 0) {
                LogUtil.DLog.WARN(String.Format("{0} Param Type not Supported / Type: {1}",
													"CommonHandler.OpenBrowser", e.Tag.GetType().FullName));
                return;
            }

			String[] args = (String[])e.Tag;
            if ((args.Length == 0) || String.IsNullOrEmpty(args[0])) {
                LogUtil.DLog.WARN(String.Format("{0} Target Url is Empty", "CommonHandler.OpenBrowser"));
                return;
            }

			String destUrl = args[0];
			// The second element is optional; a missing one becomes an empty parameter string.
			String param = ((args.Length > 1) ? args[1] : String.Empty);

			LogUtil.DLog.INFO(String.Format("{0} Source: {1} / Url: {2} / Param: {3}",
                                                "CommonHandler.OpenBrowser", e.Source, destUrl, param));

            try {
                // destUrl is the file or URL to open and param goes to ShellExecute as its
                // parameters argument, not as a query string.
                Dorverix.Windows.Win32.ShellExecute(control.Handle, "open", destUrl, param, "", 5);
                e.Handled = true;
            } catch (Exception ex) {
                LogUtil.DLog.ERROR(String.Format("{0} Url: {1} / Param: {2} / Exception: {3}",
                                                    "CommonHandler.OpenBrowser", destUrl, param, ex));
            }
        }

		/// <summary>
		/// Open Browser Get (First Parameter: Url, Second Parameter: Any Param)
		/// </summary>
		private void OpenBrowserGet(object sender, ActionEventArgs e) {
			// control_gateway의 handler 관련 thread 문제로 독자 처리 : start
			if (control.InvokeRequired) {
				// Same hand-off to the control's thread as in OpenBrowser.
				control.BeginInvoke(new EventHandler<ActionEventArgs>(OpenBrowserGet), new object[] { sender, e });
				return;
			}
			// control_gateway의 handler 관련 thread 문제로 독자 처리 : end

			// 1. Parameter Check
			if (e.Tag == null) {
				LogUtil.DLog.WARN(String.Format("{0} Param is NULL", "CommonHandler.OpenBrowserGet"));
				return;
			}

			if (String.Compare(e.Tag.GetType().Name, typeof(String[]).Name) != 0) {
				LogUtil.DLog.WARN(String.Format("{0} Param Type not Supported / Type: {1}",
													"CommonHandler.OpenBrowserGet", e.Tag.GetType().FullName));
				return;
			}

			String[] args = (String[])e.Tag;
			if ((args.Length == 0) || String.IsNullOrEmpty(args[0])) {
				LogUtil.DLog.WARN(String.Format("{0} Target Url is Empty", "CommonHandler.OpenBrowserGet"));
				return;
			}

			String destUrl = args[0];
			String param = ((args.Length > 1) ? args[1] : String.Empty);

			if (!String.IsNullOrEmpty(param)) {
				destUrl = String.Format("{0}?{1}", destUrl, param);
			}

			LogUtil.DLog.INFO(String.Format("{0} Source: {1} / Url: {2} ",
												"CommonHandler.OpenBrowserGet", e.Source, destUrl));

			try {
				// Process.Start with a URL opens it in the default handler for its scheme.
				System.Diagnostics.Process.Start(destUrl);
				e.Handled = true;
			} catch (Exception ex) {
				LogUtil.DLog.ERROR(String.Format("{0} Url: {1} / Exception: {2}",
													"CommonHandler.OpenBrowserGet", destUrl, ex));
			}
		}

		/// <summary>
		/// Open Browser : Post
		/// </summary>
		private static void OpenBrowserPost(object sender, ActionEventArgs e, bool sameWnd) {
			// 1. Parameter Check
			if (e.Tag == null) {
				LogUtil.DLog.WARN(String.Format("{0} Param is NULL", "CommonHandler.OpenBrowserPost(option)"));
				return;
			}

			if (String.Compare(e.Tag.GetType().Name, typeof(String[]).Name) != 0) {
				LogUtil.DLog.WARN(String.Format("{0} Param Type not Supported / Type: {1}",
													"CommonHandler.OpenBrowserPost(option)", e.Tag.GetType().FullName));
				return;
			}

			String[] args = (String[])e.Tag;
			if ((args.Length == 0) || String.IsNullOrEmpty(args[0])) {
				LogUtil.DLog.WARN(String.Format("{0} Target Url is Empty", "CommonHandler.OpenBrowserPost(option)"));
				return;
			}

			// Start with all bars shown; args[1] is read as the toolbar option when it parses as
			// an integer, otherwise as the POST body.
			var option = (int)ToolbarOption.All;
			var url = args[0];
			var param = string.Empty;

			if (args.Length > 1) {
				// A failed TryParse sets option to 0, so it is put back to All here; {"u", "a=1"}
				// gives body "a=1" with all bars, while {"u", "5"} gives an empty body with option
				// 5.
				if (!int.TryParse(args[1], out option)) {
					param = args[1];
					option = (int)ToolbarOption.All;
				}
			}

			if (args.Length > 2) {
				// A third element always wins, and a non-number there makes TryParse leave option
				// at 0, which is None: {"u", "a=1", "x"} hides every bar.
				int.TryParse(args[2], out option);
			}

			var width = -1;
			var height = -1;
			// The fourth element is "width,height", such as "800,600"; a value like "800" throws
			// on size[1], is logged, and both sizes go back to -1.
			if (args.Length > 3) {
				try {
					var size = args[3].Split(',');
					width = int.Parse(size[0]);
					height = int.Parse(size[1]);
				} catch (Exception ex) {
					LogUtil.DLog.ERROR("{0} size argument[3] parse Error {1}", "CommonHandler.OpenBrowserPost(option)", ex);
					width = -1;
					height = -1;
				}
			}

			// Any integer is accepted; for instance 3 is AddressBar plus MenuBar, and values above
			// 15 are cast without a range check.
			ToolbarOption toolbarOption = (ToolbarOption)option;

			LogUtil.DLog.INFO(String.Format("{0} Source: {1} / Url: {2} / Param: {3} / Option {4}",
												"CommonHandler.OpenBrowserPost(option)", e.Source, url, param, toolbarOption));

			try {
				// 2. 브라우저 띄우기
				MethodInvoker invoker = new MethodInvoker(() => {
					// -1 means no size was given, so that side keeps the primary screen's full
					// width or height.
					System.Drawing.Rectangle windowSize = Screen.PrimaryScreen.Bounds;

					if (width != -1) {
						windowSize.Width = width;
					}
					if (height != -1) {
						windowSize.Height = height;
					}

					SHDocVw.InternetExplorer ie = new SHDocVw.InternetExplorer();
					ie.RegisterAsBrowser = true;

					object empty = null;
					// Passing the body as a byte array with a form-urlencoded header makes
					// Navigate send a POST request rather than a GET.
					object postData = Encoding.UTF8.GetBytes(param);
					object headers = "Content-Type: application/x-www-form-urlencoded\r\n";
					ie.Navigate(url, ref empty, ref empty, ref postData, ref headers);
					ie.ToolBar = (int)toolbarOption;
					ie.Visible = true;
					ie.Width = windowSize.Width;
					ie.Height = windowSize.Height;

					var win = new Dorverix.Windows.Win32.Window(ie.HWND);
					win.Size = new System.Drawing.Size(windowSize.Width, windowSize.Height);
					win.Location = new System.Drawing.Point(windowSize.Width / 2 - win.Size.Width / 2, windowSize.Height / 2 - win.Size.Height / 2);
					// The window is registered under its URL so it stays referenced while open;
					// the OnQuit handler below takes the entry out again.
					ieList[url] = ie;

					ie.OnQuit += () => {
						ie = null;
						ieList.Remove(url);
					};
				});

				// BeginInvoke on the delegate runs the lambda on a thread-pool thread, so
				// e.Handled is set before the window exists and errors raised inside the lambda
				// are not caught by this try.
				invoker.BeginInvoke(null, null);
				e.Handled = true;
			} catch (Exception ex) {
				LogUtil.DLog.ERROR(string.Format("{0} Url: {1} / Param: {2} / Exception: {3}",
													"CommonHandler.OpenBrowserPost(option)", url, param, ex));
			}
		}

        private static void WebRequestPost(object sender, ActionEventArgs e) {
            // 1. Parameter Check
            if (e.Tag == null) {
                LogUtil.DLog.WARN(String.Format("{0} Param is NULL", "CommonHandler.WebRequestPost"));
                return;
            }

            if (String.Compare(e.Tag.GetType().Name, typeof(String[]).Name) != 0) {
                LogUtil.DLog.WARN(String.Format("{0} Param Type not Supported / Type: {1}",
                                                    "CommonHandler.WebRequestPost", e.Tag.GetType().FullName));
                return;
            }

            String[] args = (String[])e.Tag;
            if ((args.Length == 0) || String.IsNullOrEmpty(args[0])) {
                LogUtil.DLog.WARN(String.Format("{0} Target Url is Empty", "CommonHandler.WebRequestPost"));
                return;
            }

            String url = args[0];
            String param = ((args.Length > 1) ? args[1] : String.Empty);

            LogUtil.DLog.INFO(String.Format("{0} Source: {1} / Url: {2} / Param: {3}",
                                                "CommonHandler.WebRequestPost", e.Source, url, param));

            // Runs on a thread-pool thread and is never awaited. The response is closed unread, and
            // failures are only logged.
            MethodInvoker invoker = new MethodInvoker(() => {
                try {
                    Encoding en = Encoding.UTF8;
                    HttpWebRequest req = null;

                    System.Uri address = new System.Uri(url);
                    req = (HttpWebRequest)WebRequest.Create(address);
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded;charset=" + en.WebName + "\r\n";
                    // ContentLength must be the UTF-8 byte count, not the character count: "a=é"
                    // is three characters but four bytes.
                    req.ContentLength = en.GetByteCount(param);

                    using (Stream stream = req.GetRequestStream()) {
                        byte[] body = en.GetBytes(param);
                        stream.Write(body, 0, body.Length);
                    }

                    // Only the request being sent matters here; the response is closed without
                    // being read.
                    req.GetResponse().Close();
                }
                catch (Exception ex) {
                    LogUtil.ERROR("[CommandActionHandler.WebRequestPost] Ex:{0}", ex);
                }
            });

            invoker.BeginInvoke(null, null);
        }

		private static void WebRequestGet(object sender, ActionEventArgs e) {
			// 1. Parameter Check
			if (e.Tag == null) {
				LogUtil.DLog.WARN(String.Format("{0} Param is NULL", "CommonHandler.WebRequestGet"));
				return;
			}

			if (String.Compare(e.Tag.GetType().Name, typeof(String[]).Name) != 0) {
				LogUtil.DLog.WARN(String.Format("{0} Param Type not Supported / Type: {1}",
													"CommonHandler.WebRequestGet", e.Tag.GetType().FullName));
				return;
			}

			String[] args = (String[])e.Tag;
			if ((args.Length == 0) || String.IsNullOrEmpty(args[0])) {
				LogUtil.DLog.WARN(String.Format("{0} Target Url is Empty", "CommonHandler.WebRequestGet"));
				return;
			}

			String url = args[0];
			String param = ((args.Length > 1) ? args[1] : String.Empty);

			LogUtil.DLog.INFO(String.Format("{0} Source: {1} / Url: {2} / Param: {3}",
												"CommonHandler.WebRequestGet", e.Source, url, param));

			MethodInvoker invoker = new MethodInvoker(() => {
				try {
					if (!String.IsNullOrEmpty(param)) {
						url = string.Format("{0}?{1}", url, param);
					}

					HttpWebRequest req = null;

					System.Uri address = new System.Uri(url);
					req = (HttpWebRequest)WebRequest.Create(address);
					req.Method = "GET";
					req.ContentType = "application/x-www-form-urlencoded";

					req.GetResponse().Close();
				}

				catch (Exception ex) {
					LogUtil.DLog.ERROR("[CommonHandler.WevRequestGet] HttpRequest Get Url : {0}  Ex:{1}", url, ex);

				}
			});

			// Returns at once without setting e.Handled; the outcome is only visible in the log.
			invoker.BeginInvoke(null, null);
		}

		#endregion


		#region /* [Override] Methods & Events  -------------------- */

		/// <summary>
		/// Adds nothing to the base behaviour for this handler.
		/// </summary>
		protected override void InternalSetForm(object[] dests) {
			base.InternalSetForm(dests);
		}


		protected override void InternalProc(Object sender, ActionEventArgs e) {
			#region /* Global Action                -------------------- */

			// Matching is exact and case-sensitive; an action with no case here does nothing and
			// leaves e.Handled untouched.
			switch (e.Action) {
				case "always_on_top":
					AlwaysOnTop(sender, e);
					break;

				case "open_dn_folder":
					OpenDownloadFolder(sender, e);
					break;

				case "proc_run":
					ProcessRun(sender, e);
					break;

				case "send_email":
					SendEmail(sender, e);
					break;

				case "play_sound":
					PlaySound(sender, e);
					break;

				case "open_browser":
					OpenBrowser(sender, e);
					break;

				case "open_browser_get":
					OpenBrowserGet(sender, e);
					break;

				case "open_browser_post":
					OpenBrowserPost(sender, e, false);
					break;

				case "open_browser_post_same":
					OpenBrowserPost(sender, e, true);
					break;

				case "web_requst_get":
					WebRequestGet(sender, e);
					break;

                case "web_request_post":
                WebRequestPost(sender,e);
                    break;

			} /* endswitch (e.Action) */

			#endregion
		}

		/// <summary>
		/// Values are bit flags that can be combined; All is 15, the sum of the four bars.
		/// </summary>
		[Flags]
		internal enum ToolbarOption {
			None = 0,
			AddressBar = 1,
			MenuBar = 2,
			StatusBar = 4,
			ToolBar = 8,

			All = AddressBar | MenuBar | StatusBar | ToolBar,
		}

		#endregion
	}


}
