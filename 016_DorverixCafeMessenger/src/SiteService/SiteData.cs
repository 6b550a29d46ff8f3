/*
 * Property-only classes forming a mail list: MailData wraps one MailListData, which carries paging
 * totals and a list of MailMessage entries.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.SiteService
{
    class MailData
    {
        public MailListData messageList { get; set; }
    }
    class MailListData
    {
        /// <summary>
        /// Counts are stored as strings; nothing here converts them.
        /// </summary>
        public string total { get; set; }
        public string page { get; set; }
        public string count { get; set; }
        public List<MailMessage> message { get; set; }
    }
    class MailMessage
    {
        public string msgUid { get; set; }
        public string subject { get; set; }
        public string personName { get; set; }
        public string personEmail { get; set; }
        public string sentDate { get; set; }
        public string size { get; set; }
    }

}
