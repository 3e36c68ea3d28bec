using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using LanraVia;


namespace LanraVia.NetDrop
{
	public class Tools
	{
		public static string GeOwnName()
		{
			string hostName = Dns.GetHostName().Replace(".fritz.box", "");

			return hostName.EqualCaseInvariant("localhost") ? PlatformDependant.AppNameShort + "-localhost" : hostName;
		}

		public static IPAddress GetOwnIp()
		{
			try
			{
				if (PlatformDependant.IsIOS)
				{
					// On iOS only the first IPv4 address of interface en0 is used; any failure
					// falls through to IPAddress.None.
					var add = NetworkInterface.GetAllNetworkInterfaces().Where(ni => ni.Name.Equals("en0")).First().GetIPProperties().UnicastAddresses.Where(addr => addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).First().Address.ToString();
					if (IPAddress.TryParse(add, out var ip))
					{
						return ip;
					}
				}
				else
				{
					var host = Dns.GetHostEntry(Dns.GetHostName());

					// Returns the first IPv4 address the host name resolves to that IpValid accepts (not the
					// loopback address many hosts list first).
					foreach (var ip in host.AddressList)
					{
						if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && IpValid(ip))
						{
							return ip;
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
			return IPAddress.None;
		}

		public static IPAddress GetOwnBroadcastIp()
		{
			var ownip = GetOwnIp().GetAddressBytes();
			return new IPAddress(new byte[] { ownip[0], ownip[1], ownip[2], 255 });
		}

		/// <summary>
		/// Rejects the unset, wildcard, loopback and limited broadcast addresses that GetOwnIp or a
		/// package may yield.
		/// </summary>
		public static bool IpValid(IPAddress ip)
		{
			if (ip.Equals(IPAddress.None)
				|| ip.Equals(IPAddress.Any)
				|| ip.Equals(IPAddress.Loopback)
				|| ip.Equals(IPAddress.Broadcast))
			{
				return false;
			}

			if (ip.ToString() == "127.0.0.1")
			{
				//Ist wohl der Simulator
				return false;
			}

			return true;
		}
		public static string GetOwnIpAndName()
		{
			return GeOwnName() + " " + GetOwnIp().ToString();
		}
	}
}
