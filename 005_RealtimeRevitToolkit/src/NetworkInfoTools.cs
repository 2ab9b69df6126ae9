using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using SimpleLogger;


namespace Realtime.Revit.Toolkit
{
	/// <summary>
	/// Tools for network information.
	/// </summary>
	static class NetworkInfoTools
	{
		/// <summary>
		/// Returns the full machine name including complete
		/// domain.
		/// </summary>
		/// <returns>Machine full name.</returns>
		public static string GetDomainNameFull()
		{
			// Stays empty if any lookup below throws, so callers must treat an empty string as
			// failure.
			string full_machine_name = string.Empty;

			try
			{
				// Get domain name.
				string strDomainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
				// Get host short name.
				string strHostName = Dns.GetHostName();
				// Construct full host name.
				if (!strHostName.Contains(strDomainName))
				{
					// The domain is appended only when the host name does not already contain it.
					// With an empty domain name, Contains is true, so the bare host name is kept
					// without a trailing dot.
					strHostName = Convert.ToString(strHostName + Convert.ToString(".")) + strDomainName;
				}
				// Assign to result.
				full_machine_name = strHostName;
			}
			catch (System.Exception ex)
			{
				// Failures are logged and swallowed; the caller only sees the default result.
				SimpleLog.Log(ex);
			}

			return full_machine_name;
		}

		/// <summary>
		/// Gets the computer name. This call calls
		/// Environment.MachineName.
		/// </summary>
		/// <returns>Computer name or UNKNOWN.</returns>
		public static string GetComputerName()
		{
			// This fallback is returned when reading the machine name throws.
			string computer_name = "UNKNOWN";

			try
			{
				computer_name = Environment.MachineName;
			}
			catch (System.Exception ex)
			{
				SimpleLog.Log(ex);
			}

			return computer_name;
		}

		/// <summary>
		/// Gets the public IP address of the host.
		/// This implementation
		/// uses a remote request and it might be
		/// slow, use only when necessary.
		/// </summary>
		/// <returns>Public IP.</returns>
		public static string GetPublicIP()
		{
			string public_ip = "UNKNOWN";

			try
			{
				// This is a blocking network call with no timeout set here, so the calling thread
				// waits for the remote service.
				using (WebResponse response = WebRequest.Create("http://checkip.dyndns.org").GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					// This expects a reply in the form "...: address<...". It takes the text after
					// the first colon, drops one leading character, and cuts at the next "<". If
					// the reply has no colon, the index throws and the catch leaves "UNKNOWN".
					string addr_local = reader.ReadToEnd().Trim().Split(":".ToCharArray())[1].Substring(1).Split("<".ToCharArray())[0];

					// If result is no good.
					if (addr_local.Length > 30)
					{
						// A result over 30 characters means the reply was not in the expected
						// form, so a marker string is returned instead of an address.
						public_ip = "IP IS PRIVATE";
					}
					else
					{
						public_ip = addr_local;
					}
				}
			}
			catch (System.Exception ex)
			{
				SimpleLog.Log(ex);
			}

			return public_ip;
		}

		/// <summary>
		/// Returns local IPv4.
		/// NetworkInterfaceType.Wireless80211 for wi-fi network.
		/// </summary>
		/// <param name="pnwiType">Network interface.</param>
		/// <returns>IPv4 or empty string.</returns>
		public static string GetLocalIPv4(NetworkInterfaceType pnwiType)
		{
			// Later matching interfaces overwrite earlier ones, so the last qualifying interface
			// wins.
			string result = string.Empty;

			try
			{
				// Query all available interfaces.
				foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
				{
					// Get result if we found the neccessary interface.
					if (n.NetworkInterfaceType == pnwiType && n.OperationalStatus == OperationalStatus.Up)
					{
						// Only interfaces that are up and have at least one gateway are
						// considered.
						IPInterfaceProperties ip = n.GetIPProperties();

						// Check that the interface has a gateway.
						if (ip.GatewayAddresses.FirstOrDefault() != null)
						{
							foreach (UnicastIPAddressInformation ipi in ip.UnicastAddresses)
							{
								// Only IPv4 addresses are taken, and only the first one per
								// interface.
								if (ipi.Address.AddressFamily == AddressFamily.InterNetwork)
								{
									result = ipi.Address.ToString();
									break;
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				SimpleLog.Log(ex);
			}

			return result;
		}

		/// <summary>
		/// Returns all local IPv4 adresses.
		/// Use this method carefully because
		/// there might be many. 
		/// </summary>
		/// <param name="pnwiType">Network interface.</param>
		/// <returns>Found IPv4s or empty collection.</returns>
		public static string[] GetLocalIPv4All(NetworkInterfaceType pnwiType)
		{
			// If an exception occurs partway through, the addresses gathered before it are still
			// returned.
			System.Collections.Generic.List<string> results = new System.Collections.Generic.List<string>();

			try
			{
				// Query all available interfaces.
				foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
				{
					// Get result if we found the neccessary interface.
					if (n.NetworkInterfaceType == pnwiType &&
						n.OperationalStatus == OperationalStatus.Up &&
						n.GetIPProperties().GatewayAddresses.FirstOrDefault() != null)
					{
						foreach (UnicastIPAddressInformation ipi in n.GetIPProperties().UnicastAddresses)
						{
							if (ipi.Address.AddressFamily == AddressFamily.InterNetwork)
							{
								results.Add(ipi.Address.ToString());
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				SimpleLog.Log(ex);
			}

			// Make results stream a collection.
			return results.ToArray();
		}
	}
}
