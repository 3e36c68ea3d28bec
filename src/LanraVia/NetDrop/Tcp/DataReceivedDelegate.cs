/*
 * Defines a callback for received bytes, with a sender string and return IPAddress.
 */
using System.Net;

namespace LanraVia.NetDrop.Tcp
{
    public delegate void DataReceivedDelegate(byte[] data, string sender, IPAddress returnaddress);
}
