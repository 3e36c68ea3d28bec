/*
 * Lets the user draw a new route on the active map by clicking. Switching the tool on creates a
 * route, wraps it in a RouteEx, adds it to the map as a mark and opens an info box for it. Each
 * left click then records an undo start, adds a snapped waypoint, re-anchors the rubberband and
 * recalculates the route. Closing the info box switches the tool off. It also removes the mark if
 * its Id is still 0. The button's status follows IsActive on every set.
 */
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Maps;
using QvxAppShared;
using OpenTK.Graphics.OpenGL;
using QvxAppShared.UI;
using QvxAppShared.UI.Controls;
using QvxAppShared.UI.Default;
using QvxAppShared.UI.Xplorer;
using SylaNor.Maps.OTK;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using LanraVia.Localization;

namespace SylaNor.Maps.World.Draw
    {
    public class DrawRoute : IDrawInMap
        {
        DrawManager _manager;
        /// <summary>
        /// The route being drawn. It is replaced on each activation and by the undo callback.
        /// </summary>
        RouteEx _routex;
        StatusButton _button;
        DetailsControl _details;

        bool _isActive;

        public DrawRoute(StatusButton button, DrawManager manager)
            {
            _manager = manager;
            _button = button;
            }

        public string CursorName => EC.DrawRoute;

        public bool IsActive
            {
            get { return _isActive; }
            set
                {
                // Switching off only clears the flag; the map mark and info box are left alone
                // here.
                if (!value)
                    _isActive = false;
                else
                if (value == true)
                    {
                    // Runs when the info box closes. It goes through the setter so the button is
                    // switched off too.
                    Action onclose = () =>
                        {
                        IsActive = false;
                        if (_routex.Mark.Id == 0)
                            QvxApp.MapsManager.Active._mapControlQvm3.RemoveMark(_routex);
                        };

                    // Setting true always builds a fresh route, even if the tool is already
                    // active.
                    var route = new Route()
                        {
                        Name = DbHelper.NewRecord(EnumsConsts.eDatatypes.Route),
                        Profile = new LanraVia.Navi.Profiles.Profile(QvxApp.Settings.Navi.ProfileFlags, QvxApp.Settings.Navi.RouterDb)
                        };

                    _routex = new RouteEx(route, null);
                    QvxApp.MapsManager.Active._mapControlQvm3.AddMark(_routex);

                    _details = QvxApp.XplorerManager.InfoDialogs.NewObject_InfoBox(_routex, null, AppResources.DrawNewRouteHint, typeof(RouteControl), null, onclose);
                    _isActive = true;
                    }
                _button.Status = _isActive ? StatusButton.eStatus.Active : StatusButton.eStatus.Off;
                }
            }

        public async Task<bool> Do(CurrentMouseKeysStatus mouse, Coordinate coo, List<IMarkEx> objects, Rubberband rubberband, Magnet magnet)
            {
            if (IsActive)
                {
                // Returns false when key 27 is reported, so no waypoint is added.
                if (mouse.Key(27))
                    return false;

                if (mouse.state == eMouseStatus.Moving)
                    {
                    // Moving only previews: the rubberband follows the snapped position, and the
                    // route is untouched.
                    var snapped = magnet.MagneticMove(coo, objects);
                    rubberband.set(snapped, WhatsChanging.Position);
                    }
                else
                if (mouse.state == eMouseStatus.LeftDown)
                    {
                    var color4 = ((IMarkStyle) _routex.Mark).Color1.StyleColorToColor4();
                    Action<Selection> onUndo = new Action<Selection>(RestoreRubberband);
                    // Must run before the waypoint is added so the undo state excludes it.
                    QvxApp.UndoManager.MakeStart(_routex, WhatsChanging.Position, onUndo);

                    // After an undo, this adopts the restored RouteEx and anchors the rubberband
                    // at its last waypoint, or clears it if none remain.
                    void RestoreRubberband(Selection selection)
                        {
                        _routex = selection.MarkExFirstItem as RouteEx;
                        var last = _routex.RWPs.LastOrDefault()?.Coordinate;
                        if (last != null)
                            rubberband.Set(color4, last, last);
                        else
                            rubberband.Clear();
                        }

                    var rwp = new RouteWaypoint()
                        {
                        Coordinate = coo
                        };
                    // The waypoint is snapped before it is added, so the route and rubberband use
                    // the snapped coordinate.
                    magnet.SnapWaypoint(rwp);
                    _routex.AddRouteWp(rwp);
                    // Start and end are the same point, so the rubberband restarts from the new
                    // waypoint.
                    rubberband.Set(color4, rwp.Coordinate, rwp.Coordinate);

                    // This awaits recalculation of the whole route, with progress sent to the
                    // manager, before the click counts as handled.
                    await QvxApp.CommandManager.RecalculateRoute(_routex, _manager.ReportProgress, true);

                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// There is nothing to cancel, so this always returns false.
        /// </summary>
        public bool Cancel(List<IMarkEx> objects)
            {
            return false;
            }

        /// <summary>
        /// Nothing to finish: waypoints are committed one click at a time.
        /// </summary>
        public Task Finalize(List<IMarkEx> objects, Rubberband rubberband, Magnet magnet, Coordinate coo)
            {
            return Task.CompletedTask;
            }
        }
    }
