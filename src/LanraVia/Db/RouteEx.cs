/*
 * Wraps a Route mark and its ordered list of route waypoints so that a route can be edited,
 * calculated by a routing engine and written back through a view model. Waypoints load lazily from
 * the view model on first access to RWPs. Most edits save an undo state, change the list and set
 * NeedRecalc, which empties the route summary. The Navi property builds an engine from the profile
 * flags on demand, and changing the profile or router file drops it. On Save the engine's
 * direction list replaces RWPs, and full saves delete the route's stored waypoints and add the
 * current list again.
 */
using LanraVia.Db.Style;
using LanraVia.Geo;
using LanraVia.Localization;
using LanraVia.Navi;
using LanraVia.Navi.Profiles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace LanraVia.Db
{
    //Database Datenklasse
    public class RouteEx : IMarkWithPointsEx, IMarkEx, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Engine cache behind the Navi property; null means the next Navi access builds a new
        /// engine from the current profile.
        /// </summary>
        INavi _navi;
        /// <summary>
        /// Source mark and its view model when the route was built from a navigation target; Save
        /// gives that source flag 2048 and saves it after a calculated route is stored.
        /// </summary>
        IMark _navidestMark;
        ViewModel _navidestVm;

        /// <summary>
        /// Target label, set from the route name by the route constructor and PrepareNavi, and to a
        /// back-route text by GetBackRoute.
        /// </summary>
        public string Destination;

        /// <summary>
        /// Members using this assume Mark is a Route; the constructors set a Route for plain routes
        /// and for route, waypoint and track targets.
        /// </summary>
        private Route _route
            => (Route)Mark;

        public override string ToString()
            => $"RouteEx: {Mark?.Name}";

        public List<RouteWaypoint> RWPs
        {
            get
            {
                // Loaded once. A route with Id 0 has no stored points and a missing view model has
                // nothing to load from, so both start with an empty list; assigning null through
                // the setter makes the next read load again.
                if (_rwps == null)
                {
                    _rwps = (Mark.Id == 0 || Viewmodel == null
                        ? new List<RouteWaypoint>()
                        : Viewmodel.GetRouteWaypoints(_route).ToList());
                }
                return _rwps;
            }
            set { _rwps = value; }
        }

        /// <summary>
        /// A waypoint counts as contained when List.Contains finds it or when an entry has the same
        /// Id and IdParent, so a copy of a stored point also matches.
        /// </summary>
        public bool ContainsRwp(RouteWaypoint rwp) { return RWPs.Contains(rwp) || FindRwp(rwp) != null; }

        /// <summary>
        /// Falls back to matching Id and IdParent; two unsaved points with Id 0 and the same
        /// IdParent match each other, and the first such entry is returned.
        /// </summary>
        public RouteWaypoint FindRwp(RouteWaypoint rwp)
        { if (RWPs.Contains(rwp)) return rwp; return RWPs.Find(r => r.Id == rwp.Id && r.IdParent == rwp.IdParent); }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }

        /// <summary>
        /// Without a view model the route is editable.
        /// </summary>
        public bool IsReadOnly { get { if (Viewmodel == null) return false; return Viewmodel.IsReadOnly; } }

        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Route;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged is raised only when the value actually changes.
        /// </summary>
        public bool Hidden
        { get { return _hidden; } set { if (value != _hidden) { _hidden = value; NotifyPropertyChanged("Hidden"); } } }
        bool _hidden;
        public string Name2 { get; set; }

        /// <summary>
        /// Second callback, invoked after the caller's action each time the engine reports a status
        /// through Calculate.
        /// </summary>
        public Action<NaviStatus> ResultAction2 { get; set; }

        /// <summary>
        /// Set after a successful calculation; Save then does a full save even when called with
        /// false, and clears it at the end.
        /// </summary>
        public bool NeedFullsave { get; set; }

        /// <summary>
        /// Stored inverted in bit 1048576 of Mark.Flags: a clear bit means automatic calculation is
        /// on. Offroad profiles always report true and ignore the setter.
        /// </summary>
        public bool AutoCalcRoute
        {
            get
            {
                return HelperX.IsFlagNotSet(Mark.Flags, 1048576) || Profile.IsOffroad;
            }
            set
            {
                if (Profile.IsOffroad)
                    return;
                // Setting true clears the bit and false sets it; the flags go through a local
                // because a property cannot be passed by ref.
                var flags = Mark.Flags;
                HelperX.FlagSet(ref flags, 1048576, !value);
                Mark.Flags = flags;
            }
        }

        public LanraVia.Maps.MouseHit MouseHit { get; set; }

        /// <summary>
        /// An empty route shows the empty text; a route needing recalculation shows the hint plus
        /// the count of route waypoints instead of the stored summary, e.g. three points and an
        /// empty summary give the hint with a count of three.
        /// </summary>
        public string Summary
        {
            get
            {
                if (RWPs.Count == 0)
                    return AppResources.TextEmpty;

                if (NeedRecalc)
                    return $"{AppResources.RouteNeedRecalc} - {DbHelper.CountRecords(EnumsConsts.eDatatypes.RouteWP, RWPs.Count)}";

                return Mark.Summary;
            }
        }

        public long ID { get; set; }

        /// <summary>
        /// Builds a new one-segment collection from the engine's result track on every read, so
        /// reading it can create the engine through Navi; assigned values are discarded.
        /// </summary>
        public Segments Track
        {
            get
            {
                _track = new Segments() { Navi.ResultTrack };
                if (RWPs.Count > 0)
                {
                    var a = _track.CountPoints;
                }
                return _track;
            }
            set { }
        }
        Segments _track;

        /// <summary>
        /// Null when the route has no points.
        /// </summary>
        public Coordinate Startpoint => RWPs.FirstOrDefault()?.Coordinate;

        /// <summary>
        /// Comes from the engine result track, not from the waypoint coordinates.
        /// </summary>
        public LocationArea BoundingBox => Track.BoundingBox;

        public LocationVector Vector
        { get; set; }
        /// <summary>
        /// Points the vector from the given coordinate to the first waypoint; with no waypoints
        /// Vector keeps its previous value.
        /// </summary>
        public void SetVectorStart(Coordinate coo)
        {
            if (RWPs != null && RWPs.Count > 0)
                Vector = new LocationVector(coo, RWPs[0].Coordinate);
        }

        List<RouteWaypoint> _rwps;

        /// <summary>
        /// When the new route has no database id it gets a random temporary ID; Save sets ID back
        /// to 0 once the route is stored.
        /// </summary>
        public RouteEx()
        {
            Mark = new Route();
            if (Mark.Id == 0)
                ID = DbExtensions.NewRandomID;
        }

        /// <summary>
        /// No waypoints are read here; RWPs loads them on first access if the route already has a
        /// database id and a view model is given.
        /// </summary>
        public RouteEx(Route route, ViewModel viewmodel = null)
        {
            Viewmodel = viewmodel;
            Mark = route;
            Destination = route.Name;
            if (Mark.Id == 0)
                ID = DbExtensions.NewRandomID;
        }

        /// <summary>
        /// Builds a route towards a navigation target. A route target is cloned with its points
        /// read from the target's view model, a waypoint becomes a one-point route, and a track
        /// becomes an offroad follow-track route. Any other datatype leaves Mark null.
        /// </summary>
        public RouteEx(IMark navi_dest, ViewModel dest_viewmodel, int navi_options, string qmrfile)
        {
            _navidestMark = navi_dest;
            _navidestVm = dest_viewmodel;
            var datatype = DbHelper.Datatype(navi_dest);
            if (datatype == EnumsConsts.eDatatypes.Route)
            {
                // Edits go to the clone, not to the target; a profile is only created when the
                // clone has none.
                Mark = navi_dest.Clone;
                if (_route.Profile == null)
                    _route.Profile = new Profile((OptionFlags)navi_options, qmrfile);
                RWPs = dest_viewmodel.GetRouteWaypoints(navi_dest).ToList();
                return;
            }
            if (datatype == EnumsConsts.eDatatypes.Waypoint)
            {
                Mark = new Route() { Name = navi_dest.Name, Profile = new Profile((OptionFlags)navi_options, qmrfile) };
                RWPs = new List<RouteWaypoint>();
                RwpAdd(((Waypoint)navi_dest).ToRwp);
                return;
            }
            if (datatype == EnumsConsts.eDatatypes.Track)
            {
                Mark = new Route() { Name = navi_dest.Name, Profile = new Profile(OptionFlags.EngineOffroad | OptionFlags.VehicleShortest) { MoreOptions = MoreOptionFlags.TempFollowTrack } };
                RWPs = new List<RouteWaypoint>();
                foreach (Trackpoint tp in dest_viewmodel.GetTrackPoints(navi_dest))
                {
                    // Only track points accepted by TracklogResolutionNewPosition with the
                    // argument 60 become waypoints, each with flag 262144.
                    if (Calculations.TracklogResolutionNewPosition(tp.Coordinate, 60))
                        RwpAdd(new RouteWaypoint() { Coordinate = tp.Coordinate, Flags = 262144 });
                }
                // The last kept point becomes a normal station with flags cleared and the track
                // name, so the destination carries that name.
                var last = RWPs.LastOrDefault();
                if (last != null)
                {
                    last.Flags = 0;
                    last.Name = navi_dest.Name;
                }
            }
        }

        /// <summary>
        /// Turns the route into the active navigation route: restyles it, moves it into the
        /// active-routes category, sets flag 4096 on the mark and inserts the current position as
        /// the first waypoint. Each call inserts another point at index 0.
        /// </summary>
        public void PrepareNavi(Waypoint start, ViewModel gpsonline_viewmodel, bool restart, bool hasinternet)
        {
            Viewmodel = gpsonline_viewmodel;
            Destination = Mark.Name;
            var style = (IMarkStyle)Mark;
            style.Color1 = HelperX.Argb2Color(60, 0, 0, 255);
            style.Color2 = 0;
            style.Size1 = 300;
            style.Flagstyle = 2;
            Mark.Name = "Active Route";
            Mark.Visible = true;
            Mark.IdCat = Viewmodel.ActiveRoutesCategorieId;
            Mark.Flags |= 4096;
            var startRwp = start.ToRwp;
            // A restart marks the inserted start with name Restart, size 10 and flag style 2 so it
            // differs from ordinary stations.
            if (restart)
            {
                startRwp.Name = "Restart";
                startRwp.Size1 = 10;
                startRwp.Flagstyle = 2;
            }
            RWPs.Insert(0, startRwp);
            // Without internet an engine that needs it cannot recalculate; if a previous result
            // with more than two directions and track points exists, the summary gets a note and
            // NeedRecalc is left alone, so the old route stays in use. Otherwise NeedRecalc is set
            // so the next calculation includes the new start.
            if (Profile.NeedInternetForRecalc && !hasinternet && !string.IsNullOrEmpty(Mark.Summary))
            {
                if (Navi.ResultDirectons?.Count > 2 && Navi.ResultTrack?.Count > 2)
                {
                    Mark.Summary += " (no internet, can't get start, just go...!)";
                    return;
                }
            }
            NeedRecalc = true;
        }

        #region OldTrackFormatUpgrade

        /// <summary>
        /// Taken from TotalMeters of the last waypoint, so it reflects a calculation that filled
        /// those values; 0 for an empty list.
        /// </summary>
        public double LengthMeter
        {
            get
            {
                if (RWPs == null || PointsCount == 0) return 0;
                return RWPs[PointsCount - 1].TotalMeters;
            }
        }
        public int PointsCount
        {
            get
            {
                if (RWPs == null)
                    return 0;
                return RWPs.Count;
            }
        }

        #endregion

        #region Wegpunkte

        /// <summary>
        /// Appends at the end. An unnamed point gets its 1-based position as a three-digit name,
        /// e.g. with three points the new one becomes 004; Pos 0 means unset and becomes count plus
        /// one. Points are neither renumbered nor saved here.
        /// </summary>
        public void AddRouteWp(RouteWaypoint new_rwp, bool undo = true)
        {
            if (undo)
                Undo.SaveState(this);

            if (string.IsNullOrEmpty(new_rwp.Name))
                new_rwp.Name = (RWPs.Count + 1).ToString("000");

            if (new_rwp.Pos == 0)
                new_rwp.Pos = PointsCount + 1;

            RwpAdd(new_rwp);

            NeedRecalc = true;
        }
        /// <summary>
        /// Matches by Equals rather than by Id. Undo is saved before the coordinate changes; a
        /// point with a database id is saved at once through the view model, others wait for the
        /// next Save.
        /// </summary>
        public bool MoveRouteWp(RouteWaypoint rwp, Coordinate coo)
        {
            foreach (RouteWaypoint rw in RWPs)
            {
                if (rw.Equals(rwp))
                {
                    Undo.SaveState(this);
                    rw.Coordinate = coo;
                    if (rwp.Id != 0)
                        Viewmodel.SavePoint(rwp);
                    NeedRecalc = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Writes a start text into the first waypoint using the compass direction towards the
        /// second point, with walking or driving wording from the profile; a course needs two
        /// points, so shorter lists are left unchanged.
        /// </summary>
        public void SetStartInstruction()
        {
            if (RWPs.Count < 2)
                return;
            var start = RWPs[0];
            var angle = Calculations.CalcCourse(start.Coordinate, RWPs[1].Coordinate);
            string startNavi = Profile.IsWalking ? AppResources.NaviStartWalking : AppResources.NaviStartDriving;
            start.Info = string.Format(startNavi, Units.ToStringCourseWindrose(angle));
            start.Maneuver = (int)eManeuver.Start;
        }


        /// <summary>
        /// Reverses in place and expects at least one point. The new first and last points get
        /// Start and Destination; inner points keep their maneuvers.
        /// </summary>
        public void RevertPoints()
        {
            RWPs.Reverse();
            RWPs.First().Maneuver = (int)eManeuver.Start;
            RWPs.Last().Maneuver = (int)eManeuver.Destination;
            NeedRecalc = true;
        }

        /// <summary>
        /// Runs a separate calculation with the optimize option and the Graphhopper engine flag on
        /// a temporary route holding only the relevant stations. On success the engine's direction
        /// list, filtered to stations again, replaces this route's points, which then need
        /// recalculation with this route's own profile.
        /// </summary>
        public async Task<bool> OptimizeStationOrder(ReportProgressDelegate progress)
        {
            // Flags keep only the VehicleMask bits of the current profile and add the Graphhopper
            // engine flag.
            var newnavi = new RouteEx(new Route() { Profile = new Profile(OptionFlags.NoFlags, "") { MoreOptions = Profile.MoreOptions | MoreOptionFlags.OptionOptimize, Flags = Profile.Flags & OptionFlags.VehicleMask | OptionFlags.EngineGraphhopper } }, null);
            newnavi.RWPs = JustStations(RWPs);

            // Fewer than four stations are rejected with a message through progress.
            if (newnavi.RWPs.Count < 4)
            {
                progress.Invoke("Need at least 4 station", eReportStatus.Done, 0);
                return false;
            }

            var result = await newnavi.CalculateAsync(progress);

            if (result.ResultOk)
            {
                RWPs = JustStations(newnavi.Navi.ResultDirectons);
                NeedRecalc = true;
                progress.Invoke("", eReportStatus.Done, 0);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles dropping a mark at a station index. A waypoint already in this route is removed
        /// and re-added, and deletesource becomes false so the caller keeps it; any other mark is
        /// converted to a new route waypoint and deletesource keeps the value of movepoint.
        /// </summary>
        public bool InsertOrMove(IMark point, int insertindex, bool movepoint, out bool deletesource)
        {
            deletesource = movepoint;
            RouteWaypoint rwp = null;

            if (movepoint)
            {
                var stations = JustStations();

                // if it's from my route, re-insert it
                var rwp2 = point as RouteWaypoint;
                var rwp_inner = rwp2 != null ? stations.Find(r => r.Id == rwp2.Id && r.IdParent == rwp2.IdParent) : null;
                if (rwp_inner != null)
                {
                    var currentindex = stations.IndexOf(rwp_inner);
                    // Removing the point first shifts later stations down by one, so the target
                    // index is reduced. Example: station 1 dropped at index 3 goes to 2; station 2
                    // dropped at index 3 also gives 2, its own place, so false is returned.
                    if (currentindex < insertindex)
                        insertindex--;
                    if (currentindex == insertindex)
                        return false;
                    RWPs.Remove(rwp_inner);
                    // The dropped object is used, not the list entry found by Id; InsertRouteWp
                    // inserts a clone of it, while AddRouteWp appends it as is.
                    rwp = rwp2;
                    deletesource = false;
                }
            }

            //point have to be moved/inserted
            if (rwp == null)
                rwp = DbHelper.CreateRouteWaypoint(point);


            if (rwp != null)
            {
                // Index -1 or past the last station appends, otherwise the point goes before the
                // station at that index. Both calls pass false, so no undo state is saved and
                // nothing is renumbered or stored.
                if (PointsCount == 0 || insertindex == -1 || insertindex >= JustStations().Count)
                    AddRouteWp(rwp, false /* false:no undo*/);
                else
                    InsertNewStation(rwp, insertindex, false);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Station indexes count only relevant points, so the station is mapped to its index in the
        /// full RWPs list and the new point is inserted in front of it; the index must be a valid
        /// station index.
        /// </summary>
        public RouteWaypoint InsertNewStation(RouteWaypoint rwp, int insert_at_station_idx, bool undo = true)
        {
            var stations = JustStations();
            var rwpr = stations[insert_at_station_idx];  // routenwaypoint at point
            var index = RWPs.IndexOf(rwpr);  // index aktuell 
            return InsertRouteWp(rwp, index, undo);
        }

        /// <summary>
        /// Inserts a clone, not the passed object, and returns it so callers can keep working with
        /// the stored instance. With undo on, all points are also renumbered and saved; with undo
        /// off that waits for a later save.
        /// </summary>
        public RouteWaypoint InsertRouteWp(RouteWaypoint rwp, int insert_at, bool undo = true)
        {
            if (undo)
                Undo.SaveState(this);

            RouteWaypoint rwp2 = (RouteWaypoint)rwp.Clone;
            if (insert_at >= PointsCount)
                RwpAdd(rwp2);
            else
                RWPs.Insert(insert_at, rwp2);

            if (undo)
                SaveAndRenumberPoints();

            NeedRecalc = true;
            return rwp2;
        }

        /// <summary>
        /// Moves by a delta on the 1-based Pos, e.g. Pos 2 with delta +1 gives 3 and the point ends
        /// at list index 2. This relies on Pos matching list order, which SaveAndRenumberPoints
        /// restores after each move; targets outside 1..Count are ignored.
        /// </summary>
        public void MovePosition(RouteWaypoint rwp, int delta_pos)
        {
            var newpos = rwp.Pos + delta_pos;
            if (ContainsRwp(rwp) && newpos > 0 && newpos <= RWPs.Count)
            {
                Undo.SaveState(this);
                rwp = FindRwp(rwp);
                RWPs.Remove(rwp);
                RWPs.Insert(newpos - 1, rwp);
                NeedRecalc = true;
                SaveAndRenumberPoints();
            }
        }

        #endregion Wegpunkte        

        #region Undo

        /// <summary>
        /// Created on first use with a reference to this route.
        /// </summary>
        UndoEdit _undoEdit;
        UndoEdit Undo => _undoEdit ?? (_undoEdit = new UndoEdit(this));

        public bool CanUndo
            => Undo.CanUndo;

        /// <summary>
        /// Points are renumbered, saved and marked for recalculation only when a state was actually
        /// restored.
        /// </summary>
        public void UndoLast()
        {
            if (Undo.UndoLast())
            {
                NeedRecalc = true;
                SaveAndRenumberPoints();
            }
        }
        #endregion Undo

        #region Mark_Edit

        /// <summary>
        /// Removes the entry FindRwp returns, which may be another object than the argument.
        /// </summary>
        public bool DeleteRouteWp(RouteWaypoint rwp)
        {
            if (ContainsRwp(rwp))
            {
                Undo.SaveState(this);
                RWPs.Remove(FindRwp(rwp));
                SaveAndRenumberPoints();
                NeedRecalc = true;
                return true;
            }
            return false;
        }
        /// <returns>true if any point deleted</returns>
        public async Task<bool> DeletePoints(Selection selection)
        {
            // Comparing counts before and after shows whether anything was removed; only then are
            // points renumbered, saved and marked for recalculation. No undo state is saved.
            var count = RWPs.Count;
            foreach (var item in selection)
            {
                var rwp = FindRwp(item.Mark as RouteWaypoint);
                if (rwp != null)
                    RWPs.Remove(rwp);
            }

            if (count > RWPs.Count)
            {
                SaveAndRenumberPoints();
                NeedRecalc = true;
                return true;
            }

            return false;
        }
        #endregion       

        #region calculation

        /// <summary>
        /// Blocks overlapping calculations; Save also returns early while it is set.
        /// </summary>
        public bool IsBusyRecalc
        {
            get { return _busy; }
            private set { _busy = value; }
        }
        bool _busy;

        [Obsolete("Use CalculateAsync() in QvX, this is only still used by QVM")]
        public void Calculate(Action<NaviStatus> resultaction, bool async)
        {
            if (IsBusyRecalc)
                return;

            // Runs for each engine report: tracks the busy state from the report and, on an ok
            // result, copies summary and statistics into the route and requests a full save.
            Navi.StatusAction = result =>
            {
                IsBusyRecalc = result.IsBusy;
                if (result.ResultOk)
                {
                    _route.Summary = result.ResultSummary;
                    result.CopyStatistics(_route);
                    NeedFullsave = true;
                }

                resultaction?.Invoke(result);
                ResultAction2?.Invoke(result);
            };

            if (Navi.Status.ResultOk) //route alreay calculated
            {
                resultaction?.Invoke(Navi.Status);  //return calculated
                return;
            }
            // Set before the engine starts; the callback above clears it when a report says the
            // engine is no longer busy.
            IsBusyRecalc = true;

            Navi.CalcRoute(RWPs, Profile);
        }

        /// <summary>
        /// Clears the engine callback so a handler set by Calculate is not called, runs the engine
        /// on the current points and profile, and on success restyles the direction points and
        /// renumbers the stations. A call while busy returns NaviStatus.Empty at once; exceptions
        /// become a status carrying the error, and the busy flag is reset after the try block.
        /// </summary>
        public async Task<NaviStatus> CalculateAsync(ReportProgressDelegate progress, bool quickcalc = false)
        {
            if (IsBusyRecalc)
                return NaviStatus.Empty;

            NaviStatus result = null;
            IsBusyRecalc = true;

            Navi.StatusAction = null;
            try
            {
                var profile = Profile;
                profile.QuickCalc = quickcalc;

                result = await Navi.CalcRouteAsync(RWPs, profile, progress);

                if (result.ResultOk)
                {
                    SymbolsFromManeuver();
                    // RenameStations resets every point's Id to 0 and sets IdParent, so the points
                    // carry no database id until a full save adds them again.
                    RenameStations();

                    _route.Summary = result.ResultSummary;
                    result.CopyStatistics(_route);
                    NeedFullsave = true;

                    progress?.Invoke(result.ResultSummary, eReportStatus.AutoClose10);
                }
                else
                {
                    string msg = result.IsError ? result.Error.Message : "Could not recalc route";
                    progress?.Invoke(msg, eReportStatus.AutoClose10);
                }
            }
            catch (Exception ex)
            {
                result = new NaviStatus() { Error = ex };
                progress?.Invoke("", eReportStatus.Error);
            }
            IsBusyRecalc = false;

            return result;
        }

        /// <summary>
        /// Gives direction points default styles by role, but only points with no style or one of
        /// the four default styles, so user-styled points stay as they are; offroad results are
        /// left alone.
        /// </summary>
        void SymbolsFromManeuver()
        {
            if (Profile.IsOffroad)
                return;

            var directions = Navi.ResultDirectons;
            if (directions.Count == 0)
                return;

            directions.First().Maneuver = (int)eManeuver.Start;
            directions.Last().Maneuver = (int)eManeuver.Destination;

            var startStyle = Style.DefaultStyles.GetDefaultStyle(Style.DefaultStyles.StyleTypes.RouteStartWpStyle);
            var interStyle = Style.DefaultStyles.GetDefaultStyle(Style.DefaultStyles.StyleTypes.RouteWpStyle);
            var interStyle2 = Style.DefaultStyles.GetDefaultStyle(Style.DefaultStyles.StyleTypes.RouteWpStyleGarminShp);
            var destStyle = Style.DefaultStyles.GetDefaultStyle(Style.DefaultStyles.StyleTypes.RouteDestinationWpStyle);

            foreach (var item in directions)
            {
                var rwp = item as RouteWaypoint;
                bool doEmptyStyle = rwp.IsEmpty();
                bool doStartStyle = rwp.IsSame(startStyle);
                bool doInterStyle = rwp.IsSame(interStyle);
                bool doInterStyle2 = rwp.IsSame(interStyle2);
                bool doDestStyle = rwp.IsSame(destStyle);

                if (doEmptyStyle || doStartStyle || doInterStyle || doDestStyle || doInterStyle2)
                {
                    if (item.Maneuver == (int)eManeuver.Start)
                    {
                        startStyle.CopyStyleToMark(item);
                    }
                    else if (item.Maneuver == (int)eManeuver.Destination)
                    {
                        destStyle.CopyStyleToMark(item);
                    }
                    else if (item.Maneuver == (int)eManeuver.Intermediate || item.Flags == 0)
                    {
                        if (item.IsIntermediatePoint)
                            interStyle2.CopyStyleToMark(item);
                        else
                            interStyle.CopyStyleToMark(item);
                    }
                    else
                    {
                        interStyle.CopyStyleToMark(item);
                        item.Symbol = ManeuverSymbols.GetSymbol((eManeuver)item.Maneuver);
                    }
                }
            }
        }

        /// <summary>
        /// Sets Pos to 1..n in list order. Names that are empty, end in 000 or are plain integers
        /// are replaced by the new position, e.g. a point named 7 at position 3 becomes 003, while
        /// a named stop keeps its name. Every point gets this route as parent and Id 0.
        /// </summary>
        void RenameStations()
        {
            int count = 0;
            foreach (var rwp in RWPs)
            {
                rwp.Pos = ++count;
                int val;
                if (string.IsNullOrEmpty(rwp.Name) || rwp.Name.EndsWith("000") || int.TryParse(rwp.Name, out val))
                    rwp.Name = rwp.Pos.ToString("000");

                rwp.IdParent = Mark.Id;
                rwp.Id = 0;
            }
        }

        #endregion

        #region NaviObject

        /// <summary>
        /// Only a profile that differs by EqualsFull replaces the current one; the route then needs
        /// recalculation and the next Navi access builds an engine for the new settings.
        /// </summary>
        public Profile Profile
        {
            get { return _route.Profile; }
            set
            {
                if (_route.Profile?.EqualsFull(value) != true)
                {
                    _route.Profile = value;
                    NeedRecalc = true;
                    Navi = null;  //new profile, new engine
                }
            }
        }

        /// <summary>
        /// Router file kept in the profile; the setter does nothing while the route has no profile
        /// and writes the changed profile back to the route.
        /// </summary>
        public string QmrFile
        {
            get { return _route.Profile?.RouterDb; }
            set
            {
                if (_route.Profile != null && _route.Profile.RouterDb != value)
                {
                    var p = _route.Profile;
                    p.RouterDb = value;
                    _route.Profile = p;

                    NeedRecalc = true;
                    Navi = null;  //new qmr, new engine...
                }
            }
        }

        /// <summary>
        /// Built lazily from the first matching engine flag, with offroad checked first. With no
        /// matching flag it stays NaviNone; a route without a profile gets the default one. The
        /// engine is given the current RWPs list.
        /// </summary>
        public INavi Navi
        {
            get
            {
                if (_navi == null)
                {
                    _navi = new NaviNone();
                    if (_route.Profile == null)
                        _route.Profile = Profile.NoProfile;
                    try
                    {
                        if (Profile.IsOffroad)
                            _navi = new NaviOffroad((Route)Mark, RWPs);
                        else if (Profile.HasFlag(OptionFlags.EngineOnroadGoogle))
                            _navi = new NaviGoogle((Route)Mark, RWPs);
                        else if (Profile.HasFlag(OptionFlags.EngineGraphhopper))
                            _navi = new NaviGraphhopper((Route)Mark, RWPs);
                        else if (Profile.HasFlag(OptionFlags.EngineOnroadBing))
                            _navi = new NaviBing((Route)Mark, RWPs);
                        else if (Profile.HasFlag(OptionFlags.EngineOSRM))
                            _navi = new NaviOsrm((Route)Mark, RWPs);
                        else if (Profile.HasFlag(OptionFlags.EngineOnroadQMR))
                            _navi = PlatformDependant.CreateQmrNavi(QmrFile, (Route)Mark, RWPs);
                        else if (Profile.HasFlag(OptionFlags.EngineOnroadMicrosoft))
                            _navi = PlatformDependant.CreateHereNavi((Route)Mark, RWPs);
                        else if (Profile.HasFlag(OptionFlags.EngineOnroadTelogis))
                            _navi = PlatformDependant.CreateTelogisNavi((Route)Mark, RWPs);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                return _navi;
            }
            set { _navi = value; }
        }

        /// <summary>
        /// Assigning the offroad profile drops the engine; Calculate then runs without a callback,
        /// so results reach only ResultAction2.
        /// </summary>
        public void ApplyAndCalcOffroadProfile()
        {
            Profile = Profile.CreateOffroadProfile;
            Calculate(null, false);
        }

        #endregion NaviObject

        #region savetodb

        /// <summary>
        /// Does nothing while calculating or without a view model or category. If the engine
        /// produced directions they replace RWPs and the track is stored as a blob; a changed point
        /// count forces a full save. The mark is saved first so a new route gets its Id, and points
        /// are rewritten only on a full save once that Id exists.
        /// </summary>
        public void Save(bool full_save)
        {
            if (IsBusyRecalc)
                return;  //dont save while it's busy
            if (Viewmodel == null || Mark.IdCat == 0)
            {   //please save via viewmodel..
                return;
            }

            if (NeedFullsave)
                full_save = true;

            if (_navi != null && _navi.GetType() != typeof(NaviNone) && Navi.ResultDirectons != null && Navi.ResultDirectons.Count > 0)
            {
                if (!full_save)
                    if (RWPs.Count != Navi.ResultDirectons.Count)
                        full_save = true;

                // After this RWPs and the engine's direction list are the same list object.
                RWPs = Navi.ResultDirectons;

                (Mark as Route).Navitrack = Navi.ResultTrack.ToBlob();

                if (_navidestMark != null && _navidestVm != null)
                {
                    _navidestMark.Flags |= 2048;
                    _navidestMark.Modified = DateTime.Now.ToUniversalTime();
                    _navidestVm.SetDefaultCategorieIfNull(_navidestMark);
                    _navidestVm.SaveMark(_navidestMark);
                }
            }

            _undoEdit = null;        //clear all undos with saving
            Mark.Id = Viewmodel.SaveMark(Mark);
            if (full_save && Mark.Id != 0)
                SaveAndRenumberPoints();

            // A stored route no longer needs the temporary random ID.
            if (ID != 0)
                ID = 0;

            NeedFullsave = false;
        }

        /// <summary>
        /// Deleting before adding keeps the store in step with list order; a route without database
        /// id only gets the in-memory renumbering.
        /// </summary>
        void SaveAndRenumberPoints()
        {
            if (Mark.Id != 0)
                Viewmodel.DeleteRouteWaypoints(Mark.Id, DeleteMode.Delete);   //delete first
            RenameStations();
            if (Mark.Id != 0)
                Viewmodel.SavePointsAdd(RWPs);  //save for every mark
        }

        /// <summary>
        /// Takes the Pos of a result track point minus one; on onroad profiles it instead counts
        /// direction entries with Flags 0 from index 1 up to that value.
        /// </summary>
        public int GetStation_old_notused(int point_idx)
        {
            int ret = Navi.ResultTrack[point_idx].Pos - 1;
            if (Profile.IsOnroad)
            {
                int current = ret;
                ret = 0;
                for (int i = 1; i < current; i++)  // always first / count 0 !
                    if (Navi.ResultDirectons[i].Flags == 0)
                        ret++;
            }
            return ret;
        }
        #endregion savesave

        /// <summary>
        /// Stations are the points whose IsRelevant is true; station indexes in InsertOrMove and
        /// InsertNewStation count only these.
        /// </summary>
        public List<RouteWaypoint> JustStations()
        {
            return JustStations(RWPs);
        }
        public static List<RouteWaypoint> JustStations(List<RouteWaypoint> rwps)
        {
            return rwps.Where(rwp => rwp.IsRelevant).ToList();
        }

        /// <summary>
        /// Clones the mark and each waypoint into a new RouteEx with the same view model and tour
        /// planner; the engine is not copied, so the clone builds its own on first use.
        /// </summary>
        public IMarkEx Clone
        {
            get
            {
                var newrwps = new RouteEx(Mark.Clone as Route, Viewmodel);
                newrwps.RWPs = new List<RouteWaypoint>();
                newrwps.TourPlanner = TourPlanner;
                foreach (var rwp in RWPs)
                    newrwps.RwpAdd(rwp.Clone as RouteWaypoint);
                return newrwps;
            }
        }

        /// <summary>
        /// Appends without undo, naming or recalculation; callers handle those.
        /// </summary>
        internal void RwpAdd(RouteWaypoint rwp)
        {
            RWPs.Add(rwp);
        }

        #region Property_Changed

        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Property Changed

        public ITourPlanner TourPlanner { get; set; }

        /// <summary>
        /// Builds a reroute: index 0 is skipped and only relevant points whose Pos is beyond the
        /// last one passed are copied, e.g. with Pos 1..5 and 2 passed, points 3, 4 and 5. The
        /// first start seen is kept in _startPoint and handed on, so repeated reroutes keep the
        /// original start.
        /// </summary>
        public RouteEx GetRecalcRoute()
        {
            var recalc = new RouteEx((Route)Mark.Clone, null);
            recalc.RWPs = new List<RouteWaypoint>();

            for (int i = 1; i < PointsCount; i++)
            {
                if (RWPs[i].Pos > Navi.Status.LastRwpPosPassed && RWPs[i].IsRelevant)
                {
                    recalc.RwpAdd(RWPs[i].Clone as RouteWaypoint);
                }
            }
            if (_startPoint == null)
                _startPoint = RWPs.FirstOrDefault();

            recalc._startPoint = _startPoint.Clone as RouteWaypoint;

            recalc.NeedRecalc = true;

            return recalc;
        }

        /// <summary>
        /// Original start of the navigation, carried on by GetRecalcRoute and used by GetBackRoute.
        /// </summary>
        RouteWaypoint _startPoint;

        [Obsolete("only used qvm, use CloneReverted instead")]
        public RouteEx GetBackRoute(bool useall)
        {
            // With useall all points are copied and reversed; otherwise the back route holds only
            // the original start. The destination text uses the first point's name before
            // reversing, i.e. the current start.
            var back = new RouteEx((Route)Mark.Clone, null);
            back.RWPs = new List<RouteWaypoint>();
            if (useall)
            {
                //copy the exact route:
                for (int i = 0; i < PointsCount; i++)
                {
                    back.RwpAdd(RWPs[i].Clone as RouteWaypoint);
                }
            }
            else
            {
                //just a simple reversion:
                if (_startPoint == null) _startPoint = RWPs[0];
                back.RwpAdd(_startPoint.Clone as RouteWaypoint);
            }
            if (back.RWPs.Count > 0)
            {
                back.Destination = string.Format(AppResources.NaviRouteBack, back.RWPs[0].Name);
                back.RWPs.Reverse();
            }
            return back;
        }

        /// <summary>
        /// Reverses a clone, so this route stays unchanged.
        /// </summary>
        public RouteEx CloneReverted()
        {
            var back = Clone as RouteEx;
            back.RevertPoints();
            return back;
        }

        #region IMarkWithPointsEx

        /// <summary>
        /// Setting true clears the summary, so the getter reports true whenever points exist. A true
        /// value with a view model also marks the engine result as not ok, which makes Calculate run
        /// the engine again instead of returning the old status.
        /// </summary>
        public bool NeedRecalc
        {
            get { return PointsCount > 0 && string.IsNullOrEmpty(Mark.Summary); }
            set
            {
                if (value)
                    Mark.Summary = string.Empty;  //force recalc
                if (value && Viewmodel != null)
                    Navi.Status.ResultOk = false;
            }
        }

        /// <summary>
        /// Straight-line distance from first to last point, ignoring points in between; 0 with
        /// fewer than two points.
        /// </summary>
        public int LengthQuickMeter
        {
            get
            {
                if (RWPs.Count >= 2)
                    return (int)Calculations.CalcDistanceMeter(RWPs[0].Coordinate, RWPs[RWPs.Count - 1].Coordinate);

                return 0;
            }
        }
        /// <summary>
        /// Appends without saving undo state.
        /// </summary>
        public void AddPoint(IMarkPoint point)
        {
            AddRouteWp(point as RouteWaypoint, false);
        }

        public void RemovePoint(IMarkPoint point)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Clears only the list in memory; stored waypoints stay until a full save rewrites them.
        /// </summary>
        public void ClearPoints()
        {
            RWPs.Clear();
            NeedRecalc = true;
        }

        public int CountPoints()
        {
            if (RWPs != null)
                return RWPs.Count;
            return 0;
        }

        #endregion
    }
}
