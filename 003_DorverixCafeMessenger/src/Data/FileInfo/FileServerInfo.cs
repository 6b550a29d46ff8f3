/*
 * Holds one file server reply: an id, a result code, an optional error text and an endpoint built
 * by SetIpInfo. ErrorMessage shows the stored text only when the code is not OK. IPEndPoint and
 * IpInfo both read the IpInfo that SetIpInfo creates, so that call has to come first.
 */
using System;
using System.Net;

using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Core.Data;

namespace Dorverix.CafeMessenger.Data.FileInfo
{
    public class FileServerInfo
    {
        #region Attribute
        private long m_uniqueId;
        private FileErrorCode m_res;
        private string m_msg;
        private IpInfo m_ipInfo;
        #endregion

        #region Property
        public long UniqueID
        {
            get { return m_uniqueId; }
            set { m_uniqueId = value; }
        }
        public FileErrorCode ResponseCode
        {
            get { return m_res; }
            set { m_res = value; }
        }
        public string ErrorMessage
        {
            get
            {
                // The text is hidden whenever the code is OK, even if one was stored, and a null
                // text becomes empty, so callers never get null here.
                if (m_res == FileErrorCode.OK) return string.Empty;
                if (m_msg == null) return string.Empty;
                return m_msg;
            }
            set { m_msg = value; }
        }
        public IPEndPoint IPEndPoint
        {
            // m_ipInfo stays null until SetIpInfo runs, so read this only after that call.
            get { return m_ipInfo.GetIPEndPoint(); }
        }
        public IpInfo IpInfo
        {
            get { return m_ipInfo; }
        }
        #endregion

        #region Method

        public void SetIpInfo(string ip, int port)
        {
            m_ipInfo = new IpInfo(ip, port);
        }
        public override string ToString()
        {
            // Prints the raw m_msg, not ErrorMessage, so a stored text shows even when the code is
            // OK.
            return string.Format("UniqueId:{0}, ResponseCode:{1}, Message:{2}, IpInfo:{3}",
                m_uniqueId, m_res, m_msg, m_ipInfo);
        }
        #endregion
    }
}
