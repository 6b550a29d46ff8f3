using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger.Remote.RunRemote
{
    class RunRemoteServer
    {
        const string Dll_Path = "RunRemoteModerator.dll";

        #region Setup File Info

        const string RemoteServer_InstallFile = "RunRemoteServerSetup.exe";
        public const string SetupFileVersion = "1.0.0.5";

        #endregion

        /// <summary>
        /// 서버 역할 시작
        /// </summary>
        /// <param name="pUserKey">접속 승인 코드</param>
        /// <returns>결과 코드</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint StartServer([MarshalAs(UnmanagedType.LPWStr)]StringBuilder pUserKey);

        /// <summary>
        /// 서버 접속을 위한 정보 전송(인증서비스에 보내서 Authentication Key값 생성 및 리턴)
        /// </summary>
        /// <param name="pUserId">Cafe ID</param>
        /// <param name="pUserKey">접속 승인 코드</param>        
        /// <returns>결과 코드</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint RequsetAuthentication([MarshalAs(UnmanagedType.LPWStr)]StringBuilder pUserId, StringBuilder pUserKey);

        /// <summary>
        /// 서버 상태 정보 읽기
        /// </summary>
        /// <returns>상태정보</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint GetServerStatus();

        /// <summary>
        /// 서버에 설치된 RunRemote 버전 정보 읽어오기
        /// </summary>
        /// <param name="isServerSide">서버 기준 정보 여부</param>
        /// <returns>버전 정보 문자열 ptr</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern IntPtr GetInstalledVersion(bool isServerSide);

        /// <summary>
        /// 서버 주요 정보 갱신
        /// </summary>
        /// <returns>결과 코드</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint UpdateServerInfo();

        /// <summary>
        /// Returns 1 as soon as the installer is launched, and -1 if the setup file is missing from
        /// Remote\RunRemoteLib under the client root. On -1 the callback never runs.
        /// </summary>
        public static int InstallServerFile(Action<int> callback) // 신뢰할 수 있는 데이터로만으로 Exe파일을 실행
        {
            string setupPath = CoreUtils.RootPath + "\\Remote\\RunRemoteLib\\";
            if (System.IO.File.Exists(setupPath + RemoteServer_InstallFile))
            {
                Process p = new System.Diagnostics.Process();
                p.StartInfo = new ProcessStartInfo(setupPath + RemoteServer_InstallFile);
                // Must be set before Start, or Exited is never raised and the callback is never
                // called.
                p.EnableRaisingEvents = true;
                p.Exited += new EventHandler((snd,ev) => 
                    {
                        // The callback receives the installer's exit code on a thread-pool thread,
                        // not on the caller's thread.
                        if(callback != null)
                            callback.BeginInvoke(p.ExitCode,null,null);
                    });
                p.Start();
                return 1;
            }            
                return -1;            
        }

        /// <summary>
        /// 서버에 설치된 RunRemote 버전 정보 읽어오기
        /// </summary>
        /// <returns>결과 코드(버전)</returns>
        public static string GetInstalledVersion()
        {
            string versionStr = string.Empty;
            try
            {
                IntPtr ptrResult = GetInstalledVersion(true);
                // The string is copied before the pointer is freed, because the memory must not be
                // read after FreeHGlobal. A null pointer gives null rather than an empty string.
                versionStr = Marshal.PtrToStringAnsi(ptrResult);
                Marshal.FreeHGlobal(ptrResult);
            }
            catch (COMException comE)
            {
                LogUtil.DEBUG("[RunRemoteServer.StartUpRunRemoteViewer] GetInstalledVersion Handle Free Ex:{0}", comE);
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[RunRemoteServer.StartUpRunRemoteViewer] GetInstalledVersion Handle Free Ex:{0}", ex);
            }
            // If an exception was caught, the result is the empty string.
            return versionStr;
        }

        #region Remote Request Handling

        /// <summary>
        /// 원격제어 서버 시작
        /// </summary>
        /// <param name="myId">내 ID</param>
        /// <param name="controllerId"> 요청자 ID</param>
        /// <param name="runSeccessHandler">성공 후 처리 핸들러(방번호를 인자로 받음)</param>
        /// <param name="runFailHandler">Gets the failure of the start retried after the installer exits, on a thread-pool thread.</param>
        public static void StartUpRunRemoteServer(string myId, string controllerId, Action<string> runSeccessHandler, Action<Exception> runFailHandler = null)
        {
            // Send Server Authentication
            StringBuilder roomKey = new StringBuilder(256);
            StringBuilder strId = new StringBuilder(myId);

            UpdateServerInfo();
            // On success this fills roomKey, which StartServer and the success handler then
            // receive.
            uint reti = RequsetAuthentication(strId, roomKey);

            if (reti == 200)//Success
            {
                // Start Server
                uint startResult = RunRemoteServer.StartServer(roomKey);
                if (startResult == 200)
                {
                    LogUtil.DLog.INFO("[RemoteActionHandler.Command_RemoteRequestNotified] Remote Server Start Success!");
                    if (runSeccessHandler != null)
                        runSeccessHandler.Invoke(roomKey.ToString());
                }
                else
                {
                    LogUtil.WARN("[RemoteActionHandler.Command_RemoteRequestNotified] Remote Server Start Fail! {0}", (RunRemoteCode)startResult);
                    // Only one install-and-retry is made. It starts after the installer exits,
                    // whatever its exit code, and runs on a thread-pool thread. So the handlers
                    // run there, and a failed retry goes to runFailHandler. If the setup file is
                    // missing, no retry happens and the start failure is thrown to the caller.
                    int installed = InstallServerFile(exitCode =>
                    {
                        startResult = StartServer(roomKey);
                        if (startResult == 200)
                        {
                            LogUtil.DLog.INFO("[RemoteActionHandler.Command_RemoteRequestNotified] Remote Install Success! Run Rmote StartServer !");
                            if (runSeccessHandler != null)
                                runSeccessHandler.Invoke(roomKey.ToString());
                        }
                        else if (runFailHandler != null)
                            runFailHandler.Invoke(new Exception("Remote Server Start Fail! Code:" + (RunRemoteCode)startResult));
                    });
                    if (installed != 1)
                        throw new Exception("Remote Server Start Fail! Code:" + (RunRemoteCode)startResult);
                }
            }
            else
            {
                // An authentication failure throws to the caller. A start failure takes the
                // install path instead.
                throw new Exception("Remote Authentication Fail! Code:" + (RunRemoteCode)reti);
            }            
        }
        #endregion
    }
}
