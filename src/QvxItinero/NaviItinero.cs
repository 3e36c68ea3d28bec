/*
 * Adapts an Itinero router database to the app's INavi interface. CalcRoute and CalcRouteAsync
 * reset all results, resolve station waypoints to router points on a background task and calculate
 * the route, reporting through NaviStatus and StatusAction. ResultTrack and ResultDirectons lazily
 * turn the calculated route into a track and a list of direction waypoints. ProcessNewLocation and
 * NewLocation feed positions into a DirectionsOnroad built from those two results. Each
 * calculation replaces _status with a new object, so callers must read Status again after each
 * call rather than keep an earlier instance.
 */
using Itinero;
using Itinero.Exceptions;
using Itinero.Navigation.Instructions;
using Itinero.Navigation.Language;
using Itinero.Profiles;
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;
using LanraVia.Navi;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Route = Itinero.Route;

namespace QvxItinero
{
	/// <summary>
	/// https://github.com/itinero/itinero.js/blob/b857738f97ed18ef744dcd29614262594e834d35/tutorials/programming/gettingstarted/index.md
	/// </summary>
	public class NaviItinero : INavi, IDisposable
	{
		private NaviStatus _status = new NaviStatus();
		private Route _calculatedRoute;
		private RouterPoint[] _routerPoints;
		/// <summary>
		/// Survives across calculations and is keyed by profile and rounded coordinate, so repeated
		/// waypoints are not resolved again.
		/// </summary>
		private ObjectCache<string, RouterPoint> _routerpointsCache = new ObjectCache<string, RouterPoint>();
		private List<RouteWaypoint> _stations;
		/// <summary>
		/// Built lazily by ResultDirectons from _calculatedRoute, or set directly when a stored
		/// route is restored.
		/// </summary>
		private List<RouteWaypoint> _resultDirectons;
		private Segment _resultTrack;
		/// <summary>
		/// Created on the first location update after a successful result, and cleared by each
		/// calculation.
		/// </summary>
		private IDirections _directions;
		private string _qmrFile;
		private RouterDbEx _routerDbEx;

		public RouterPoint[] ResolvedPoints { get { return _routerPoints; } }

		public NaviItinero(string qmrfile)
		{
			_qmrFile = qmrfile;
		}

		public NaviItinero(string qmrfile, LanraVia.Db.Route route, List<RouteWaypoint> rwps) : this(qmrfile)
		{
			// The restored result counts as OK only when the route has both a summary and a
			// navigation track. Otherwise the engine stays without a result until a calculation
			// runs.
			if (route != null && !string.IsNullOrEmpty(route.Summary) && route.Navitrack != null)
			{
				_status.ResultOk = true;
				_status.ResultSummary = route.Summary;
				ResultDirectons = rwps;
				_resultTrack = new Segment(route.Navitrack);
			}
		}

		public Action<NaviStatus> StatusAction { get; set; }
		public NaviStatus Status { get { return _status; } }
		public Route ResultingRoute { get { return _calculatedRoute; } }

		public OptionFlags Engine { get { return OptionFlags.EngineOnroadQMR; } }

		public void Close()
		{
		}

		public NaviStatus ProcessNewLocation(Coordinate newlocation)
		{
			if (_status.ResultOk)
			{
				// DirectionsOnroad is built once from the current track and directions. Because
				// the calculation methods null it, the next location after a new route rebuilds
				// it.
				if (_directions == null)
				{
					_directions = new DirectionsOnroad(this.ResultTrack, this.ResultDirectons, _status);
				}
				_directions.NewLocation(newlocation);
			}
			return _status;
		}

		public void NewLocation(Coordinate newlocation, System.Action<NaviStatus> locationaction)
		{
			if (_status.ResultOk)
			{
				if (_directions == null)
				{
					_directions = new DirectionsOnroad(this.ResultTrack, this.ResultDirectons, _status);
				}
				_directions.NewLocation(newlocation);
			}
			// The callback runs even when there is no result, receiving the not-OK status.
			locationaction(_status);
		}

		public List<LanraVia.Navi.Profiles.Profile> GetSupportedProfiles()
		{
			// Loads the database without the in-memory option and keeps it for later calculations.
			_routerDbEx = QmrCache.GetRouterDb(_qmrFile, false);
			return _routerDbEx.QvxProfiles;
		}

