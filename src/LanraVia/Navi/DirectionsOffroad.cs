/*
 * Drives off-road guidance toward a list of route waypoints from successive GPS fixes. Each
 * NewLocation call runs NextCalc, which uses one of two strategies picked in the constructor to
 * advance or re-pick NextManeuverIndex. NextCalc then derives the distance, bearing, remaining
 * distance and time to that waypoint. NewLocation turns those values into a compass symbol and
 * display texts. All results are written into the shared NaviStatus object passed in at
 * construction. Dist2Route also keeps its own closest-approach distance in d_meter_last between
 * calls.
 */
using LanraVia.Db;
using LanraVia.Geo;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Navi
    {
    public class DirectionsOffroad : IDirections
        {
        /// <summary>
        /// Waypoints to visit in order; NextManeuverIndex in _status is an index into this list.
        /// </summary>
        List<RouteWaypoint> _maneuvers;
        NaviStatus _status;


        /// <summary>
        /// Strategy signature: it inspects the position and may move next_point forward or
        /// elsewhere in place.
        /// </summary>
        delegate void DistCalcDelegate(Coordinate curpos, ref int next_point);
        DistCalcDelegate _distCalcProc;

        /// <summary>
        /// When false, Dist2Route may skip a waypoint the user is moving away from once they are
        /// close to the following leg.
        /// </summary>
        bool assi_gpsonline_mustreachrwp;
        /// <summary>
        /// Radius in meters within which a waypoint counts as reached.
        /// </summary>
        float assi_gpsonline_arrivalrwp = 50f;
        /// <summary>
        /// Smallest distance to the current target seen since the target last changed; reset to
        /// double.MaxValue whenever Dist2Route changes the target.
        /// </summary>
        double d_meter_last = double.MaxValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DirectionsOffroad(List<RouteWaypoint> maneuvers, bool followtrack, double totaldistmeter, NaviStatus status)
            {
            _maneuvers = maneuvers;
            _status = status;
            _status.OffroadNavi = true;
            _status.TotalDistMeter = totaldistmeter;

            // followtrack selects nearest-point tracking along a dense point list; otherwise
            // waypoint-by-waypoint approach detection is used.
            if (followtrack)
                _distCalcProc = new DistCalcDelegate(this.Dist2Track);
            else
                _distCalcProc = new DistCalcDelegate(this.Dist2Route);
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewLocation(Coordinate newlocation)
            {
            // With no waypoint list, nothing is computed and the status is left as it was.
            if (_maneuvers == null)
                return;

            NextCalc(newlocation);

            if (_status.Arrived)
                {
                _status.Symbol = eManeuver.Destination;
                _status.SymbolRotation = 0;
                }
            else
                {
                // Rotation is the bearing to the target minus the current course, so the symbol
                // turns relative to the direction of travel.
                _status.SymbolRotation = _status.NextBearingDegree - newlocation.Course;

                double diff = Calculations.CalcAngleBetween(_status.NextBearingDegree, newlocation.Course);

                // Colour grades how well the course matches the bearing: an angle of 15 from
                // CalcAngleBetween gives green, 50 gives yellow, and 120 gives red.
                if (diff < 20)
                    _status.Symbol = eManeuver.CompassGreen;
                else if (diff < 80)
                    _status.Symbol = eManeuver.CompassYellow;
                else
                    _status.Symbol = eManeuver.CompassRed;
                }

            _status.NextInfo1 = Units.ToStringSpeed(newlocation.Speed, false, false);
            _status.NextInfo2 = Units.ToStringDist(_status.NextDistMeter, false, true, false, false);
            _status.NextInfo3 = Units.ToStringCourse(_status.NextBearingDegree);
            // A waypoint name takes priority; a fallback text is built only when the name is null
            // or empty.
            _status.NextDirectionText = _maneuvers[_status.NextManeuverIndex].Name;

            if (string.IsNullOrEmpty(_status.NextDirectionText))
                {
                if (_status.Arrived)
                    _status.NextDirectionText = "Arrival at destination";
                else
                    _status.NextDirectionText = "next " + _status.NextManeuverIndex + ", alt " + Units.ToStringAlt(newlocation.Altitude, false);
                }

            _status.DestArrivalText = string.Empty;

            // The destination line is blank when the destination is no farther than the next
            // waypoint.
            if (_status.DestDistMeter > _status.NextDistMeter)
                _status.DestDistanceText = "Dest: " + Units.ToStringDist(_status.DestDistMeter, false, true, false, false);
            else
                _status.DestDistanceText = string.Empty;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NextCalc(Coordinate mposcoo)
            {
            int last = _status.NextManeuverIndex;

            // The index is passed by ref straight into the status field, so the strategy updates
            // NextManeuverIndex in place.
            _distCalcProc(mposcoo, ref _status.NextManeuverIndex);

            _status.NextDistMeter = Calculations.CalcDistanceMeter(mposcoo, _maneuvers[_status.NextManeuverIndex].Coordinate);
            _status.NextBearingDegree = Calculations.CalcCourse(mposcoo, _maneuvers[_status.NextManeuverIndex].Coordinate);
            // Remaining distance is route length minus the waypoint's cumulative meters plus the
            // distance to it. For example, 10000 − 4000 + 300 = 6300 m.
            _status.DestDistMeter = _status.TotalDistMeter - _maneuvers[_status.NextManeuverIndex].TotalMeters + _status.NextDistMeter;

            // Speed is divided by 3.6 as km/h to m/s: 540 m at 36 km/h is 540 / 10 = 54 s. At 1
            // km/h or less, a fixed 60 s is used.
            if (mposcoo.Speed > 1)
                _status.NextSeconds = (int)(_status.NextDistMeter / (mposcoo.Speed / 3.6));
            else
                _status.NextSeconds = 60;

            // Only a forward step records the Pos of the waypoint just before the new target; a
            // backward re-pick leaves LastRwpPosPassed unchanged.
            if (last < _status.NextManeuverIndex)
                _status.LastRwpPosPassed = _maneuvers[_status.NextManeuverIndex - 1].Pos;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dist2Track(Coordinate curpos, ref int next_point)
            {
            int last = _maneuvers.Count - 1;

            // On the last point, arrival is judged from NextDistMeter stored by the previous
            // NextCalc, since this runs before that value is refreshed.
            if (next_point == last)
                {
                _status.Arrived = _status.NextDistMeter < assi_gpsonline_arrivalrwp;
                }
            else
                {
                // The search window starts three points behind the target and spans ten more. For
                // example, a target of 20 gives 17..27, with both ends passed through
                // HelperX.Clip.
                int safetym = next_point - 3;

                HelperX.Clip(ref safetym, 0, last);

                int safetyp = safetym + 10;

                HelperX.Clip(ref safetyp, 0, last);

                int nidx;

                // The first pass uses the window. If no point is within 150 m and the window does
                // not reach the end, the whole list is scanned once, and then the loop stops.
                while (true)
                    {
                    nidx = -1;

                    bool inr = false;
                    double mindist = double.MaxValue;
                    double dist = 0;

                    for (int i = safetym; i <= safetyp; i++)
                        {
                        dist = Calculations.CalcDistanceMeter(_maneuvers[i].Coordinate, curpos);

                        if (dist < mindist)
                            {
                            mindist = dist;
                            nidx = i;
                            }

                        if (dist < 150)
                            inr = true;

                        // Once some point is within 150 m, the scan stops at the first point more
                        // than 2000 m away, since later points are taken to lie farther along.
                        if (inr && dist > 2000)
                            break;
                        }

                    if (inr || safetyp >= last)
                        break;

                    safetym = 0;
                    safetyp = last;
                    }

                // The target is set two points past the nearest one. For example, nearest 17 gives
                // target 19, so guidance aims ahead rather than at the point being passed.
                next_point = nidx + 2;

                HelperX.Clip(ref next_point, 0, last);
                }
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dist2Route(Coordinate curpos, ref int next_point)
            {
            // The distance to the current target is checked against the arrival radius and
            // compared with the closest distance seen so far.
            double dist_to_current = Calculations.CalcDistanceMeter(_maneuvers[next_point].Coordinate, curpos);
            bool arrived = dist_to_current < assi_gpsonline_arrivalrwp;
            bool is_last = next_point == _maneuvers.Count - 1;

            // While still approaching, the closest distance is updated. The target advances only
            // at under 5 m, or arrival is set on the last waypoint within the arrival radius.
            // Every path in this branch returns.
            if (dist_to_current <= d_meter_last)
                {
                d_meter_last = dist_to_current;

                if ((arrived) && (is_last))
                    {
                    _status.Arrived = true;
                    return;
                    }
                else if (dist_to_current < 5)
                    {
                    next_point++;
                    d_meter_last = double.MaxValue;
                    return;
                    }

                return;
                }
            else
                {
                // Moving away while inside the arrival radius means the waypoint was passed, so
                // the target advances unless it is the last one.
                if (arrived)
                    {
                    if (!is_last)
                        {
                        next_point++;
                        d_meter_last = double.MaxValue;
                        }

                    return;
                    }
                else if ((!is_last) && (!assi_gpsonline_mustreachrwp))
                    {
                    int pointpos = 0;
                    double dist_line;
                    double ppline = _maneuvers[next_point].Coordinate.Latitude;
                    double ltline = _maneuvers[next_point].Coordinate.Longitude;

                    dist_line = Calculations.CalcDistancePointLine(
                        _maneuvers[next_point].Coordinate.Latitude,
                        _maneuvers[next_point].Coordinate.Longitude,
                        _maneuvers[next_point + 1].Coordinate.Latitude,
                        _maneuvers[next_point + 1].Coordinate.Longitude,
                        curpos.Latitude, curpos.Longitude, ref pointpos, ref ppline, ref ltline);

                    // The target is skipped when CalcDistancePointLine reports pointpos 0 and the
                    // user is under a third of the target distance from the next leg. For example,
                    // 80 m from the leg against 300 m to the waypoint gives 80 < 100, so the
                    // target is skipped.
                    if ((pointpos == 0) && (dist_line < dist_to_current / 3))
                        {
                        next_point++;
                        d_meter_last = double.MaxValue;
                        return;
                        }
                    }
                }

            // Otherwise the target is re-picked as the nearest waypoint in the whole list, even if
            // it lies behind, and the approach tracking starts over.
            double minima = double.MaxValue;

            for (int i = 0; i < _maneuvers.Count; i++)
                {
                double dist = Calculations.CalcDistanceMeter(_maneuvers[i].Coordinate, curpos);

                if (dist < minima)
                    {
                    minima = dist;
                    next_point = i;
                    }
                }

            d_meter_last = double.MaxValue;
            }
        }
    }
