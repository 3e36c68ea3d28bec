/*
 * Drives turn-by-turn guidance along a dense track Segment whose points map to route maneuvers.
 * The constructor prepares the track's distances, courses, index mapping and times. Each
 * NewLocation call then runs NextCalc, which calls dist2track_nav to snap the fix to a track
 * segment and derives the current maneuver plus the distances and times to it and to the
 * destination. NewLocation then handles speech announcements, autozoom and display texts. Results
 * go into the shared NaviStatus. The bs_* flags there keep each announcement kind from repeating
 * until SayitNow is set or the flags are changed elsewhere.
 */
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace LanraVia.Navi
    {
    public class DirectionsOnroad : IDirections
        {
        /// <summary>
        /// Dense track points; each carries cumulative TotalMeters and TotalSeconds that the
        /// distance and time arithmetic subtracts.
        /// </summary>
        Segment _track;

        List<RouteWaypoint> _maneuvers;
        NaviStatus _status;

        bool _hasTime;

        /// <summary>
        /// Maneuver currently announced. It is null until the first NextCalc, which always assigns
        /// it before NewLocation reads it.
        /// </summary>
        RouteWaypoint _currentManeuver;

        /// <summary>
        /// Maneuver index at which the autozoom area was fixed, so the area is released only after
        /// a later maneuver is reached.
        /// </summary>
        int autozoommanoeverindex = 0;

        /// <summary>
        /// Distance in meters beyond which the position counts as off the route.
        /// </summary>
        float assi_gpsonline_offroutemeter = 150f;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DirectionsOnroad(Segment track, List<RouteWaypoint> maneuvers, NaviStatus status)
            {
            _maneuvers = maneuvers;

            _track = track;
            // These three recalculations run before the track's times are read below. The track
            // must be non-empty, because its last point is indexed.
            _track.RecalcDistanceCourse();
            _track.RecalcTrpIdx2RwpIdx(_maneuvers);
            _track.RecalcTimes(_maneuvers);

            _status = status;
            _status.OffroadNavi = false;

            // Arrival-time estimates are produced only when the prepared track has a positive
            // total time at its last point.
            _hasTime = _track[_track.Count - 1].TotalSeconds > 0;

            if (_maneuvers != null && _maneuvers.Count > 0)
                {
                // Totals come from the last maneuver's cumulative values; with a null or empty
                // list they keep their earlier values.
                _status.TotalDistMeter = _maneuvers[_maneuvers.Count - 1].TotalMeters;
                _status.TotalSeconds = _maneuvers[_maneuvers.Count - 1].TotalSeconds;
                }
            }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewLocation(Coordinate newlocation)
            {
            NextCalc(newlocation);

            if (!_status.DontTalk)
                SetAnweisungSpeech((float)newlocation.Speed);

            // A fixed zoom of 18 applies within 90 m of the maneuver below a speed of 50;
            // otherwise 0 is stored.
            if (_status.NextDistMeter < 90 && newlocation.Speed < 50)
                _status.Autozoom = (float)18;
            else
                _status.Autozoom = (float)0;

            // Under 10 s from a maneuver, the zoom area is set once to twice the distance with a
            // 150 minimum. For example, 40 m gives 150 and 120 m gives 240.
            if (_status.NextSeconds < 10)
                {
                if (_status.AutozoomAreaWidth == 0)
                    {
                    _status.AutozoomAreaWidth = Math.Max(_status.NextDistMeter * 2, 150);
                    autozoommanoeverindex = _status.NextManeuverIndex;
                    }
                }
            else if (newlocation.Speed > 5 && _status.NextManeuverIndex > autozoommanoeverindex || _status.LostRoute)
                _status.AutozoomAreaWidth = 0;

            _status.Symbol = (eManeuver)_currentManeuver.Maneuver;
            _status.NextDirectionText = _currentManeuver.Info;
            _status.NextInfo1 = Units.ToStringSpeed(newlocation.Speed, false, false);
            _status.NextInfo2 = Units.ToStringDuration(_status.NextSeconds);
            _status.NextInfo3 = Units.ToStringDist(_status.NextDistMeter, false, true, false, false);

            if (_status.DestDistMeter > _status.NextDistMeter)
                _status.DestDistanceText = AppResources.NaviTextDest + " " + Units.ToStringDist(_status.DestDistMeter, false, true, false, false);
            else
                _status.DestDistanceText = string.Empty;

            if (_status.DestSeconds > 0)
                {
                // Arrival clock time is the local time now plus the remaining seconds, formatted
                // as hours and minutes.
                DateTime dt = DateTime.Now + TimeSpan.FromSeconds(_status.DestSeconds);

                _status.DestArrivalText = string.Format(AppResources.NaviTextArrival, Units.ToStringDuration(_status.DestSeconds), dt.ToString("HH:mm"));
                }
            else
                {
                _status.DestArrivalText = string.Empty;
                }
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NextCalc(Coordinate mposcoo)
            {
            // ---- calc next track-point
            bool veryfirstpoint = false;

            // Track matching stops once arrived, so NextTrpIndex stays where it was.
            if (!_status.Arrived)
                dist2track_nav(mposcoo, ref veryfirstpoint);

            // ---- calc current route-point (route-manoeuvre)
            int rwp_next = _track.GetNextRwpIdx(_status.NextTrpIndex);

            // The maneuver index derived from the track point is passed through HelperX.Clip with
            // bounds 0 and the last maneuver before it is used to index _maneuvers.
            HelperX.Clip(ref rwp_next, 0, _maneuvers.Count - 1);

            // Snapping to the very first track point restarts guidance at maneuver 0.
            if (veryfirstpoint)
                {
                _status.Clear();
                _status.NextManeuverIndex = 0;
                _status.LastRwpPosPassed = 0;
                _currentManeuver = _maneuvers[0];
                }
            else if ((_status.NextManeuverIndex != rwp_next) || (_currentManeuver == null))
                {
                if (_currentManeuver != null && _currentManeuver.Pos > 0)
                    _status.LastRwpPosPassed = _currentManeuver.Pos;

                _status.Clear();
                _status.NextManeuverIndex = rwp_next;
                _currentManeuver = _maneuvers[rwp_next];
                }

            double dist2next = Calculations.CalcDistanceMeter(new Coordinate(_track[_status.NextTrpIndex].Lat, _track[_status.NextTrpIndex].Lon), mposcoo);

            // The distance to the maneuver is the gap in cumulative meters plus the distance to
            // the matched point. For example, 1200 − 900 + 40 = 340 m.
            _status.NextDistMeter = _currentManeuver.TotalMeters - _track[_status.NextTrpIndex].TotalMeters + dist2next;
            _status.DestDistMeter = _status.TotalDistMeter - _track[_status.NextTrpIndex].TotalMeters + dist2next;

            // The speed-based estimate needs speed over 1 and a matched point past the track
            // start; otherwise 60 s is used. At 36 km/h, 340 m gives 34 s.
            if (mposcoo.Speed > 1 && _track[_status.NextTrpIndex].TotalMeters > 0)
                _status.NextSeconds = (int)(_status.NextDistMeter / (mposcoo.Speed / 3.6));
            else
                _status.NextSeconds = 60;

            if (_hasTime)
                {
                _status.DestSeconds = _status.TotalSeconds - _track[_status.NextTrpIndex].TotalSeconds;

                // If TimeSpan.FromSeconds throws for the computed value, the remaining seconds
                // fall back to 0, so later formatting never sees that value.
                try
                    {
                    TimeSpan.FromSeconds(_status.DestSeconds);
                    }
                catch (Exception)
                    {
                    _status.DestSeconds = 0;
                    }
                }
            else
                {
                _status.DestSeconds = 0;
                }

            // Arrival needs the destination maneuver and under 100 m remaining, and it then stops
            // further track matching.
            if (_currentManeuver.Maneuver == (int)eManeuver.Destination && _status.DestDistMeter < 100)
                _status.Arrived = true;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dist2track_nav(Coordinate curpos, ref bool isveryfirst)
            {
            int tracklast = _track.Count - 1;
            // The search window runs from one point behind the current track point and spans ten
            // more, passed through HelperX.Clip with the track bounds.
            int safetym = _status.NextTrpIndex - 1;

            HelperX.Clip(ref safetym, 0, tracklast);

            int safetyp = safetym + 10;

            HelperX.Clip(ref safetyp, 0, tracklast);

            int tp = -1;
            bool tpinrange = false;

            // The whole track is rescanned only when nothing in the window is within the off-route
            // distance and the window does not already reach the end.
            while (true)
                {
                tp = -1;

                tpinrange = false;
                double mindist = double.MaxValue;
                double dist = 0;

                for (int i = safetym; i <= safetyp; i++)
                    {
                    dist = Calculations.CalcDistanceMeter(new Coordinate(_track[i].Lat, _track[i].Lon), curpos);

                    if (dist < mindist)
                        {
                        mindist = dist;
                        tp = i;
                        }

                    if (dist < assi_gpsonline_offroutemeter)
                        tpinrange = true;

                    // Once a point is in range, the scan stops at the first point more than 2000 m
                    // away.
                    if (tpinrange && dist > 2000)
                        break;
                    }

                if (tpinrange)
                    break;

                if (safetyp >= tracklast)
                    break;

                safetym = 0;
                safetyp = tracklast;
                }

            // Being nearest to point 0 while in range marks the very first point, which NextCalc
            // uses to restart at maneuver 0.
            if (tpinrange && tp == 0)
                {
                _status.NextTrpIndex = 0;
                isveryfirst = true;
                return;
                }

            // Candidate segments span two points either side of both the nearest point and the
            // previous one. For example, tp 15 and previous 12 give 10..17.
            int nm = Math.Min(tp, _status.NextTrpIndex) - (2 * 1);
            int np = Math.Max(tp, _status.NextTrpIndex) + (2 * 1);

            // The lower bound is at least 1, because each segment runs from point segi-1 to segi.
            if (nm < 1)
                nm = 1;

            if (np > tracklast)
                np = tracklast;

            // A range of one point leaves no segment to test, so the route counts as lost.
            if (nm == np)
                {
                _status.LostRoute = true;
                return;
                }

            int npos = -1;
            double npd = double.MaxValue;
            Coordinate npp = null;

            for (int segi = nm; segi <= np; segi++)
                {
                int pospp = 0;
                double sd = Calculations.CalcDistancePointLine(_track[segi - 1].Coordinate, _track[segi].Coordinate,
                                                               curpos, ref pospp, ref npp);

                // Only segments where CalcDistancePointLine reports pospp 0 compete; the winner's
                // end point becomes the next track point.
                if ((pospp == 0) && (sd < npd))
                    {
                    npos = segi;
                    npd = sd;
                    }
                }

            // If no segment qualified, the nearest single track point in the same range is used
            // instead.
            if (npd == double.MaxValue)
                for (int i = nm; i <= np; i++)
                    {
                    double dist = Calculations.CalcDistanceMeter(_track[i].Coordinate, curpos);

                    if (dist < npd)
                        {
                        npos = i;
                        npd = dist;
                        }
                    }

            // When the best distance exceeds 150 m, the route counts as lost. The course and
            // distance back are stored, and NextTrpIndex keeps its old value.
            if ((npos == -1) || (npd > assi_gpsonline_offroutemeter))
                {
                _status.LostBackCourse = Calculations.CalcCourse(curpos, npp);
                _status.LostBackDist = npd;
                _status.LostRoute = true;
                return;
                }

            _status.LostRoute = false;

            _status.NextTrpIndex = npos;

            (_track[_status.NextTrpIndex] as Trackpoint).Passed = true;

            double diff = Calculations.CalcAngleBetween(_track[_status.NextTrpIndex].Course, curpos.Course);
            // Travel counts as the wrong direction when the course differs from the segment course
            // by over 170 degrees at a speed above 3.
            _status.navi_wrongdirection = diff > 170 && curpos.Speed > 3;
            }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAnweisungSpeech(float speed_kmh)
            {
            string ad = "";
            bool dot = false;

            const double tt = 1.00;

            // tt is 1.00, so tos equals NextSeconds.
            double tos = _status.NextSeconds * tt;

            if (_currentManeuver != null)
                {
                // Maneuver code 1 and arrival always speak the maneuver text, with no repeat flag.
                if (_currentManeuver.Maneuver == 1)
                    {
                    ad = _currentManeuver.Info;
                    dot = true;
                    }
                else if (_status.Arrived)
                    {
                    ad = _currentManeuver.Info;
                    dot = true;
                    }
                else if (_status.LostRoute)
                    {
                    // This branch only sets the off-route and wrong-direction flags. ad stays
                    // empty, so no text is produced.
                    dot = !_status.bs_offroute || _status.SayitNow;
                    _status.bs_offroute = true;
                    _status.bs_wrongdirection = true;
                    }
                else if (_status.navi_wrongdirection)
                    {
                    ad = AppResources.NaviMessWrongDirection;
                    dot = !_status.bs_wrongdirection || _status.SayitNow;
                    _status.bs_wrongdirection = true;
                    }
                else if ((tos < 4) || (_status.NextDistMeter < 50))
                    {
                    ad = AppResources.VoiceNow + " " + _currentManeuver.Info;
                    dot = !_status.bs_jetzt || _status.SayitNow;
                    _status.bs_jetzt = true;

                    if (!_status.bs_closetodest)
                        if (_status.NextManeuverIndex == _maneuvers.Count - 1)
                            _status.bs_closetodest = true;
                    }
                else if (tos < 15)
                    {
                    ad = "In " + Units.ToStringDistSpeech(_status.NextDistMeter, false) + " " + _currentManeuver.Info;
                    dot = !_status.bs_100 || _status.SayitNow;
                    _status.bs_100 = true;

                    if (!_status.bs_closetodest)
                        if (_status.NextManeuverIndex == _maneuvers.Count - 1)
                            _status.bs_closetodest = true;
                    }
                else if (tos < 60 && speed_kmh > 100)
                    {
                    ad = "In " + Units.ToStringDistSpeech(_status.NextDistMeter, false) + " " + _currentManeuver.Info;
                    dot = !_status.bs_2000 || _status.SayitNow;
                    _status.bs_2000 = true;
                    }
                else if (_status.SayitNow)
                    {
                    ad = "In " + Units.ToStringDistSpeech(_status.NextDistMeter, false) + " " + _currentManeuver.Info;
                    dot = true;
                    }
                }

            if (dot && !string.IsNullOrEmpty(ad))
                {
                string rems = null;

                // Backslashes and slashes become spaces before translation, so road names joined
                // by them are spoken as separate words.
                rems = @"\";
                if (ad.Contains(rems))
                    ad = ad.Replace(rems, " ");

                rems = @"/";
                if (ad.Contains(rems))
                    ad = ad.Replace(rems, " ");

                _status.Blabla = Translate(ad);
                }
            }

        /// <summary>
        /// Road abbreviation replacements, loaded on first use from AppResources.TextRoads and then
        /// reused.
        /// </summary>
        string[] _translate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string Translate(string bla)
            {
            // The list is split on '|' and indexed 0 to 3, so it needs at least four entries.
            if (_translate == null)
                _translate = AppResources.TextRoads.Split('|');

            // A trailing space lets an abbreviation at the end match. For example, "Main St"
            // becomes "Main St ", and " st " matches it case-insensitively.
            bla = bla + " ";

            bla = Regex.Replace(bla, " rd ", " " + _translate[0] + " ", RegexOptions.IgnoreCase);
            bla = Regex.Replace(bla, " st ", " " + _translate[1] + " ", RegexOptions.IgnoreCase);
            bla = Regex.Replace(bla, " av ", " " + _translate[2] + " ", RegexOptions.IgnoreCase);
            bla = Regex.Replace(bla, " dr ", " " + _translate[3] + " ", RegexOptions.IgnoreCase);

            // For roundabout texts, "Ausfahrt " is removed and appended at the end. For example,
            // "Im Kreisverkehr Ausfahrt 2. nehmen " becomes "Im Kreisverkehr  2. nehmen
            // Ausfahrt".
            if (Regex.IsMatch(bla, @".*?Kreisverkehr.*?Ausfahrt \d\."))
                bla = bla.Replace("Ausfahrt ", " ") + " Ausfahrt";

            return bla;
            }
        }
    }
