/*
 * Defines the JSON message exchanged between NetDrop peers, where Command decides which other
 * fields the static creators fill in. Discovery packages carry an address as raw bytes, and
 * SendSelection packages carry the marks. Serialze and DeSerialize convert between the package and
 * a byte array by way of a JSON string.
 */
using System;
using System.Net;
using System.Collections.Generic;
using LanraVia;
using LanraVia.Db;
using static LanraVia.Db.EnumsConsts;
using Newtonsoft.Json;

namespace LanraVia.NetDrop
{
	public class DropPackage
	{
		public enum eType
		{
			None,
			UdpSendHelloQv,
			UdpAnswerItsMe,
			SendSelection,
			Info
		}

		public eDatatypes Datatype { get; set; }
		public eType Command { get; set; }
		public string Name { get; set; }
		public string Info { get; set; }
		public Selection Selection { get; set; }
		public byte[] IpBytes { get; set; }
		[JsonIgnore]
		public IPAddress IpAddress { get { return IpBytes == null ? IPAddress.None : new IPAddress(IpBytes); } }

		public override string ToString()
		{
			return $"{Command.ToString()} {Name} {IpAddress.ToString()} {Info}";
		}

		#region SERIALASATION
		
		public byte[] Serialze()
		{
			try
			{
				// Skipped when the package has no selection.
				Selection?.PrepareSerializing();

				return HelperX.SerialiseJsonString(this, true).ToByteArray();
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static DropPackage DeSerialize(byte[] bytes)
		{
			var pack= HelperX.DeserialiseJsonString<DropPackage>(bytes.ByteArrayToString());

			// Each received mark's Id is reset to 0, so no local database identity is taken from
			// the sender.
			if(pack?.Selection!=null)
			foreach (var markex in pack.Selection)
			{
				markex.Mark.Id = 0; //prevent fake Db
			}
			return pack;
		}

		#endregion

		#region CREATERS

		/// <summary>
		/// The hello is marked with the broadcast address and carries the requested data type.
		/// </summary>
		public static DropPackage CreateUdpSendHelloQv(eDatatypes datatype)
		{
			return new DropPackage
			{
				Command = eType.UdpSendHelloQv,
				IpBytes = IPAddress.Broadcast.GetAddressBytes(),
				Datatype = datatype
			};
		}

		public static DropPackage CreateInfo(string info)
		{
			return new DropPackage
			{
				Command = eType.Info,
				Info = info
			};
		}

		/// <summary>
		/// The answer names the responder and carries its address.
		/// </summary>
		public static DropPackage CreateUdpAnswerItsMe(IPAddress ipaddress, string name)
		{
			return new DropPackage
			{
				Command = eType.UdpAnswerItsMe,
				IpBytes = ipaddress.GetAddressBytes(),
				Name = name
			};
		}

		public static DropPackage CreateSendSelection(List<IMarkEx> marks)
		{
			return new DropPackage
			{
				Command = eType.SendSelection,
				Selection = new Selection(marks)
			};
		}
		#endregion
	}
}