		public List<MoreOptionFlags> GetSupportedOptions(LanraVia.Navi.Profiles.Profile profile)
		{
			return new List<MoreOptionFlags>() { MoreOptionFlags.OptionLoadRouterDbInMemory };
		}

		public void CalcRoute(List<RouteWaypoint> rwps, LanraVia.Navi.Profiles.Profile profile)
		{
			// Clears every earlier result first, so the lazy getters cannot mix an old route with
			// new stations.
			_resultDirectons = null;
			_resultTrack = null;
			_directions = null;
			_calculatedRoute = null;
			_status = new NaviStatus() { ResultOk = false };

			_stations = RouteEx.JustStations(rwps);
			// No stations, or a single station, need no routing. Both count as an immediate OK
			// result.
			if (_stations.Count == 0)
			{
				_status.ResultSummary = AppResources.TextEmpty;
				_status.ResultOk = true;
				StatusAction(_status);
			}
			else if (_stations.Count == 1)
			{
				_status.ResultSummary = DbHelper.CountRecords(EnumsConsts.eDatatypes.RouteWP, _stations.Count);
				_status.ResultOk = true;
				_status.CountPoints = 1;
				StatusAction(_status);
			}
			else
			{
				_status.IsBusy = true;
				_status.ResultSummary = string.Format(AppResources.NaviCalculating, _stations.Count.ToString(), "QMR");
				StatusAction(_status);

				// DoCalcRoute is not awaited, so CalcRoute returns once the background task
				// starts. The result arrives only through StatusAction, invoked in DoCalcRoute's
				// finally block.
				_routerDbEx = QmrCache.GetRouterDb(_qmrFile, profile.HasOption(MoreOptionFlags.OptionLoadRouterDbInMemory));
				DoCalcRoute(_stations, profile);
			}
		}

		public async Task<NaviStatus> CalcRouteAsync(List<RouteWaypoint> rwps, LanraVia.Navi.Profiles.Profile profile, ReportProgressDelegate progress)
		{
			_resultDirectons = null;
			_resultTrack = null;
			_directions = null;
			_calculatedRoute = null;
			_status = new NaviStatus() { ResultOk = false };

			_stations = RouteEx.JustStations(rwps);
			if (_stations.Count == 0)
			{
				_status.ResultSummary = AppResources.TextEmpty;
				_status.ResultOk = true;
			}
			else if (!_status.IsBusy)
			{
				_status.IsBusy = true;
				progress?.Invoke("loading " + Path.GetFileName(_qmrFile), eReportStatus.Working);
				_routerDbEx = QmrCache.GetRouterDb(_qmrFile, profile.HasOption(MoreOptionFlags.OptionLoadRouterDbInMemory));
				progress?.Invoke(string.Format(AppResources.NaviCalculating, _stations.Count.ToString(), "QMR"), eReportStatus.Working);
				// Awaiting here means the returned _status already holds the final result or
				// error.
				await DoCalcRoute(_stations, profile);
			}


			return _status;
		}

