/*
 * Keeps one gateway per credential string, polls a web endpoint for position reports and caches
 * the newest waypoint per device name. GetInstance turns the key into a Connection and reuses the
 * gateway already stored under its Source. GetAllShared reads the last day of reports, while
 * UpdateWaypoint reads again only when a mark is missing or stale, then copies the cached fix onto
 * the mark. Both paths go through ReadAllNewLocations, which fills the shared Latest map and moves
 * NewestMessage forward.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;

using LanraVia;
using LanraVia.Crypt.MD5;
using LanraVia.Geo;
using static LanraVia.Gps.NMEA;

namespace LanraVia.Live.QVTG
{
	public class TrackingGateway : ILiveLocation
	{
		/// <summary>
		/// Created on the first GetInstance call and keyed by Connection.Source, so equal
		/// credentials always get the same gateway.
		/// </summary>
		static Dictionary<string, TrackingGateway> AllSources;

		// from databasesource;
		Connection _conn;

		public static TrackingGateway GetInstance(string source)
		{
			if (AllSources == null)
				AllSources = new Dictionary<string, TrackingGateway>();

			// The key is normalised first, so "user,pw" and "QV_TrackingGateway,user,pw" land on
			// one entry; every invalid key yields the Source "QV_TrackingGateway,," and shares one
			// invalid gateway.
			var so = new Connection(source);

			if (AllSources.ContainsKey(so.Source) == false)
			{
				AllSources.Add(so.Source, new TrackingGateway(so));
			}

			return AllSources[so.Source];
		}

		internal class Connection
		{
			internal Dictionary<string, Db.Waypoint> Latest = new Dictionary<string, Db.Waypoint>();
			/// <summary>
			/// Starts one day before the connection is made and serves as the lower bound for
			/// incremental reads.
			/// </summary>
			internal System.DateTime NewestMessage = DateTime.UtcNow.AddDays(-1);

			internal string User;
			internal string Password;
			internal bool Valid;

			internal Connection(string key)
			{
				var p = key.Split(',');

				// Three parts are accepted only with the server name first; any other three-part
				// key fails the two-part test below and ends up invalid.
				if (p.Length == 3)
				{
					if (p[0] == eLiveLocationServer.QV_TrackingGateway.ToString())
					{
						User = p[1];
						Password = p[2];
						Valid = true;
						return;
					}
				}

				if (p.Length == 2)
				{
					User = p[0];
					Password = p[1];
					Valid = true;
					return;
				}


				Valid = false;
			}

			/// <summary>
			/// The lower-cased hash, not the plain password, is what the download query sends.
			/// </summary>
			internal string PasswordMd5 { get { return MD5.GetHashString(Password).ToLower(); } }

			internal string Source { get { return eLiveLocationServer.QV_TrackingGateway.ToString() + "," + User + "," + Password; } }
		}

		internal TrackingGateway(Connection connection)
		{
			_conn = connection;

		}



		#region imp
		async Task<List<Db.Waypoint>> ILiveLocation.GetAllShared(string key, ReportProgressDelegate reportprogress)
		{
			// With an invalid key nothing is downloaded, and whatever is cached is returned (empty
			// for a new gateway).
			if (_conn.Valid)
				await ReadAllNewLocations(DateTime.UtcNow.AddDays(-1), reportprogress);
			else
				reportprogress("Username, password wrong syntax", eReportStatus.Error);

			return _conn.Latest.Values.ToList();
		}

		async Task<bool> ILiveLocation.UpdateWaypoint(Db.WaypointEx wp, ReportProgressDelegate reportprogress)
		{

			// Reads again when the mark is unknown or its cached fix is over a minute old;
			// starting one second after NewestMessage skips the newest known report.
			if (_conn.Latest.ContainsKey(wp.Mark.Name) == false)
				await ReadAllNewLocations(_conn.NewestMessage.AddSeconds(1), reportprogress);
			else
				if ((DateTime.UtcNow - _conn.Latest[wp.Mark.Name].Datetime).TotalMinutes > 1)
					await ReadAllNewLocations(_conn.NewestMessage.AddSeconds(1), reportprogress);

			if (_conn.Latest.ContainsKey(wp.Mark.Name))
			{
				// Copies only when the time differs, so true means the mark actually moved to a
				// new fix.
				if (((Db.Waypoint)(wp.Mark)).Datetime != _conn.Latest[wp.Mark.Name].Datetime)
				{
					((Db.Waypoint)(wp.Mark)).Lat = _conn.Latest[wp.Mark.Name].Lat;
					((Db.Waypoint)(wp.Mark)).Lon = _conn.Latest[wp.Mark.Name].Lon;
					((Db.Waypoint)(wp.Mark)).Datetime = _conn.Latest[wp.Mark.Name].Datetime;
					return true;
				}
			}

			return false;
		}
		string ILiveLocation.GetLabel(Db.Waypoint wp)
		{
			return wp.Name + " " + Units.ToStringDateShort(wp.DatetimeLocal);
		}




		private async Task ReadAllNewLocations(DateTime fromdate, ReportProgressDelegate reportprogress)
		{
			// OLE Automation dates count days, so the "- 0.5" in the query reaches 12 hours
			// further back: fromdate 45000.25 sends starttime 44999.75.
			double start = fromdate.ToOADate();

			var doc = await HelperWeb.DownloadAsyncResult(
				string.Format("http://www.tracking-gateway.example/receive.php?username={0}&password={1}&starttime={2}", _conn.User, _conn.PasswordMd5, Units.FormatDouble5US(start - 0.5)).EscapeUriString(), HelperWeb.eWhat.text);

			if (doc.IsOk)
			{

				// Each line is one report; lines that don't parse to qvpos_ok are skipped.
				foreach (string result in doc.ResultAsString.Split('\n'))
				{
					// fill this one waypoint with generic data (the parse(line) will only update given fields
					var pos = new Db.Waypoint() { IdCat = 0, Flags = Db.eWaypointFlag.Persisted | Db.eWaypointFlag.Favourite, Symbol = "g16a_arrow2", Source = _conn.Source, Color1 = HelperX.Argb2Color(255, 255, 0, 0) };

					if (ParseLine(pos, result) == eStatus.qvpos_ok)
						lock (_conn.Latest)
						{
							// Remove then Add replaces any entry with the same name, so the last
							// matching line in the response wins, whatever its time.
							_conn.Latest.Remove(pos.Name);
							_conn.Latest.Add(pos.Name, pos);

							if (pos.Datetime > _conn.NewestMessage)
								_conn.NewestMessage = pos.Datetime;
						}

				}
			}
		}

		eStatus ParseLine(Db.Waypoint pos, string line)
		{
			eStatus ps = eStatus.no_fix;

			// Fields used: p[1] a timestamp, p[2] the device name, p[3] a payload that must begin
			// with "imei=".
			var p = line.Split(';');

			if (p.Length > 3)
			{
				var datetime = HelperX.FromOADate(Units.StringToDouble(p[1]));
				if (p[3].IndexOf("imei=", StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					if (ps == eStatus.no_fix)
					{
						// Three payload forms are tried in order, and the first that parses wins;
						// Substring(i + 5) drops "&RMC=", leaving "$GPRMC…" to the NMEA parser.
						var i = p[3].IndexOf("&RMC=$GPRMC", StringComparison.CurrentCultureIgnoreCase);
						if (i > 0)
						{
							var qvpos = p[3].Substring(i + 5);
							ps = Gps.NMEA.ParseWp(pos, qvpos);
						}
					}

					if (ps == eStatus.no_fix)
					{
						var i = p[3].IndexOf("&RMC=GPRMC", StringComparison.CurrentCultureIgnoreCase);
						if (i > 0)
						{
							var qvpos = p[3].Substring(i + 5);
							ps = Gps.NMEA.ParseWp(pos, qvpos);
						}
					}

					if (ps == eStatus.no_fix)
					{
						var i = p[3].IndexOf("$QVPOS", StringComparison.CurrentCultureIgnoreCase);
						if (i > 0)
						{
							var qvpos = p[3].Substring(i);
							ps = Gps.NMEA.ParseWp(pos, qvpos);
						}
					}
				}
			}
			// Name and Info fall back to p[2] only when the parser left them empty.
			if (ps == eStatus.qvpos_ok)
			{
				if (string.IsNullOrEmpty(pos.Name))
					pos.Name = p[2];
				if (string.IsNullOrEmpty(pos.Info))
					pos.Info = p[2];
			}

			return ps;
		}
		#endregion imp
	}

}
