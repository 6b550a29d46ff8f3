using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

using DevExpress.Skins;
using DevExpress.LookAndFeel;

using Dorverix.Windows;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Security;


namespace Dorverix.CafeMessenger
{
    static class Program
    {
        public const string SKIN_NAME = "Cafe6_Default_Skin";
        public const string SKIN_FILE = "Cafe6_Default_Skin.dll";

        private const int SW_SHOWNORMAL = 1;

        private static frmMain _main;
        public static bool IS_EXIT = false;
        public static bool IS_LOAD_SKIN = false;
        public static bool IS_LOCK = false;

        /// <summary>
        /// 세이퍼의 Launcher 존재유무
        /// </summary>
        public static bool HAS_LAUNCHER
        {
            get
            {
                return File.Exists(Application.StartupPath + "\\" + LAUNCHER_FILE);
            }
        }

        internal const string LAUNCHER_FILE = "CafeMessenger.Launcher.exe";
        /// <summary>
        /// 세이퍼 DevTools(JSON 날리기, 파일 업데이트 치기) 사용 여부 체크
        /// </summary>
        internal const string DEVTOOL_CHECK_FILE = "UseDevTools.chk";
        /// <summary>
        /// 세이퍼 DevTools(JSON 날리기, 파일 업데이트 치기) 사용 여부 플래그
        /// </summary>
        public static bool USE_DEVTOOL { get; set; }

        public static SystemLoader _sysLoader;

        [STAThread]
        static void Main(string[] args)
        {
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            // Setting static variables
            CoreUtils.RootPath = Application.StartupPath;
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            LogUtil.DLog.INFO("{0}======================== UC Messenger Start Success =============================={0}==   Produce Version: {1}{0}==   MachineName:{2}{0}==   OS Version: {3}{0}===========================================================================",
                Environment.NewLine, SystemLoader.Version, Environment.MachineName, Environment.OSVersion);

            Localizer.LoadLanguage(Application.StartupPath);

            // Default Skin Load
            string skinAssemblyFileName = string.Empty;

            skinAssemblyFileName = Application.StartupPath + "\\" + SKIN_FILE;
            if (File.Exists(skinAssemblyFileName))
            {
                SkinManager.Default.RegisterAssembly(Assembly.LoadFile(skinAssemblyFileName));
                IS_LOAD_SKIN = true;                
            }

            // Check for DevTools
            try
            {
                USE_DEVTOOL = false;
                string devToolFile = Application.StartupPath + "\\" + DEVTOOL_CHECK_FILE;
                if (File.Exists(devToolFile))
                {
                    StreamReader sr = new StreamReader(devToolFile);
                    string devCheTxt = sr.ReadLine();
                    if (!string.IsNullOrEmpty(devCheTxt) && devCheTxt.ToUpper() == "TRUE")
                    {
                        USE_DEVTOOL = true;
                    }
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                LogUtil.DLog.WARN("[Program.Main] DevTools Check Ex : {0}", ex);
            }

#if !DEBUG
            // root auto update disable
            try
            {
                if (!CoreUtils.IsDisableRootAutoUpdate())
                {
                    CoreUtils.SetDisableRootAutoUpdate(true);
                }
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR(string.Format("Program.Main IsDisableRootAutoUpdate Exception: {0}", ex));
            }
#endif

            // apply startup action
            RunOptionBase runOption = RunOptionBase.Empty;
            if (args != null && args.Length > 0)
            {
                StartupAction startup = new StartupAction(args, false);
                runOption = startup.ApplyStartupAction();
            }
            if (runOption.HasError)
            {
                MessageBox.Show(runOption.Exception.Message);
                return;
            }

            string filePath = Application.StartupPath + "\\" + "SupportMultiRun.cfg";
            if (runOption.RunType != RunOptionType.Shortcut && File.Exists(filePath))
            {
                Run(true, runOption);
            }
            else
            {
                MutexRun(runOption);
            }
        }

        private static void MutexRun(RunOptionBase runOption)
        {
            try
            {
                // 뮤텍스가 점유중이지 않으면 뮤텍스 오브젝트가 생성됨
                bool found;
                Mutex mutex = new Mutex(true, Application.ProductName, out found);
                
                // 점유되지 않으면 실행하고, 뮤텍스 오브젝트를 해제
                if (found)
                {
                    Run(false, runOption);
                    mutex.ReleaseMutex();
                }
                else
                {
                    bool foundCurrentProcess = false;
                    string strProcessName = null;

                    try
                    {
                        strProcessName = Process.GetCurrentProcess().ProcessName;
                        if (!string.IsNullOrEmpty(strProcessName))
                            foundCurrentProcess = true;
                    }
                    catch (SystemException)
                    {
                        foundCurrentProcess = false;
                    }

                    if (foundCurrentProcess)
                    {
                        FileInfo file = new FileInfo(Application.ExecutablePath);
                        strProcessName = file.Name.Remove(file.Name.Length - file.Extension.Length, file.Extension.Length);
                    }

                    if (runOption.RunType == RunOptionType.Shortcut)
                    {
                        AutoLoginOption sOption = (AutoLoginOption)runOption;
                        RequestChat(sOption.Id, sOption.Password);
                    }
                    else if (runOption.RunType == RunOptionType.Normal)
                    {
                        LogUtil.DLog.INFO("== Program Already Run!");
                        WakeUpProgram();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "실행", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.Exit();
            }
        }

        internal static bool WakeUpProgram()
        {
            bool isWakeUp = false;
            SiteInfo site = new SiteInfo();            
            site.Path = Application.StartupPath;
            site.Read();

            IntPtr hWnd = Win32.GetWindowHandle(site.Program.Caption, false);
            if (hWnd != IntPtr.Zero)
            {
                Win32.ShowWindowAsync(hWnd, SW_SHOWNORMAL);
                Win32.SetForegroundWindow(hWnd);
                isWakeUp = true;
            }
            return isWakeUp;
        }

        private static void Run(bool isMultiRun, RunOptionBase runOption)
        {
            LogUtil.DLog.LogClear();
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SkinManager.EnableFormSkins();

            string verifyMessage;
            bool verify = Dorverix.CafeMessenger.Manager.RequirementCheck.Check(out verifyMessage);
            if (!verify)
            {
                Application.Run(new frmRequirement(verifyMessage));
                return;
            }

            // 시스템로더 시작
            _sysLoader = new SystemLoader(false);

            _main = new frmMain(runOption);
            Application.Run(_main);
        }
        
        internal static void LockMessenger()
        {
            if (_main != null) _main.LockMessenger(true);
        }

        private static void RequestChat(string userId, string md5Hash)
        {
            ChatShortcutHandler.SendRequest(userId, md5Hash);

            // end this process
            Application.Exit();
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            DataManager.Dispose();
            LogUtil.DLog.INFO("\r\n============================ UC Messenger End =================================\r\n Application.ApplicationExit \r\n==========================================================================\r\n");
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogUtil.DLog.ERROR("\r\n===============================================================================\r\n Application.ThreadException: \r\n*** Exception:\r\n{0} \r\n*** StackTrace:\r\n{1}\r\n===============================================================================", e.Exception.Message, e.Exception.StackTrace);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            LogUtil.DLog.ERROR("\r\n===============================================================================\r\n Application.UnhandledException: \r\n*** Exception:\r\n{0} \r\n*** StackTrace:\r\n{1}\r\n===============================================================================", ex.Message, ex.StackTrace);
        }

        private static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            if (assembly.FullName != args.Name) return null;
            return assembly;
        }
    }
}
