/*
 * Client record data, serialised to JSON under the attribute names, including a list of HUC
 * modules. jrx starts an unverified record for a fingerprint, and HrK builds one from a server
 * reply that is JSON rows of strings. BrJ marks the record verified only when both the client and
 * device ids are positive. RrQ reports whether verification is due again, and ToString and Crm
 * give readable summaries.
 */
using Newtonsoft.Json;
using LanraVia;
using System;
using System.Collections.Generic;

namespace Pe
{
	public class chd
	{
		private string auth;

		private string authError;

		private string fingerprint;

		private List<HUC> modules;

		private string clientName;

		private DateTime dateCreated;

		private bool verified;

		private DateTime dateLastVerified;

		private int clientId;

		private int deviceId;

		private int customerNumber;

		private string machineName;

		[JsonPropertyAttribute("Auth64")]
		public string crj
		{
			
			get	{ return auth; }
			
			set	{ auth = value; }
		}

		[JsonPropertyAttribute("AuthEr64")]
		public string RrY
		{
			
			get	{ return authError; }
			
			set	{ authError = value; }
		}

		[JsonPropertyAttribute("Fingerprint")]
		public string wrM
		{
			
			get	{ return fingerprint; }
			
			set	{ fingerprint = value; }
		}

		[JsonPropertyAttribute("Modules")]
		public List<HUC> rr6
		{
			
			get	{ return modules; }
			
			set	{ modules = value; }
		}

		[JsonPropertyAttribute("Clientname")]
		public string or2
		{
			
			get	{ return clientName; }
			
			set	{ clientName = value; }
		}

		[JsonPropertyAttribute("DateCreated")]
		public DateTime GuN
		{
			
			get	{ return dateCreated; }
			
			set	{ dateCreated = value; }
		}

		[JsonPropertyAttribute("Verified")]
		public bool xuy
		{
			
			get	{ return verified; }
			
			set	{ verified = value; }
		}

		[JsonPropertyAttribute("DateLastVerified")]
		public DateTime duk
		{
			
			get	{ return dateLastVerified; }
			
			set	{ dateLastVerified = value; }
		}

		[JsonPropertyAttribute("ClientId")]
		public int au0
		{
			
			get	{ return clientId; }
			
			set	{ clientId = value; }
		}

		[JsonPropertyAttribute("DeviceId")]
		public int OuH
		{
			
			get	{ return deviceId; }
			
			set	{ deviceId = value; }
		}

		[JsonPropertyAttribute("JtlKunde")]
		public int mug
		{
			
			get	{ return customerNumber; }
			
			set	{ customerNumber = value; }
		}

		[JsonPropertyAttribute("Mashinename")]
		public string Eub
		{
			
			get	{ return machineName; }
			
			set	{ machineName = value; }
		}

		/// <summary>
		/// Here xuy stays false and duk stays default, so RrQ returns true for this record until a
		/// call to BrJ succeeds.
		/// </summary>
		public static chd jrx(string fingerprint)
		{
			return new chd
			{
				GuN = System.DateTime.Now,
				duk = default(DateTime),
				wrM = fingerprint
			};
		}

		/// <summary>
		/// The first row holds the client name, and each later row holds article number, serial and
		/// name. For example, [["A"],["1","S","N"]] gives client A with one module. Any parse or
		/// index failure is swallowed, and the method returns what was filled in so far.
		/// </summary>
		public static chd HrK(string json)
		{
			chd data = new chd
			{
				rr6 = new List<HUC>()
			};
			try
			{
				List<List<string>> rows = JsonConvert.DeserializeObject<List<List<string>>>(json);
				if (rows == null || rows.Count == 0 || rows[0] == null)
				{
					return data;
				}
				data.or2 = rows[0][0];
				// The record is marked verified as soon as a first row exists, before any module
				// rows are read.
				data.xuy = true;
				for (int i = 1; i < rows.Count; i++)
				{
					data.rr6.Add(new HUC
					{
						QvArticleNo = rows[i][0],
						Serial = rows[i][1],
						Name = rows[i][2]
					});
				}
			}
			catch (System.Exception)
			{
			}
			return data;
		}

		public void BrJ()
		{
			// Both ids must be positive; a zero in either one clears verification and leaves duk
			// unchanged.
			xuy = ((au0 > 0) && (OuH > 0));
			if (xuy){
				duk = System.DateTime.Now;
			}
		}

		public bool RrQ()
		{
			if (!xuy){
				return true;
			}
			// More than ten days since the last successful BrJ, for example eleven, makes a new
			// check due.
			if ((System.DateTime.Now - duk).TotalDays > 10.0){
				return true;
			}
			return false;
		}

		public override string ToString()
		{
			string text = string.Empty;
			HelperX.AddToString(ref text, System.Environment.NewLine, or2);
			foreach (HUC module in rr6)
			{
				HelperX.AddToString(ref text, System.Environment.NewLine, module.LongName());
			}
			return text;
		}

		public string Crm()
		{
			// The result is empty unless the device id or the client id is positive; the customer
			// number is appended without being checked.
			if ((OuH > 0) || (au0 > 0)){
				return mQO.HI3u(139120) + OuH + mQO.HI3u(139144) + au0 + mQO.HI3u(139172) + mug;
			}
			return "";
		}
	}
}
