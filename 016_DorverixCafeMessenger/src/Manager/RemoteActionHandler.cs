/*
 * Runs the remote-support and screen-share flows between messenger users. Outgoing actions arrive
 * through InternalProc, and incoming notices arrive through the Command events subscribed in
 * Initialize. Each event handler first re-posts itself to control's UI thread, so all state is
 * touched on that thread. Three fields hold the shared state: _remoteReqDIc tracks outgoing
 * requests still waiting for an answer, _frmRemoteReq is the incoming accept prompt, and
 * _remoteAgentObj is the local agent. Only screen sharing sets _remoteAgentObj here, and
 * RemoteAgentClose releases it; Logout and a control failure end it, and starting a share ends the
 * previous one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Common;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls.Remote;
using Dorverix.CafeMessenger.Remote;
using Dorverix.CafeMessenger.Remote.RunRemote;

namespace Dorverix.CafeMessenger.Manager
{
    /// <summary>
    /// 원격제어 액션 핸들러
    /// </summary>
    class RemoteActionHandler : BaseActionHandler
    {
        #region Field
        /// <summary>
        /// 원격요청한 사용자 아이디를 가져옴
        /// </summary>
        string controllerId = string.Empty;
        /// <summary>
        /// 원격 컨트롤러 통신 객체 인덱스
        /// </summary>

        List<object> _remoteControllers = new List<object>();
        /// <summary>
        /// Created through RemoteManager and set only by InternalScreenShare in this class. While
        /// it is non-null, an incoming remote request asks it for IsConnected before any prompt is
        /// shown.
        /// </summary>
        object _remoteAgentObj;

        /// <summary>
        /// Reset to null when the prompt closes, so a later Cancel notice only closes a prompt that
        /// is still open.
        /// </summary>
        frmYesNo _frmRemoteReq = null;

        /// <summary>
        /// 원격요청 대상 사용자
        /// </summary>
        UserInfo AgentUser;

        /// <summary>
        /// An entry means a request to that OriginUserId is still pending. Closing the waiting form
        /// in any way sends a Cancel for that user and removes the entry.
        /// </summary>
        Dictionary<string/*userid*/, Form> _remoteReqDIc = new Dictionary<string, Form>();

        #endregion

        #region BaseActionHandler Member


        /// <summary>
        /// Each call to Initialize adds one more subscription to each of these events. The handlers
        /// are not removed anywhere in this class.
        /// </summary>
        public override void Initialize()
        {
            Command.RemoteRequestNotified += new EventHandler<RemoteRequestNotifyEventArgs>(Command_RemoteRequestNotified);
            Command.RemoteRequestCompleted += new EventHandler<RemoteReqResponseEventArgs>(Command_RemoteRequestCompleted);
            Command.RemoteControlFailed += new EventHandler<RemoteRequestFailEventArgs>(Command_RemoteControlFailed);
            Command.ScreenShareReqNotified += new EventHandler<ScreenShareNotiEventArgs>(Command_ScreenShareReqNotified);
        }
        /// <summary>
        /// 서버와의 통신이 끊어진 경우 처리
        /// </summary>
        public override void Logout()
        {
            // Closes any local agent, so a lost server connection leaves no share host running.
            RemoteAgentClose();
        }

        #endregion

        #region 원격제어 "종료"

        /// <summary>
        /// Always clears controllerId. Returns true only when an agent existed and was closed.
        /// </summary>
        bool RemoteAgentClose()
        {
            controllerId = string.Empty;
            if (_remoteAgentObj != null)
            {
                RemoteManager.CloseRemoteControl(_remoteAgentObj);
                _remoteAgentObj = null;
                return true;
            }
            return false;
        }

        #endregion

        #region 원격 제어 "요청"
        /// <summary>
        /// 내부 사용자에게 원격요청
        /// </summary>
        /// <param name="rUser"></param>
        private void InternalRemoteRequest(UserInfo rUser)
        {
            // Blocks a second request to the same user while one is pending. The entry is added
            // later inside BeginInvoke, so a second call made before that queued delegate runs
            // also passes this check.
            if (!_remoteReqDIc.ContainsKey(rUser.OriginUserId))
            {
                var myUserInfo = MyInfo.Instance.GetUserInfo();
                // Sends Req with this user's id, name, position, department (or the group name
                // when the department is empty) and phone. This is the same payload the later
                // Cancel sends.
                Command.RemoteDesktopRequest(control, rUser.OriginUserId, RemoteReqType.Req, myUserInfo.OriginUserId, myUserInfo.Name, myUserInfo.Position, (string.IsNullOrEmpty(myUserInfo.Department) ? myUserInfo.GroupName : myUserInfo.Department), myUserInfo.Telephone1);

                // The waiting form is built on the UI thread after the request has already gone
                // out.
                control.BeginInvoke(new MethodInvoker(() =>
                {
                    var frmRemoteCtrlWaiting = new frmRemoteReq();
                    frmRemoteCtrlWaiting.Text = "원격지원 대기";
                    frmRemoteCtrlWaiting.Message = string.Format("{0}{1}({2})님에게 원격지원을 요청하고 있습니다.", rUser.Name, rUser.Position, (string.IsNullOrEmpty(rUser.Department) ? rUser.GroupName : rUser.Department) );
                    frmRemoteCtrlWaiting.StartPosition = FormStartPosition.CenterParent;
                    // Runs whether the user closes the form or a response or failure closes it.
                    // While the entry still exists, it sends Cancel to the target and then drops
                    // the entry.
                    frmRemoteCtrlWaiting.FormClosed += (snd, ev) => {
                        if (_remoteReqDIc.ContainsKey(rUser.OriginUserId))
                        {
                            Command.RemoteDesktopRequest(control, rUser.OriginUserId, RemoteReqType.Cancel, myUserInfo.OriginUserId, myUserInfo.Name, myUserInfo.Position, (string.IsNullOrEmpty(myUserInfo.Department) ? myUserInfo.GroupName : myUserInfo.Department), myUserInfo.Telephone1);
                            _remoteReqDIc.Remove(rUser.OriginUserId);
                        }
                    };
                    frmRemoteCtrlWaiting.Shown += (snd, ev) =>
                    {
                        ClientUtils.BringToFront(frmRemoteCtrlWaiting.Handle);
                    };


                    frmRemoteCtrlWaiting.Show(control);
                    // Added after Show so the FormClosed handler above and
                    // Command_RemoteRequestCompleted can find this form by user id.
                    _remoteReqDIc.Add(rUser.OriginUserId, frmRemoteCtrlWaiting);
                    this.AgentUser = rUser;
                }));
            }
            else
            {
                XtraMessageBox.Show(control, string.Format("이미 요청중입니다. 잠시만 기다리세요."), "원격요청", MessageBoxButtons.OK);
            }
        }

        #endregion

        #region 원격 제어 요청 "수신"
        /// <summary>
        /// 원격 요청 메세지 통보 수신
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Command_RemoteRequestNotified(object sender, RemoteRequestNotifyEventArgs e)
        {
            // invoke 처리..
            if (control.InvokeRequired)
            {
                // Posts this handler with the same arguments to the UI thread and returns. The
                // re-posted call runs the body below.
                control.BeginInvoke(new EventHandler<RemoteRequestNotifyEventArgs>(Command_RemoteRequestNotified), sender, e);
                return;
            }
            //요청 요청
            if (e.RequestType == RemoteReqType.Req)
            {
                //요청인 경우
                if (_remoteAgentObj != null)
                {
                    try
                    {
                        // If the agent is still connected, the requester gets Reject_AlreadyStart
                        // and no prompt appears. If it is disconnected, it is closed first. If
                        // reading the property throws, the error is logged and the prompt is still
                        // shown.
                        if ((bool)RemoteManager.CallProperty(_remoteAgentObj, "IsConnected"))
                        {
                            Command.SendRemoteRequestNotifyResponse(control, RemoteAgreeType.Reject_AlreadyStart, e.UserId, MyInfo.Instance.ID, string.Empty);
                            return;
                        }
                        else
                        {
                            RemoteAgentClose();
                        }
                    }
                    catch (Exception fx)
                    {
                        LogUtil.WARN("[RemoteActionHandler.Command_RemoteRequestNotified] RemoteFrmClose Fail... {0}", fx);
                    }
                }

                _frmRemoteReq = new frmYesNo(250, 150);
                _frmRemoteReq.Caption = "원격요청";
                _frmRemoteReq.Message = string.Format("{0} {1} ({2})님이 원격을 요청하셨습니다.\r\n\r\n수락 하시겠습니까?",
                    e.UserName, e.UserPoz, e.GroupName);
                _frmRemoteReq.TextAlign = ContentAlignment.MiddleCenter;
                _frmRemoteReq.StartPosition = FormStartPosition.CenterParent;

                // Clearing the field here lets the Cancel branch tell whether a prompt is still
                // open.
                _frmRemoteReq.FormClosed += (snd, ev) => { _frmRemoteReq = null; };
                _frmRemoteReq.Shown += (snd, ev) =>
                {
                    _frmRemoteReq.BringToFront();
                    ClientUtils.BringToFront(_frmRemoteReq.Handle);
                };

                // ShowDialog blocks this handler until the prompt closes, while its message loop
                // keeps running posted delegates. A Cancel notice can therefore close the prompt,
                // and any result other than Yes sends Reject.
                if (DialogResult.Yes == _frmRemoteReq.ShowDialog())
                {
                    //메신저는 응용 프로그램에 수신 확인 메세지를 보냄
                    //수신확인 메세지에는 에이전트(제공)의 사용자 아이디
                    try
                    {
                        // The requester's id is used both to start the server and in the Agree
                        // reply sent with the room key.
                        controllerId = e.UserId;

                        string curVer = RunRemoteServer.GetInstalledVersion();
                        // A start retried after the installer exits fails on a thread-pool thread,
                        // past the catch below; it is answered with the catch's Reject_ControlFailed.
                        Action<Exception> startFailed = fx => Command.SendRemoteRequestNotifyResponse(control, RemoteAgreeType.Reject_ControlFailed, e.UserId, MyInfo.Instance.ID, string.Empty);

                        // The installed server version is compared with one exact string. On a
                        // match the server starts directly; on any other value the server is
                        // reinstalled before starting.
                        if(curVer == "1.0.0.5")
                        {
                            // The server reports its room key through this callback, and the key
                            // is sent to the requester with Agree. The requester then opens a
                            // viewer on that room in RemoteControlStart.
                            RunRemoteServer.StartUpRunRemoteServer(MyInfo.Instance.ID, controllerId, (roomKey) =>
                            {
                                Command.SendRemoteRequestNotifyResponse(control, RemoteAgreeType.Agree, controllerId, MyInfo.Instance.ID, roomKey);
                            }, startFailed);
                        }
                        else
                        {
                            LogUtil.WARN("[RemoteActionHandler.Command_RemoteRequestNotified] Remote Server Version Miss Match! CurVer:{0}, LastVer:{1}", curVer, "1.0.0.5");

                            // extCode is ignored. The server is started whatever the install
                            // reported. Without the setup file nothing is installed, which throws
                            // to the catch below; a start failing after the install goes to startFailed.
                            if (RunRemoteServer.InstallServerFile((extCode) =>
                            {
                                try
                                {
                                    RunRemoteServer.StartUpRunRemoteServer(MyInfo.Instance.ID, controllerId, (roomKey) =>
                                    {
                                        Command.SendRemoteRequestNotifyResponse(control, RemoteAgreeType.Agree, controllerId, MyInfo.Instance.ID, roomKey);
                                    }, startFailed);
                                }
                                catch (Exception ix)
                                {
                                    startFailed(ix);
                                }
                            }) != 1)
                                throw new Exception("Remote Server Setup File Missing!");
                        }
                    }
                    catch (Exception fx)
                    {
                        // For any failure raised synchronously in the accept path, the agent is
                        // closed, the error is logged and Reject_ControlFailed is sent. On the
                        // requester's side, that reply closes the waiting form and shows a
                        // message.
                        RemoteAgentClose();

                        LogUtil.ERROR("[RemoteActionHandler.Command_RemoteRequestNotified] Remote Module Call Fail. {0}", fx);

                        Command.SendRemoteRequestNotifyResponse(control, RemoteAgreeType.Reject_ControlFailed, e.UserId, MyInfo.Instance.ID, string.Empty);
                    }

                }
                else
                {
                    //메신저는 응용 프로그램에 거절 메세지를 보냄
                    Command.SendRemoteRequestNotifyResponse(control, RemoteAgreeType.Reject, e.UserId, MyInfo.Instance.ID, string.Empty);
                    return;
                }

            }
            //취소 요청이나 이미 다시 요청을 한 경우
            else if (e.RequestType == RemoteReqType.Cancel)
            {
                // Closing the prompt lets the pending ShowDialog in the Req branch return, and the
                // reply then follows its result.
                if (_frmRemoteReq != null)
                {
                    // The close is posted even though this code is already on the UI thread, so it
                    // runs after this handler returns.
                    control.BeginInvoke(new MethodInvoker(()=> { _frmRemoteReq.Close(); }));
                }

            }
        }

        /// <summary>
        /// 원격 요청 메세지 응답 수신
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Command_RemoteRequestCompleted(object sender, RemoteReqResponseEventArgs e)
        {
            // invoke 처리..
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<RemoteReqResponseEventArgs>(Command_RemoteRequestCompleted), sender, e);
                return;
            }

            // Ignores responses from users with no pending request, such as one already cancelled
            // or one never asked.
            if(!_remoteReqDIc.ContainsKey(e.ResponseUserId))
            {
                return;
            }

            Form curRemoteWaiting = null;
            // Closing the waiting form runs its FormClosed handler before the switch below. The
            // entry is still present at that point, so a Cancel is sent to the responder and the
            // entry is removed.
            if (_remoteReqDIc.TryGetValue(e.ResponseUserId, out curRemoteWaiting) && curRemoteWaiting != null)
            {
                curRemoteWaiting.Close();
                curRemoteWaiting = null;
            }

            switch (e.RemoteAgree)
            {
                case RemoteAgreeType.Agree:
                    {// 원격 요청 수락.
                        // The room number comes from the responder's server start, and this side
                        // opens a viewer on it.
                        RemoteControlStart(e.RoomNo, e.ResponseUserId);

                        break;
                    }
                case RemoteAgreeType.Reject_ControlFailed:
                    {
                        XtraMessageBox.Show(control, string.Format("상대방이 원격을 시작할 수 없습니다."), "원격요청", MessageBoxButtons.OK);
                        break;
                    }
                case RemoteAgreeType.Reject_MaxSession:
                    {
                        XtraMessageBox.Show(control, string.Format("세션 제한수가 초과되어 원격을 연결할 수 없습니다."), "원격요청", MessageBoxButtons.OK);
                        break;
                    }
                case RemoteAgreeType.Reject:
                    { //원격 거절
                        XtraMessageBox.Show(control, string.Format("상대방이 원격요청을 거절하였습니다."), "원격요청", MessageBoxButtons.OK);
                        break;
                    }
                case RemoteAgreeType.Reject_AlreadyStart:
                    {
                        LogUtil.DLog.INFO("[RemoteActionHandler.Command_RemoteRequestCompleted] RemoteUser Already Controlled!... {0}");
                        XtraMessageBox.Show(control, string.Format("상대방이 이미 원격중입니다."), "원격요청", MessageBoxButtons.OK);
                        break;
                    }
                // Any other agreement code has already closed the waiting form and shows nothing.
                default:
                    break;
            }
        }


        /// <summary>
        /// 원격 제어 "제어" 시작
        /// </summary>
        void RemoteControlStart(string roomId, string agentUserId)
        {
            try
            {
                var myInfo = MyInfo.Instance.GetUserInfo();

                // Uses the same exact version comparison as the server side. On a mismatch the
                // viewer is started from the install callback, and the installer's return value is
                // not checked.
                string curVer = RunRemoteViewer.GetInstalledVersion();

                if (curVer == "1.0.0.5")
                {
                    RunRemoteViewer.StartUpRunRemoteViewer(MyInfo.Instance.ID, roomId);
                }
                else
                {
                    LogUtil.WARN("[RemoteActionHandler.RemoteControlStart] Remote Viewer Version Miss Match! CurVer:{0}, LastVer:{1}", curVer, "1.0.0.5");

                    RunRemoteViewer.InstallViewerFile((extCode) =>
                    {
                        RunRemoteViewer.StartUpRunRemoteViewer(MyInfo.Instance.ID, roomId);
                    });
                }
            }
            catch (Exception fx)
            {
                // Exceptions are only logged here, so the requester sees no message when the
                // viewer fails to start.
                LogUtil.ERROR("[RemoterActionHandler.RemoteControlStart] Controller Start Fail... {0}", fx);
            }
        }

        /// <summary>
        /// 원격 제어 통신 실패..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Command_RemoteControlFailed(object sender, RemoteRequestFailEventArgs e)
        {
            // invoke 처리..
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<RemoteRequestFailEventArgs>(Command_RemoteControlFailed), sender, e);
                return;
            }

            // A failure notice first ends any local agent.
            RemoteAgentClose();

            Form curRemoteWaiting = null;
            // Closing the failing user's waiting form runs its FormClosed handler, which sends
            // Cancel and removes the entry.
            if (_remoteReqDIc.TryGetValue(e.FailUserId, out curRemoteWaiting) && curRemoteWaiting != null)
            {
                curRemoteWaiting.Close();
                curRemoteWaiting = null;
            }

            string msg = string.Empty;

            // Any other ResionCode leaves msg as an empty string.
            switch(e.ResionCode)
            {
                case RemoteFaileCode.ControlStartFail:
                    msg = "상대방이 원격 컨트롤을 시작하지 못하였습니다.";
                    break;
                case RemoteFaileCode.ReachMaxSession:
                    msg = "원격제어 세션 제한수가 초과되었습니다.";
                    break;
            }

            // The message box is posted, so this handler returns before the box blocks.
            control.BeginInvoke(new MethodInvoker(() =>
            {
                XtraMessageBox.Show(control, msg, "원격컨트롤 실패", MessageBoxButtons.OK);
            }));
        }

        #endregion

        #region ScreenShare


        /// <summary>
        /// 화면 공유
        /// </summary>
        /// <param name="userInfos"></param>
        private void InternalScreenShare(UserInfo[] userInfos)
        {
            // The host is this user's agent: a running share ends first, and a remote request
            // meanwhile is answered as already started.
            RemoteAgentClose();
            var myUserInfo = MyInfo.Instance.GetUserInfo();
            object host = RemoteManager.CreateScreenShareClient(control);
            RemoteManager.SetProperty(host, "UserName", myUserInfo.Name);
            // The relay numbers the host's room by its user id: the viewers are sent that number.
            string roomNo = (string)RemoteManager.CallProperty(host, "UserId");
            // The ids are taken once here and captured for the AccessCompleted callback.
            string[] userIds = Array.ConvertAll(userInfos, u => u.OriginUserId);
            ExternalAssemblyUtil.AddEventHandler(host, "AccessCompleted", new EventHandler((snd, ev) =>
            {
                // Viewers are invited with the room number and the host's name only when
                // AccessCompleted reports Success. A failed access sends no invitation.
                if ((bool)RemoteManager.CallProperty(ev, "Success"))
                    Command.ScreenShareRequest(control, userIds, myUserInfo.Name, RemoteReqType.Req, roomNo, string.Empty);
            }));
            // Stored before starting, so Logout, a failure notice or an incoming remote request
            // can see and close the host.
            _remoteAgentObj = host;
            ExternalAssemblyUtil.CallMethod(host, "StartDisplayShare");
        }

        /// <summary>
        /// 화면 공유 요청 수신: joins the host's room and shows its screen until the share ends.
        /// </summary>
        void Command_ScreenShareReqNotified(object sender, ScreenShareNotiEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<ScreenShareNotiEventArgs>(Command_ScreenShareReqNotified), sender, e);
                return;
            }

            // Each notice gets its own viewer client, kept in _remoteControllers while its window
            // is open.
            object viewer = RemoteManager.CreateScreenShareClient(control);
            _remoteControllers.Add(viewer);
            var view = new ScreenShareControl() { Dock = DockStyle.Fill };
            var frmView = new UxForm() { Text = string.Format("화면공유 - {0}", e.ChatRoomName), ClientSize = new Size(800, 600) };
            frmView.Controls.Add(view);
            // The WinForms timer ticks every 200 ms on the UI thread. The image is fetched only
            // when IsChangeShareImage reports a change since the last fetch.
            var timer = new Timer() { Interval = 200 };
            timer.Tick += (snd, ev) =>
            {
                if ((bool)RemoteManager.CallProperty(viewer, "IsChangeShareImage"))
                    view.DisplayImage = (Bitmap)ExternalAssemblyUtil.CallMethod(viewer, "GetShareImage");
            };
            // On any close, whether by the user or by a stop event, polling stops and the viewer
            // is dropped from the list and closed.
            frmView.FormClosed += (snd, ev) =>
            {
                timer.Dispose();
                _remoteControllers.Remove(viewer);
                RemoteManager.CloseRemoteControl(viewer);
            };
            // The close is posted through the form's BeginInvoke, which works from any thread. A
            // stop event that arrives before the form's handle exists is ignored.
            EventHandler stopped = (snd, ev) =>
            {
                if (frmView.IsHandleCreated)
                    frmView.BeginInvoke(new MethodInvoker(frmView.Close));
            };
            ExternalAssemblyUtil.AddEventHandler(viewer, "Disconnected", stopped);
            ExternalAssemblyUtil.AddEventHandler(viewer, "RemoteStopped", stopped);
            timer.Start();
            // The window is shown before joining, so its handle exists by the time a Disconnected
            // or RemoteStopped event can close it.
            frmView.Show();
            ExternalAssemblyUtil.CallMethod(viewer, "JoinDispShare", e.RoomNo);
        }

        #endregion

        #region protected override void InternalProc(object sender, ActionEventArgs e)

        /// <summary>
        /// remote_req acts only when Tag is an array of exactly one UserInfo, and any other Tag is
        /// ignored. screen_share passes Tag on as a UserInfo array. Other actions do nothing.
        /// </summary>
        protected override void InternalProc(object sender, ActionEventArgs e)
        {

            switch (e.Action)
            {
                case "remote_req":
                    {
                        UserInfo[] userInfos = e.Tag as UserInfo[];
                        if (userInfos != null && userInfos.Length == 1) 
                        {
                            InternalRemoteRequest(userInfos[0]);
                        }
                        break;
                    }
                case "screen_share":
                    {
                        InternalScreenShare(e.Tag as UserInfo[]);
                        break;
                    }
                default:
                    break;
            }
        }
        #endregion
    }
}
