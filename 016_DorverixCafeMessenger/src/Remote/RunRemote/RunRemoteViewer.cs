/*
 * Starts the remote-control viewer through a native library, and installs the viewer if the first
 * start fails. StartUpRunRemoteViewer refreshes server info, then passes the room id to
 * StartViewer, where a result of 200 means success. On any other result it runs the setup program
 * from the application root's Remote\RunRemoteLib folder. When that process exits, it calls
 * StartViewer once more on a thread-pool thread. GetInstalledVersion reads the viewer-side version
 * string from the library and frees the buffer it gets back.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger.Remote.RunRemote
{
    class RunRemoteViewer
    {
        const string Dll_Path = "RunRemoteModerator.dll";

        #region Setup File Info

        const string RemoteServer_InstallFile = "RemoteViewerSetup.exe";
        public const string SetupFileVersion = "1.0.0.5";        
        #endregion

        /// <summary>
        /// 뷰어 시작
        /// </summary>
        /// <param name="pUserKey">접속 승인 코드</param>
        /// <returns>결과 코드</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint StartViewer([MarshalAs(UnmanagedType.LPWStr)]StringBuilder pUserKey);

        /// <summary>
        /// 뷰어 상태 정보 읽기
        /// </summary>
        /// <returns>상태정보</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint GetViewerStatus();
        /// <summary>
        /// 서버 주요 정보 갱신
        /// </summary>
        /// <returns>결과 코드</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint UpdateServerInfo();

        /// <summary>
        /// 서버에 설치된 RunRemote 버전 정보 읽어오기
        /// </summary>
        /// <param name="isServerSide">서버 기준 정보 여부</param>
        /// <returns>버전 정보 문자열 ptr</returns>
        [DllImport(Dll_Path, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern IntPtr GetInstalledVersion(bool isServerSide);

        /// <summary>
        /// Returns 1 as soon as the setup process has started, before it finishes, or -1 when the
        /// setup file is absent. The callback gets the installer's exit code through BeginInvoke,
        /// so it runs on a thread-pool thread, not the caller's.
        /// </summary>
        internal static int InstallViewerFile(Action<int> callback) // 신뢰할 수 있는 데이터로만으로 Exe파일을 실행
        {
            string setupPath = CoreUtils.RootPath + "\\Remote\\RunRemoteLib\\";
            if (System.IO.File.Exists(setupPath + RemoteServer_InstallFile))
            {
                Process p = new System.Diagnostics.Process();
                p.StartInfo = new ProcessStartInfo(setupPath + RemoteServer_InstallFile);
                // Exited is raised only when this is set, so it has to be set before Start.
                p.EnableRaisingEvents = true;
                p.Exited += new EventHandler((snd,ev) => 
                    {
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
            // Stays empty when the native call or the marshalling throws, so callers get an empty
            // string rather than an exception.
            string versionStr = string.Empty;
            try
            {
                // false asks for the viewer-side version; the server class passes true for the
                // server side.
                IntPtr ptrResult = GetInstalledVersion(false);
                versionStr = Marshal.PtrToStringAnsi(ptrResult);
                // The string has already been copied into managed memory by this point, so the
                // native buffer can be freed.
                Marshal.FreeHGlobal(ptrResult);
            }
            catch (COMException comE)
            {
                LogUtil.DEBUG("[RunRemoteViewer.StartUpRunRemoteViewer] GetInstalledVersion Handle Free Ex:{0}",comE);
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[RunRemoteViewer.StartUpRunRemoteViewer] GetInstalledVersion Handle Free Ex:{0}", ex);
            }
            return versionStr;
        }
        public static void StartUpRunRemoteViewer(string myId, string roomId)
        {
            UpdateServerInfo();
            // Start Viewer
            uint reti = StartViewer(new StringBuilder(roomId));
            if (reti == 200)//Success
            {
                LogUtil.DLog.INFO("[RunRemoteViewer.StartUpRunRemoteViewer] Remote Viewer Start Success!");
            }
            else
            {
                LogUtil.WARN("[RunRemoteViewer.StartUpRunRemoteViewer] Remote Server Start Fail! {0}",(RunRemoteCode)reti);
                // The installer's return value is not checked here. If the setup file is missing,
                // the failed start is only logged, and no retry or exception follows.
                InstallViewerFile(ExitCode =>
                {
                    // This second attempt runs whatever exit code the installer returned, and it
                    // builds a new key buffer from the same roomId.
                    reti = StartViewer(new StringBuilder(roomId));
                    if (reti == 200)
                        LogUtil.DLog.INFO("[RunRemoteViewer.StartUpRunRemoteViewer] Remote Viewer Install Success! Start Remote!");
                    else
                        throw new Exception("Remote Viewer Start Fail! Code:" + (RunRemoteCode)reti);
                });
            }
        }
    }
}
