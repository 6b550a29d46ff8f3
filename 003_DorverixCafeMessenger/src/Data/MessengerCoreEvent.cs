/*
 * Defines event argument types for e-fax and e-mail notices, each fixed once constructed.
 * NotifyEFaxEventArgs either wraps a given EFaxInfo or builds one from its five fields. Its
 * ToString joins those five fields into a comma-separated line, or returns a fixed text when the
 * info is null, which only the wrapping constructor can cause.
 */
using System;

namespace Dorverix.CafeMessenger.Data
{
    public class NotifyEFaxEventArgs : EventArgs
    {
        //member fields
        private Dorverix.CafeMessenger.Data.EFax.EFaxInfo _eFaxInfo;

        //property
        public Dorverix.CafeMessenger.Data.EFax.EFaxInfo EFaxInfo
        {
            get { return _eFaxInfo; }
        }

        public NotifyEFaxEventArgs(Dorverix.CafeMessenger.Data.EFax.EFaxInfo eFaxInfo)
        {
            this._eFaxInfo = eFaxInfo;
        }

        public NotifyEFaxEventArgs(string userID, string title, string transNumber, string date, byte faxType)
        {
            this._eFaxInfo = new Dorverix.CafeMessenger.Data.EFax.EFaxInfo(userID, title, transNumber, date, faxType);
        }

        /// <summary>
        /// For example, user "u1", title "T", number "100", date "d" and fax type 2 give "u1, T,
        /// 100, d, 2".
        /// </summary>
        public override string ToString()
        {
            if (this._eFaxInfo == null)
            {
                return "EFax Info Empty!";
            }

            string strRet = "{0}, {1}, {2}, {3}, {4}";
            return string.Format(strRet, this._eFaxInfo.UserID, this._eFaxInfo.Title,
                this._eFaxInfo.TransNumber, this._eFaxInfo.Date, this._eFaxInfo.FaxType.ToString());
        }
    }

    public class EmailInfoEventArgs : EventArgs
    {
        private string _email;
        private string _senderName;
        private string _receiverName;

        public string Email
        {
            get { return _email; }
        }

        public string SenderName
        {
            get { return _senderName; }
        }

        public string ReceiverName
        {
            get { return _receiverName; }
        }

        /// <summary>
        /// Stores the three strings exactly as passed, nulls included.
        /// </summary>
        public EmailInfoEventArgs(string email, string senderName, string receiverName)
        {
            this._email = email;
            this._senderName = senderName;
            this._receiverName = receiverName;
        }
    }
    
}
