/*
 * Groups three endpoints, for the cafe, file and chatting servers, as an IServerInfo. Each
 * property is a plain IpInfo reference that stays null until assigned.
 */
namespace Dorverix.CafeMessenger.Core.Data
{
    /// <summary>
    /// Information of Servers informed from TinyServer
    /// </summary>
    public class TinyServerInfo : IServerInfo
    {
        private IpInfo m_cafe;

        private IpInfo m_file;

        private IpInfo m_chatting;

        public IpInfo CafeServer
        {
            get { return m_cafe; }
            set { m_cafe = value; }
        }

        public IpInfo FileServer
        {
            get { return m_file; }
            set { m_file = value; }
        }

        public IpInfo CattingServer
        {
            get { return m_chatting; }
            set{ m_chatting = value; }
        }
    }
}