		private async Task DoCalcRoute(List<RouteWaypoint> rwps, LanraVia.Navi.Profiles.Profile qvx_navi_profile)
		{
			Itinero.Profiles.Profile itineroprofile = null;
			try
			{
				// Itinero profiles are looked up by the app profile's Flags. An unknown profile
				// ends in the general catch with its message as the summary.
				if (!_routerDbEx.ItineroProfiles.TryGetValue(qvx_navi_profile.Flags, out itineroprofile))
				{
					throw new Exception("Profile not found " + qvx_navi_profile?.ToString());
				}
				await Task.Run(() =>
				{
					Router router = new Router(_routerDbEx.RouterDb);
					// Search distances are tried in increasing order until one resolves. A
					// waypoint too far from a road for 60 but within 500 resolves on the second
					// try.
					float[] maxDistances = new float[] { 60, 500, 5000 };
					_routerPoints = new RouterPoint[rwps.Count];
					for (int nr = 0, imax = rwps.Count; nr < imax; nr++)
					{
						// Cache key is the profile name and the coordinate rounded by ToString5, so
						// nearby waypoints share one resolved point per profile across calculations.
						string key = itineroprofile.FullName + " " + rwps[nr].Coordinate.ToString5();
						if (!_routerpointsCache.ContainsKey(key))
						{
							Itinero.Result<RouterPoint> resultrp = null;

							for (int i = 0; i < maxDistances.Length; i++)
							{
								resultrp = router.TryResolve(itineroprofile, (float)rwps[nr].Lat, (float)rwps[nr].Lon, maxDistances[i]);
								if (!resultrp.IsError)
								{
									_routerpointsCache.AddItem(key,resultrp.Value);
									break;
								}
							}
							// If all three distances fail, resultrp holds the last error, reported
							// together with the waypoint's position and name.
							if (resultrp.IsError) { throw new Exception(resultrp.ErrorMessage + "\n" + rwps[nr].Pos.ToString() + " - " + rwps[nr].Name); }
						}
						// Reads from the cache, whether the point was resolved just now or in an
						// earlier calculation.
						_routerPoints[nr] = _routerpointsCache[key];
					}

					// Only reachable through CalcRouteAsync, because CalcRoute handles one station
					// itself. One point gives a one-point track with that station as its only
					// direction.
					if (_routerPoints.Length == 1)
					{
						_status.ResultSummary = DbHelper.CountRecords(EnumsConsts.eDatatypes.RouteWP, _stations.Count);
						_status.CountPoints = 1;
						_resultTrack = new Segment(new Coordinate[] { rwps[0].Coordinate });
						_resultDirectons = new List<RouteWaypoint>() { rwps[0] };
					}
					else
					{
						MeasureElapsedTime time = new MeasureElapsedTime();
						_calculatedRoute = router.Calculate(itineroprofile, _routerPoints);
						time.PrintElapsed("Calculate route");
						// The Summary getter also fills LengthMeters, DurationSeconds and
						// CountPoints into _status.
						_status.ResultSummary = this.Summary + " " + time.ElapsedTimeToString;
					}

					// Reached only when nothing threw, so errors leave ResultOk false.
					_status.ResultOk = true;
				});
			}
			catch (Itinero.Exceptions.RouteNotFoundException ex)
			{
				_status.Error = ex;
				// Lists every resolved router point, one per line, to show where routing failed.
				_status.ResultSummary = "No route found for these points and vehicle:\n"+itineroprofile.FullName + "\n" + RouterPointsInfo;
			}
			catch (Exception ex)
			{
				_status.Error = ex;
				_status.ResultSummary = ex.Message;
			}
			finally
			{
				// Runs on success and failure alike, so listeners always get the final, non-busy
				// status.
				_status.IsBusy = false;
				StatusAction?.Invoke(_status);
			}
		}

		private string RouterPointsInfo
		{
			get
			{
				string s = "";
				foreach (RouterPoint p in _routerPoints)
				{
					HelperX.AddToString(ref s, "\n", p.ToString());
				}
				return s;
			}
		}
		private string Summary
		{
			get
			{
				if (_calculatedRoute != null)
				{
					_status.LengthMeters = _calculatedRoute.TotalDistance;
					_status.DurationSeconds = _calculatedRoute.TotalTime;
					_status.CountPoints = _calculatedRoute.Stops.Count();
					// Arguments {2} and {3} both receive the stop count, because CountPoints was
					// just set from it.
					return string.Format(AppResources.TextRouteSummary + " ({3})", Units.ToStringDist(_status.LengthMeters), Units.ToStringDuration(TimeSpan.FromSeconds(_status.DurationSeconds)), _calculatedRoute.Stops.Count(), _status.CountPoints);
				}
				return "no route";
			}
		}

