/*
 * Runs the updater as a single instance: a mutex named after the product name lets only the first
 * process open the update form, a later one just logs a warning, and any exception raised during
 * startup is logged and shown to the user.
 */
using System;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Updater.Properties;
using Dorverix.CafeMessenger.Updater.Engine;
using System.Threading;

namespace Dorverix.CafeMessenger.Updater
{
    static class Program
    {
        /// <summary>
        /// Copy of Application.StartupPath, set in Main before the update form is created.
        /// </summary>
        public static string StartupPath;
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            StartupPath = Application.StartupPath;

            LogWriter.updateLogDirectory = String.Format("{0}\\UpdateLog",Application.StartupPath);
            LogWriter.Info("Arguments is {0}", String.Join(" ", args));

            try
            {
                bool createdNew;
                // Initially owned by this process; createdNew is false when a mutex of this name
                // already exists.
                Mutex hMutex = new Mutex(true, Application.ProductName, out createdNew);
                if (createdNew)
                {
                    Application.Run(new frmUpdator(args, false));

                    // Reached only after Application.Run returns, once the update form has closed.
                    hMutex.ReleaseMutex();
                }
                else
                {
                    string message = "Program.Main >>>>>>>>>>>>>>>>>>>>>>>>>> UC Messenger Update Program Already running!";
                    LogWriter.Warn(message);
                }
            }
            catch (Exception e)
            {
                string caption = ">>>>>>>>>>>>>>>>>>>>>>>> UC Messenger Update Program can not running!";
                LogWriter.Err("Program.Main {0}  Exception: {1}", caption, e);
                MessageBox.Show(e.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
            }
        }

    }
}
