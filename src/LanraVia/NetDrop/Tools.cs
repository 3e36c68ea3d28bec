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

		/// <summary>
		/// The address set in $QVX_NETDROP_IP: the program takes it as its own and sends its discovery there instead
		/// of to the broadcast address, so that NetDrop stays on this machine (loopback); null when unset.
		/// </summary>
		public static IPAddress LocalNet => IPAddress.TryParse(System.Environment.GetEnvironmentVariable("QVX_NETDROP_IP"), out var ip) ? ip : null;

		public static IPAddress GetOwnIp()
		{
			if (LocalNet != null)
			{
				return LocalNet;
			}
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

					// Returns the first IPv4 address the host name resolves to.
					foreach (var ip in host.AddressList)
					{
						if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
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