		public Segment ResultTrack
		{
			get
			{
				// The track is built once from the route shape, with a missing elevation stored as
				// 0. Without a route or stored track, an empty segment is returned but not kept.
				if (_resultTrack == null && _calculatedRoute != null)
				{
					_resultTrack = new Segment();
					for (int i = 0; i < _calculatedRoute.Shape.Length; i++)
					{
						var s = _calculatedRoute.Shape[i];
						_resultTrack.Add(new Trackpoint() { Lat = s.Latitude, Lon = s.Longitude, Alt = s.Elevation ?? 0 });
					}
				}
				return _resultTrack ?? new Segment();
			}
			set { _resultTrack = value; }
		}
		public List<RouteWaypoint> ResultDirectons
		{
			get
			{
				// Built on first access. If building throws, the field is reset to null, so the
				// next access tries again.
				if (_resultDirectons == null)
				{
					_resultDirectons = new List<RouteWaypoint>();
					try
					{
						if (_calculatedRoute != null)
						{
							ILanguageReference reference = new DefaultLanguageReference();
							if (LocalizedStrings.IsGerman)
							{
								reference = new GermanLanguageReference();
							}
							var directions = _calculatedRoute.GenerateInstructions(_routerDbEx.RouterDb, reference);
							int station = 0;
							int idxstation = 0;
							// For each intermediate station (indices 1 to Count-2), a synthetic
							// "intermediatestop" is inserted before the first instruction past
							// that stop's shape index. With 3 stations, only stop 1 gets one.
							// Stops are assumed to line up with _stations by index.
							for (int i = 1; i < _stations.Count - 1; i++)
							{
								int shape = _calculatedRoute.Stops[i].Shape;
								// First throws when no instruction lies after the stop; the catch
								// below then discards the partly filled list.
								var instr = directions.First(x => x.Shape > shape);
								int idx = directions.IndexOf(instr);
								directions.Insert(idx, new Instruction() { Type = "intermediatestop", Shape = shape, Text = "Station" });
							}
							foreach (var instr in directions)
							{
								var points = _calculatedRoute.Shape[instr.Shape];
								var meta = _calculatedRoute.ShapeMeta.FirstOrDefault(s => s.Shape == instr.Shape);
								var attribs = meta.Attributes.ToList();
								RouteWaypoint rwp;
								// Start, stop and intermediate instructions reuse the station
								// objects themselves, so the assignments below change the caller's
								// waypoints in place.
								if (instr.Type == "start")
								{
									station = 0;
									rwp = _stations[station];
								}
								else if (instr.Type == "stop")
								{
									station = _stations.Count - 1;
									rwp = _stations[station];
								}
								else if (instr.Type == "intermediatestop")
								{
									station++;
									rwp = _stations[station];
								}
								else
								{
									// Other instructions become new waypoints at their shape
									// point, with IdParent holding the shape index.
									rwp = new RouteWaypoint() { Lat = points.Latitude, Lon = points.Longitude, Flags = (int)WaypointEDITFlags.Wpt, IdParent = instr.Shape };
								}


								// Distance and time come from the shape meta at the instruction's
								// shape index.
								rwp.TotalMeters = meta.Distance;
								rwp.TotalSeconds = meta.Time;
								rwp.Maneuver = (int)this.GetManeuver(instr);
								rwp.Info = ModifyManeuver(instr.Text);
								_resultDirectons.Add(rwp);
								idxstation++;
							}
						}
						else if (_stations?.Count == 1)
						{
							_resultDirectons.Add(_stations[0]);
						}
					}
					catch (Exception ex)
					{
						_status.Error = ex;
						_resultDirectons = null;
					}

				}
				return _resultDirectons ?? new List<RouteWaypoint>();
			}
			set { _resultDirectons = value; }
		}
		private eManeuver GetManeuver(Instruction instr)
		{
			switch (instr.Type)
			{
				case "start":
					return eManeuver.Start;

				case "intermediatestop":
					return eManeuver.Intermediate;

				case "stop":
					return eManeuver.Destination;

				case "roundabout":
					return eManeuver.RoundAbout;

				case "turn":
					// The half-turn checks must come first, because "slightlyleft" contains "left"
					// and "halb links" contains "links". For example, "Halb Links abbiegen." gives
					// HalfLeft, not Left.
					if (instr.Text.ContainsCaseInvariant("slightlyleft") || instr.Text.ContainsCaseInvariant("halb links"))
					{
						return eManeuver.HalfLeft;
					}
					else if (instr.Text.ContainsCaseInvariant("slightlyright") || instr.Text.ContainsCaseInvariant("halb rechts"))
					{
						return eManeuver.HalfRight;
					}
					else if (instr.Text.ContainsCaseInvariant("left") || instr.Text.ContainsCaseInvariant("links"))
					{
						return eManeuver.Left;
					}
					else if (instr.Text.ContainsCaseInvariant("right") || instr.Text.ContainsCaseInvariant("rechts"))
					{
						return eManeuver.Right;
					}
					else
					{
						return eManeuver.None;
					}
				default:
					return eManeuver.None;
			}
		}
		private string ModifyManeuver(string text)
		{
			if (LocalizedStrings.IsGerman)
			{
				// Replaces English connecting words left inside otherwise translated text, so " on
				// " becomes " auf ".
				return text.Replace(" on ", " auf ").Replace(" direction ", " Richtung ");
			}
			else
			{
				return text;
			}
		}

		public void Dispose()
		{
			// Close has no body, so disposing releases nothing.
			Close();
		}

	}
}
