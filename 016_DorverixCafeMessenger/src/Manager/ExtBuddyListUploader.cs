namespace Dorverix.CafeMessenger.Manager
{
    using System;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Data.Info;
    using System.IO;

    internal class ExtBuddyListUploader
    {
        /// <summary>
        /// {0} is the local application data folder and {1} the current user's ID, so each account
        /// has its own backup file.
        /// </summary>
        private readonly string fmtSameTimeBuddyFilePath = "{0}\\Mauminfo\\XMessenger\\BuddyList\\BuddyList({1}).bak";

        public event EventHandler BuddyListUploadComplete;
        public event EventHandler BuddyListUploadFinish;

        public string DefaultBuddyListFullName
        {
            get
            {
                return string.Format(fmtSameTimeBuddyFilePath,
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    MyInfo.Instance.ID);
            }
        }

        /// <summary>
        /// Sends the file to the site's manager ID through a hidden message window. An empty name
        /// throws ArgumentException and a missing file throws FileNotFoundException, both before
        /// any window is made.
        /// </summary>
        public void UploadBuddyList(string fullFileName, MessageClass messageClass)
        {
            string fun = "ExtBuddyListManager.UploadBuddyList";
            if (string.IsNullOrEmpty(fullFileName))
            {
                LogUtil.DLog.ERROR("{0} - File Name was empty or null!", fun);
                throw new ArgumentException("File Name was empty or null!");
            }

            if (!File.Exists(fullFileName))
            {
                LogUtil.DLog.ERROR("{0} - buddylist file can not found! file: {1}", fun, fullFileName);
                throw new FileNotFoundException(string.Format("buddylist file can not found! file: {0}", fullFileName));
            }

            frmWriteMessage sendMessage;
            try
            {
                sendMessage = new frmWriteMessage();
                sendMessage.MessageClass = messageClass;
                // have to load UI native handle. do not remove code which has no side effect.
                (sendMessage as Form).Show();
                (sendMessage as Form).Hide();
                sendMessage.StealthSendMessage(new string[] { SystemLoader.SiteInfo.Program.ManagerId }, new string[] { fullFileName }, "Sametime BuddyList");

                // Complete is raised on every FileUploadSuccess. Finish is raised when the window
                // closes, whether or not the upload succeeded.
                sendMessage.FileUploadSuccess += (snd, ev) =>
                {
                    OnBuddyListUploadComplete();
                };
                (sendMessage as Form).FormClosed += (snd, ev) =>
                {
                    OnBuddyListUploadFinish();
                };
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("{0} {1}", fun, ex);
                throw ex;
            }
        }

        private void OnBuddyListUploadComplete()
        {
            // Raising the event with no subscribers does nothing.
            if (BuddyListUploadComplete != null)
                BuddyListUploadComplete(this, EventArgs.Empty);
        }

        private void OnBuddyListUploadFinish()
        {
            if (BuddyListUploadFinish != null)
                BuddyListUploadFinish(this, EventArgs.Empty);
        }
    }
}
