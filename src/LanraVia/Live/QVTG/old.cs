/*
 * Builds and parses a comma-separated waypoint source string and creates waypoints tagged with it.
 * GetAllShared fetches messages for a key and stores the raw response in a static dictionary
 * shared by all instances. GetMessages returns an empty string, so its callers get empty text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LanraVia.Db;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace LanraVia.Live.QVTG
{
	class old
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static async Task<string> GetMessages(string glid, DateTime from_utc)
		{
			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static async Task<string> TestConnection(string glid, DateTime from_utc)
		{
			string messages = "";
			// The result is discarded, so the method always returns the empty string set above.
			await GetMessages(glid, from_utc);
			return messages;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		async Task<bool> UpdateWaypoint(WaypointEx wp, ReportProgressDelegate reportprogress)
		{
			try
			{
				QVTGSource src = new QVTGSource(wp.Mark.Source);
			}
			catch (Exception ex)
			{
				// Any exception while parsing the mark's source is reported as an error with
				// progress 0, and the method still returns false.
				reportprogress?.Invoke(HelperX.CreateExeptionMessage(ex, false, null), eReportStatus.Error, 0);
			}

			return false;
		}

		/// <summary>
		/// Holds the latest raw response for each key. It is static, so every instance shares it.
		/// </summary>
		private static Dictionary<string, string> _latest = new Dictionary<string, string>();

		class QVTGSource
		{
			internal string GLID;
			internal string MessangerID;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal QVTGSource(string glid, string messangerid)
			{
				this.GLID = glid;
				this.MessangerID = messangerid;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal QVTGSource(string mark_source)
			{
				// Only a string with exactly three fields whose first field equals the Spot name
				// sets GLID and MessangerID; otherwise both stay null.
				var fields = mark_source.Split(',');
				if (fields.Length == 3)
				{
					if (fields[0] == eLiveLocationServer.Spot.ToString())
					{
						this.GLID = fields[1];
						this.MessangerID = fields[2];
					}
				}
			}

			internal string Source
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return "qvtg," + GLID + "," + MessangerID; }
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasFeed(string response)
		{
            return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		async Task<List<Waypoint>> GetAllShared(string key, ReportProgressDelegate reportprogress)
		{
			List<Waypoint> wps = new List<Waypoint>();
            // new DateTime() is DateTime.MinValue, the earliest possible start time.
            string response = await GetMessages(key, new DateTime());
			HasFeed(response);
            // Removing the key first lets Add replace an existing entry instead of throwing on a
            // duplicate key.
            _latest.Remove(key);
            _latest.Add(key, response);

            return wps;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		Waypoint RecordToWp(string message, string key, int idcat)
		{
			Waypoint wp = new Waypoint()
			{
				IdCat = idcat,
				Flags = (int)(eWaypointFlag.Persisted | eWaypointFlag.Favourite),
				Symbol = "g16a_arrow2",
				Source = new QVTGSource(key, "").Source,
				Color1 = HelperX.Argb2Color(255, 255, 0, 0)
			};
			// The returned bool is ignored.
			this.UpdateWpFromRecord(wp, message);
			return wp;
		}
    
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetLabel(Waypoint wp)
		{
            return wp.Name + " " + LanraVia.Geo.Units.ToStringDateShort(wp.DatetimeLocal);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		bool UpdateWpFromRecord(Waypoint existing_wp, string message)
		{
			return false;
		}

	}
}
