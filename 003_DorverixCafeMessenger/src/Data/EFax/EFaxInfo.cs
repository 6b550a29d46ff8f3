/*
 * Holds the fields of one e-fax notice as plain read-write properties: user id, title,
 * transmission number, a date kept as text and a one-byte fax type. The five-argument constructor
 * assigns all of them through the setters, while the empty constructor leaves the strings null and
 * FaxType at 0.
 */
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Data.EFax
{
    public class EFaxInfo
    {
        private string _userID;
        private string _title;
        private string _transNumber;
        private string _date;
        private byte _faxType;

        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string TransNumber
        {
            get { return _transNumber; }
            set { _transNumber = value; }
        }

        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public byte FaxType
        {
            get { return _faxType; }
            set { _faxType = value; }
        }

        public EFaxInfo()
        {

        }

        public EFaxInfo(string userID, string title, string transNumber, string date, byte faxType)
        {
            this.UserID = userID;
            this.Title = title;
            this.TransNumber = transNumber;
            this.Date = date;
            this.FaxType = faxType;
        }
    }
}
