/*
 * Reads facts about the local Windows machine through static properties: OS version with bitness,
 * machine and user names, an IPv4 address, a hardware address, total memory, CPU name and the
 * browser control version. Each getter computes its value again on every read, and nothing is
 * cached. The network and WMI getters catch exceptions, log them through LogUtil.DLog, and then
 * return an empty string or zero instead of throwing.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Management;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Data
{
	public static class PCInfo
	{
		public static string OSVersion
		{
			get
			{
				string os = System.Environment.OSVersion.ToString();
				// Bitness comes from the operating system, not from the process, so a 32-bit
				// process on 64-bit Windows still reports (64Bit).
				if (System.Environment.Is64BitOperatingSystem)
				{
					os += "(64Bit)";
				}
				else
				{
					os += "(32Bit)";
				}

				return os;
			}
		}

		public static string ComputerName
		{
			get
			{
				return System.Environment.MachineName;
			}
		}

		public static string LogonUserName
		{
			get
			{
				return System.Environment.UserName;
			}
		}

		public static string IPAddress
		{
			get
			{
				string ipStr = string.Empty;
				try
				{
					IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
					// The loop visits every address, so when the host has several IPv4 addresses
					// the last one in the list is returned; IPv6 entries are skipped, and a host
					// with no IPv4 address yields an empty string.
					for (int i = 0; i < host.AddressList.Length; i++)
					{
						if (host.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
						{
							ipStr = host.AddressList[i].ToString();
						}
					}
				}
				catch (Exception ex)
				{
					LogUtil.DLog.ERROR("[PCInfo.IPAddress] ex:{0}", ex);
				}
				return ipStr;
			}
		}

		public static string MacAddress
		{
			get
			{
				try
				{
					NetworkInterface[] t = NetworkInterface.GetAllNetworkInterfaces();
					// Takes whichever interface the OS lists first; with no interfaces the index
					// throws, and the catch returns an empty string.
					return t[0].GetPhysicalAddress().ToString();
				}
				catch (Exception ex)
				{
					LogUtil.DLog.ERROR("[PCInfo.MemorySize] Ex:{0}", ex);
					return string.Empty;
				}
			}
		}

		public static ulong MemorySize
		{
			get
			{
				try
				{
					ManagementClass m = new ManagementClass("Win32_OperatingSystem");
					ManagementObjectCollection moc = m.GetInstances();
					if (moc.Count > 0)
					{
						// Win32_OperatingSystem reports TotalVisibleMemorySize in kilobytes as a
						// boxed unsigned 64-bit value, which the cast unboxes.
						return (ulong)moc.Cast<ManagementObject>().First()["TotalVisibleMemorySize"];
					}
					else
					{
						return 0;
					}
				}
				catch (Exception ex)
				{
					LogUtil.DLog.ERROR("[PCInfo.MemorySize] Ex:{0}", ex);
					return 0;
				}
			}
		}

		public static string CPU
		{
			get
			{
				try
				{
					ManagementClass m = new ManagementClass("Win32_Processor");
					ManagementObjectCollection moc = m.GetInstances();
					if (moc.Count > 0)
					{
						return (string)moc.Cast<ManagementObject>().First()["Name"];
					}
					else
					{
						return string.Empty;
					}
				}
				catch (Exception ex)
				{
					LogUtil.DLog.ERROR("[PCInfo.MemorySize] Ex:{0}", ex);
					return string.Empty;
				}
			}
		}

		public static string IEVersion
		{
			get
			{
				WebBrowser browser = new WebBrowser();
				return browser.Version.ToString();
			}
		}
	}
}
