/*
 * Edits tracks and routes: it thins out points, joins, reverses, converts between tracks and
 * routes, cuts and joins at a chosen point, and fetches elevations. The async methods take a
 * Selection and run their loop inside Task.Run. They replace each item's segments and then
 * recompute statistics through the statistics manager, so summaries match the new points.
 * ReduceAsync, the public ReduceToMaxpoints and ToTrack share the private point-limit search. The
 * Cut and Join methods work on single items and change the passed objects in place; Cut also
 * returns a new second item.
 */
using Newtonsoft.Json.Linq;
using LanraVia.Db;
using PointsStatistic = LanraVia.Db.Statistic.StatsManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace LanraVia.Geo
{
    public class TrackProzessor
    {
        /// <summary>
        /// Points asks for a target point count; the other values pick a fixed tolerance in metres
        /// in ReduceAsync: Fine 1, Medium 10, Low 30.
        /// </summary>
        public enum ReduceMode
        {
            Points,
            Low,
            Medium,
            Fine
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<string> ReduceAsync(Selection selection, ReduceMode mode, int points)
        {
            // Points maps to 0 here, but that value is never read because Points mode takes the
            // maxpoints branch instead.
            var reducemeters = mode == ReduceMode.Fine ? 1 :
          mode == ReduceMode.Medium ? 10 :
          mode == ReduceMode.Low ? 30 : 0;

            string summary = string.Empty;
            await Task.Run(
                () =>
                {
                    foreach (var markex in selection)
                    {
                        string res;
                        // The per-item result string is discarded. The returned summary is built
                        // from each mark's Summary after its statistics are recomputed, one line
                        // per item.
                        if (mode == ReduceMode.Points)
                            TrackProzessor.ReduceToMaxpoints(markex, points, out res);
                        else
                            TrackProzessor.Reduce(markex, reducemeters, out res);
                        PointsStatistic.UpdateTrackStatistic(markex.Mark, (markex as TrackEx).Track);
                        HelperX.AddLine(ref summary, markex.Mark.Summary);
                    }
                });
            return summary;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReduceToMaxpoints(IMarkEx markex, int maxpoints, out string result)
        {
            // A mark with Id 0 uses the segments already held in memory. Any other Id reloads its
            // segments through the view model, so reduction starts from those and not from earlier
            // in-memory edits.
            var t0 = markex.Mark.Id == 0 ? markex.Track : markex.Viewmodel.GetSegments(markex.Mark);

            Segments t1 = ReduceToMaxpoints(t0, maxpoints);
            // A null result leaves the track unchanged and reports "cant reduce". This covers both
            // a track already at or below maxpoints and one that no tolerance up to 9999 m brings
            // down far enough.
            if (t1 != null)
            {
                t1.RenumberPos();
                ((TrackEx)markex).Track = t1;
                // Reports the counts before and after, for example "Hike: 5,000->980" if
                // FormatInt1000 groups thousands that way.
                result = $"{markex.Mark.Name}: {Units.FormatInt1000(t0.CountPoints)}->{Units.FormatInt1000(t1.CountPoints)}";
            }
            else result = "cant reduce";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Reduce(IMarkEx markex, double meters, out string result)
        {
            // The tolerance is converted from metres to degrees first, because Reduced works in
            // coordinate units.
            var reducedegree = Calculations.MeterToDegree(meters);

            var t0 = markex.Mark.Id == 0 ? markex.Track : markex.Viewmodel.GetSegments(markex.Mark);
            var t1 = t0.Reduced(reducedegree);
            t1.RenumberPos();
            ((TrackEx)markex).Track = t1;
            result = $"{markex.Mark.Name}: {Units.FormatInt1000(t0.CountPoints)}->{Units.FormatInt1000(t1.CountPoints)}";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Segments ReduceToMaxpoints(Segments t0, int maxpoints)
        {
            // Returns null at once when no reduction is needed, so callers must treat null as
            // "keep the original".
            if (t0.CountPoints <= maxpoints)
                return null;
            // Linear search: the tolerance is tried at 10 m, 11 m, 12 m and so on, and the first
            // result within the limit is returned. For example, 5000 points with a limit of 1000
            // returns the segments from the smallest whole-metre tolerance that gives 1000 points
            // or fewer. Each step reduces the full original again.
            for (double i = 10; i < 10000; i++)
            {
                var reducedegree = Calculations.MeterToDegree(i);
                Segments t1 = t0.Reduced(reducedegree);

                if (t1.CountPoints <= maxpoints)
                    return t1;
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<IMarkEx> JoinTracksAsync(Selection selection)
        {
            IMarkEx newtrackex = null;
            await Task.Run(
                () =>
               {
                   // The joined track starts as a clone of the first selected item. It keeps that
                   // item's other properties and takes its category, name and info from the lines
                   // that follow.
                   newtrackex = selection.MarkExFirstItem.Clone as IMarkEx;
                   Track newtrack = newtrackex.Mark as Track;
                   newtrack.IdCat = selection.MarkFirstItem.IdCat;
                   newtrack.Name = "Joined track " + selection.ToString();
                   newtrack.Info = "Joined from:\n" + string.Join(", ", from m in selection select m.Mark.Name);
                   Segments newsegments = new Segments();
                   // Tracks are added in selection order, so selection order decides the order of
                   // the joined track.
                   foreach (IMarkEx markex in selection)
                       newsegments.Add(markex.Track);
                   newtrackex.Track = newsegments;
                   PointsStatistic.UpdateTrackStatistic(newtrack, newsegments);
               }
              );
            return newtrackex;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<bool> RevertTrack(Selection selection)
        {
            await Task.Run(() =>
            {
                foreach (TrackEx markex in selection)
                {
                    Segments revsegments = new Segments();
                    // Each segment's points are reversed in place, and each segment is put at the
                    // front of the new list, so the segment order flips as well. For example, S1,
                    // S2 becomes S2 reversed, S1 reversed.
                    foreach (var segment in markex.Track)
                    {
                        // After reversal, the new first point gets the flag set and the new last
                        // point gets it cleared. Empty segments are skipped for this step but
                        // still moved.
                        if (segment.Count > 0)
                        {

                            segment.Reverse();
                            (segment.First() as Trackpoint).Fp = true;
                            (segment.Last() as Trackpoint).Fp = false;
                        }
                        revsegments.Insert(0, segment);
                    }
                    markex.Track = revsegments;

                    PointsStatistic.UpdateTrackStatistic(markex.Mark, markex.Track);
                }
            });
            // Always returns true once the loop finishes.
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<Selection> ToRoute(Selection trackselection)
        {
            Selection newroutex = new Selection();
            await Task.Run(
               () =>
               {
                   foreach (TrackEx markex in trackselection)
                   {
                       // A null entry in the selection passes the foreach cast and is skipped
                       // here.
                       if (markex != null)
                       {
                           RouteEx routex = new RouteEx(new Route() { Info = markex.Mark.Info, Name = markex.Mark.Name });
                           // All points of all segments become waypoints of one route, so segment
                           // boundaries are not kept.
                           foreach (Segment segment in markex.Track)
                               foreach (var tp in segment)
                                   routex.AddRouteWp(new RouteWaypoint { Coordinate = tp.Coordinate }, true);

                           routex.ApplyAndCalcOffroadProfile();
                           newroutex.Add(routex);
                       }
                   }
               });
            return newroutex;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<Selection> ToTrack(Selection routeselection, int maxpoints = int.MaxValue)
        {
            Selection newtrackex = new Selection();
            await Task.Run(
              () =>
              {
                  foreach (RouteEx markex in routeselection)
                  {
                      if (markex != null)
                      {
                          // Routes flagged NeedRecalc are skipped, so the result can hold fewer
                          // items than the input.
                          if (!markex.NeedRecalc)
                          {
                              Track newtrack = new Track() { Info = markex.Mark.Info, Name = markex.Mark.Name };
                              TrackEx newtrackEx = new TrackEx(newtrack);
                              Segments segments = new Segments();
                              // The reduction only runs when the route exceeds maxpoints; a route
                              // that cannot be reduced enough (null) is taken as it is.
                              Segments tmp = markex.Track.CountPoints <= maxpoints ? markex.Track : ReduceToMaxpoints(markex.Track, maxpoints) ?? markex.Track;
                              foreach (Segment segment in tmp)
                              {
                                  foreach (var tmppoint in segment)
                                  {
                                      // New trackpoints copy only the coordinate, and all points
                                      // go into the new segments through AddPoint.
                                      Trackpoint newtp = new Trackpoint() { Coordinate = tmppoint.Coordinate };
                                      segments.AddPoint(newtp);
                                  }
                              }
                              PointsStatistic.UpdateTrackStatistic(newtrack, segments);
                              newtrackEx.Track = segments;
                              newtrackex.Add(newtrackEx);
                          }
                      }
                  }
              });
            return newtrackex;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TrackEx Cut(TrackEx trx1, Trackpoint atpoint)
        {
            Segments tmptrack = new Segments();
            Segments segments2 = new Segments();
            bool tmp2 = false;

            // The point whose Id matches atpoint is added to both halves. For example, cutting A B
            // C D at C gives A B C and C D. If no Id matches, every point stays in the first half
            // and the second half is empty.
            for (int i = 0; i < trx1.Track.CountPoints; i++)
            {

                Trackpoint tp = (IMarkPoint)trx1.Track.GetPoint(i) as Trackpoint;
                if (tp.Id == atpoint.Id)
                {
                    tmp2 = true;
                    tmptrack.AddPoint((IMarkPoint)tp.Clone as Trackpoint);
                }

                if (tmp2)
                    segments2.AddPoint((IMarkPoint)tp.Clone as Trackpoint);
                else
                    tmptrack.AddPoint((IMarkPoint)tp.Clone as Trackpoint);
            }
            trx1.Track = tmptrack;
            PointsStatistic.UpdateTrackStatistic(trx1);
            // The second half gets a clone of the mark with "-2" added to its name and the first
            // mark's category; the original mark gets "-1". Both halves have their statistics
            // recomputed.
            IMark route2 = trx1.Mark.Clone;
            trx1.Mark.Name += "-1";
            route2.Name += "-2";
            route2.IdCat = trx1.Mark.IdCat;
            TrackEx newtrackex2 = new TrackEx((route2 as Track), trx1.Viewmodel) { Track = segments2 };
            PointsStatistic.UpdateTrackStatistic(newtrackex2);
            return newtrackex2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RouteEx Cut(RouteEx rtx1, RouteWaypoint atpoint)
        {
            // Uses the same splitting as the track Cut, on waypoints, so the cut waypoint ends up
            // in both routes. No statistics are recomputed here.
            List<RouteWaypoint> rwps1 = new List<RouteWaypoint>();
            List<RouteWaypoint> rwps2 = new List<RouteWaypoint>();
            bool tmp2 = false;

            for (int i = 0; i < rtx1.RWPs.Count; i++)
            {

                RouteWaypoint rwp = rtx1.RWPs[i];
                if (rwp.Id == atpoint.Id)
                {
                    tmp2 = true;
                    rwps1.Add(rwp.Clone as RouteWaypoint);
                }

                if (tmp2)
                    rwps2.Add(rwp.Clone as RouteWaypoint);
                else
                    rwps1.Add(rwp.Clone as RouteWaypoint);
            }
            rtx1.RWPs = rwps1;

            IMark route2 = rtx1.Mark.Clone;
            rtx1.Mark.Name += "-1";
            route2.Name += "-2";
            route2.IdCat = rtx1.Mark.IdCat;
            return new RouteEx((route2 as Route), rtx1.Viewmodel) { RWPs = rwps2 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void JoinTracks(TrackEx trx1, Trackpoint frompoint, TrackEx trx2, Trackpoint topoint)
        {
            int len2 = trx2.Track.CountPoints;
            // Direction is chosen by coordinates. If topoint is trx2's last point, trx2 is read
            // backwards. If frompoint is trx1's first point, points are inserted at index 0, which
            // reverses them again. So with P1..Pn joined at Pn to trx1's start, the result is
            // P1..Pn followed by trx1, and Pn sits next to the join point.
            bool insert2reverse = topoint.Coordinate.Equals(trx2.Track.LastPoint);
            bool toend = frompoint.Coordinate.Equals(trx1.Track.FirstPoint);
            // The flag is cleared on both join points before trx2's points are copied in.
            frompoint.Fp = false;
            topoint.Fp = false;
            for (int i = 0; i < len2; i++)
            {
                // Points are taken from trx2 but inserted as the same objects, and trx2 itself is
                // left as it was.
                var tp = insert2reverse ? trx2.Track.GetPoint(len2 - i - 1) : trx2.Track.GetPoint(i);
                if (toend)
                    trx1.Track.InsertPoint(tp as Trackpoint, 0);
                else
                    trx1.Track.AddPoint(tp as Trackpoint);
            }
            PointsStatistic.UpdateTrackStatistic(trx1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void JoinRoutes(RouteEx rtx1, RouteWaypoint frompoint, RouteEx rtx2, RouteWaypoint topoint)
        {
            // Uses the same direction rules as JoinTracks on waypoint lists. It changes no flags
            // and recomputes no statistics.
            int len2 = rtx2.RWPs.Count;
            bool insert2reverse = topoint.Coordinate.Equals(rtx2.RWPs.Last().Coordinate);
            bool toend = frompoint.Coordinate.Equals(rtx1.RWPs.First().Coordinate);
            for (int i = 0; i < len2; i++)
            {
                var tp = insert2reverse ? rtx2.RWPs[len2 - i - 1] : rtx2.RWPs[i];
                if (toend)
                    rtx1.RWPs.Insert(0, tp);
                else
                    rtx1.RWPs.Add(tp);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<int> CloseFpsAsync(Selection selection)
        {
            int c = 0;
            await Task.Run(
                () =>
                {
                    foreach (TrackEx markex in selection)
                    {
                        // The count of closed items is summed across the selection. Statistics are
                        // recomputed only for tracks where something changed.
                        int countclosed = markex.Track.CloseAllFps();
                        if (countclosed > 0)
                        {
                            PointsStatistic.UpdateTrackStatistic(markex.Mark, markex.Track);
                            c += countclosed;
                        }
                    }
                });
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<string> ElevationOnlineAsync(Selection selection)
        {
            string result = string.Empty;
            // The lambda is async; Task.Run's overload for it returns a task for the whole loop,
            // so the outer await waits until every lookup is done.
            await Task.Run(async () =>
            {
                foreach (var markex in selection)
                {
                    // The first failed lookup stops the loop and sets the error text, so later
                    // items are not processed. An empty string means every item succeeded.
                    if (await BingElevation.GetElevation(markex.Track))
                    {
                        // Elevations are requested for every item, but statistics are recomputed
                        // only for tracks.
                        if (markex is TrackEx)
                        {
                            PointsStatistic.UpdateTrackStatistic(markex.Mark, markex.Track);
                        }
                    }
                    else
                    {
                        result = "Error reading from Bing";
                        break;
                    }
                }
            });

            return result;
        }
    }
}
