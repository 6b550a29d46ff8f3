/*
 * Holds an endpoint as an IPv4 address, a port and, when the address was resolved from a host
 * name, that name. SetIPAddress and SetPort pass input through the static validators and store it
 * only on success, so a rejected value leaves the previous one in place. ValidateIPAddress either
 * normalizes a dotted quad or resolves a host name to its first IPv4 address, and ValidatePort
 * maps anything outside 0 to 65535 to DEFAULT_PORT. HasIPEndPoint needs a non-empty address and a
 * port other than DEFAULT_PORT, and it decides whether GetIPEndPoint and ToString produce
 * anything.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Dorverix.CafeMessenger.Log;

namespace Dorverix.CafeMessenger.Core.Data
{
    /// <summary>
    /// Information of IP Address
    /// </summary>
    public sealed class IpInfo
    {
        /// <summary>
        /// Sentinel for no port. It lies outside the accepted range 0 to 65535, so ValidatePort can
        /// return it as its failure value.
        /// </summary>
        public const int DEFAULT_PORT = -1;

        #region Fields
        private string m_iPAddress;

        private int m_port;

        private string m_dNSAddress;
        #endregion

        #region Properties
        public string DnsAddress
        {
            get { return m_dNSAddress == null ? String.Empty : m_dNSAddress; }
            private set { m_dNSAddress = value; }
        }

        public string Address
        {
            get { return m_iPAddress == null ? String.Empty : m_iPAddress; }
            private set { m_iPAddress = value; }
        }

        public int Port
        {
            get { return m_port; }
            private set { m_port = value; }
        }

        public bool HasIPEndPoint
        {
            get { return !String.IsNullOrEmpty(Address) && Port != DEFAULT_PORT; }
        }
        #endregion

        #region Constructors
        public IpInfo()
        {
            m_iPAddress = String.Empty;
            m_port = DEFAULT_PORT;
            m_dNSAddress = String.Empty;
        }

        public IpInfo(string ipAddress, int port)
        {
            // These constructors do not preset the fields, so an address that fails validation
            // leaves the backing field null, which the Address getter reports as empty.
            SetIPAddress(ipAddress);
            SetPort(port);
        }

        public IpInfo(string ipAddress, string port)
        {
            SetIPAddress(ipAddress);
            SetPort(port);
        }
        #endregion

        #region Methods: Public
        public void Clear()
        {
            Address = String.Empty;
            Port = DEFAULT_PORT;
            m_dNSAddress = String.Empty;
        }

        public bool SetIPAddress(string ipAddress)
        {
            bool success = false;

            string realIp = String.Empty;
            success = ValidateIPAddress(ref ipAddress, ref realIp);
            if (success)
            {
                DnsAddress = realIp;
                Address = ipAddress;
            }
            return success;
        }

        public int SetPort(int port)
        {
            // Returns the validated port or DEFAULT_PORT. When the result is DEFAULT_PORT, the
            // stored Port is left unchanged; the string overload below works the same way.
            int validPort = ValidatePort(port);
            if (validPort != DEFAULT_PORT)
            {
                Port = validPort;
            }
            return validPort;
        }

        public int SetPort(string port)
        {
            int validPort = ValidatePort(port);
            if (validPort != DEFAULT_PORT)
            {
                Port = validPort;
            }
            return validPort;
        }

        /// <summary>
        /// Validates the IP address.
        /// DNS address를 사용할 경우 자동으로 변환한다.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <returns></returns>
        public static bool ValidateIPAddress(ref string ipAddress, ref string dnsAddress)
        {
            if (String.IsNullOrEmpty(ipAddress))
            {
                LogUtil.DLog.ERROR("[Info.ValidateIPAddress] IP IS Empty!  IP:{0} / DNS:{1}", ipAddress, dnsAddress);
                return false;
            }

            bool error = false;
            string realIpAddr = ipAddress.Trim();

            char[] delimiterChars = { '.' };
            string[] ipStrArray = realIpAddr.Split(delimiterChars);

            int ipPartCount = ipStrArray.Length;
            int[] ipParts = new int[4];

            // Exactly four dot-separated parts are required. Inputs such as "1.2.3" or "1.2.3.4.5"
            // set error and go to the host-name lookup.
            if (ipPartCount == 4)
            {
                int charNum = 0;
                int length = 0;
                for (int i = 0; i < ipPartCount; i++)
                {
                    length = ipStrArray[i].Length;
                    for (int j = 0; j < length; j++)
                    {
                        charNum = (int)ipStrArray[i][j];
                        // Character codes 48 to 57 are the ASCII digits, so signs, spaces and
                        // letters are rejected before int.Parse sees them.
                        if (charNum < 48 || charNum > 57)
                        {
                            error = true;
                            break;
                        }
                    }

                    if (error)
                        break;

                    // An empty part, as in "1..2.3", or a digit string too long for int makes
                    // int.Parse throw; the catch treats that as an error. Values above 255 are
                    // rejected by the range check.
                    try
                    {
                        int result = int.Parse(ipStrArray[i]);
                        if (result >= 0 && result <= 255)
                        {
                            ipParts[i] = result;
                        }
                        else
                        {
                            error = true;
                            break;
                        }
                    }
                    catch
                    {
                        error = true;
                        break;
                    }
                }
            }
            else
            {
                error = true;
            }

            // Anything that is not a dotted quad is treated as a host name. The first IPv4 address
            // returned is checked again through a recursive call.
            if (error)
            {
                try
                {
                    IPAddress[] addrs = Dns.GetHostAddresses(ipAddress);
                    // A lookup result without an IPv4 address falls through and returns false.
                    foreach (IPAddress addr in addrs)
                    {
                        if (addr.AddressFamily == AddressFamily.InterNetwork)
                        {
                            dnsAddress = ipAddress;
                            ipAddress = addr.ToString();
                            // The resolved address is a dotted quad, so the recursive call takes
                            // the parsing branch and writes the normalized form back through
                            // ipAddress.
                            return ValidateIPAddress(ref ipAddress, ref dnsAddress);
                        }
                    }
                }
                catch (System.Exception)
                {
                    // A lookup that throws returns false. The input is still recorded as the DNS
                    // name.
                    dnsAddress = ipAddress;
                    return false;
                }
            }
            else
            {
                ipAddress = string.Format("{0:D0}.{1:D0}.{2:D0}.{3:D0}", ipParts[0], ipParts[1], ipParts[2], ipParts[3]);
            }

            return !error;
        }

        public static int ValidatePort(string port)
        {
            int targetPort = DEFAULT_PORT;
            try
            {
                // int.Parse throws on null, non-numeric or overflowing text, and the empty catch
                // leaves DEFAULT_PORT. "8080" gives 8080. "70000" parses but fails the range
                // check, so it also gives DEFAULT_PORT.
                targetPort = int.Parse(port);
                targetPort = ValidatePort(targetPort);
            }
            catch { }

            return targetPort;
        }

        public static int ValidatePort(int port)
        {
            int targetPort = DEFAULT_PORT;
            // Both bounds are inclusive, so 0 is accepted as a port.
            if (port >= 0 && port <= 0xffff)
            {
                targetPort = port;
            }
            return targetPort;
        }

        public IPEndPoint GetIPEndPoint()
        {
            IPEndPoint ep = null;
            if (HasIPEndPoint)
            {
                // Address is parsed again here. When it was set through SetIPAddress, it is
                // already a normalized dotted quad.
                ep = new IPEndPoint(IPAddress.Parse(Address), Port);
            }
            return ep;
        }
        #endregion

        #region Methods: Override
        public override string ToString()
        {
            string info = String.Empty;
            if (HasIPEndPoint)
            {
                info = Address + ":" + Port.ToString();
            }
            return info;
        }
        #endregion
    }
}
