/*
 * Keeps a track as an ordered list of Segment runs of points and lets callers treat all the runs
 * as one flat point sequence. An overall index is mapped to a per-segment index by subtracting, or
 * adding, the point counts of the segments before it. A point whose Fp flag is set marks the start
 * of a new segment, both when building from points and in AddPoint. Reduce and clone methods
 * return new Segments objects, while renumbering, CloseAllFps and point insertion or removal
 * change the existing segments and points in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanraVia.Db;
using System.Runtime.CompilerServices;

namespace LanraVia.Geo
{
    public class Segments : List<Segment>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segments()
        {
        }


        /// <summary>
        /// Splits the points into segments at every point with Fp set, and the first point always
        /// opens a segment even when its Fp is false. For example, A(fp) B C D(fp) E gives [A,B,C]
        /// and [D,E]. An empty sequence gives no segments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segments(IEnumerable<Trackpoint> points)
        { // this is a constructor of segments creating on or several segments from a list of trackpoints
            Segment seg = null;
            foreach (Trackpoint p in points)
            {
                if (p.Fp || seg == null)
                {
                    // Skips adding when no segment is open yet, so the first point never produces
                    // a leading empty segment.
                    if (seg != null)
                    {
                        this.Add(seg);
                    }

                    seg = new Segment();
                }
                seg.Add(p);
            }
            // Flushes the segment still being filled, which no Fp point came along to close.
            if (seg != null)
            {
                this.Add(seg);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segments Reduced(double min_distance_degree)
        {
            // Exactly zero returns this same instance rather than a copy, so changes to the result
            // also change this collection.
            if (min_distance_degree == 0)
            {
                return this;
            }
            Segments newlist = new Segments();
            foreach (Segment seg in this)
            {
                newlist.Add(seg.Reduced(min_distance_degree));
            }
            return newlist;
        }

        /// <summary>
        /// Clears Fp on every point and returns how many were set. The segment layout stays as it
        /// is, but rebuilding from GetList afterwards would give a single segment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CloseAllFps()
        {
            int count = 0;
            foreach (Segment seg in this)
            {
                foreach (Trackpoint p in seg)
                {
                    if (p.Fp)
                    {
                        p.Fp = false;
                        count++;
                    }
                }
            }
            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segments ReducedSimple(double min_distance_degree, out int countpointsreduced)
        {
            Segments newlist = new Segments();
            foreach (Segment seg in this)
            {
                newlist.Add(seg.ReducedSimple(min_distance_degree));
            }
            int countpoints = CountPoints;
            int countpointsredpoints = newlist.CountPoints;
            // The total point count before minus the count after, e.g. 120 points reduced to 100
            // gives 20.
            countpointsreduced = countpoints - countpointsredpoints;
            return newlist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segments ClipSegment(int startidx, double lengthmeter)
        {
            // startidx and lengthmeter are applied to the first segment only, and an empty
            // collection makes this[0] throw.
            Segment s = this[0].ClipSegment(startidx, lengthmeter); /// for multisegment we would have to find the segment where startidx belongs

            return new Segments { s }; // return the new clipped segment
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDirty()
        { // the property chenged and the helper data need an update
            // Forwards the dirty mark to every segment.
            foreach (Segment seg in this)
            {
                seg.SetDirty();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(Segments segments)
        {
            if (segments == null)
            {
                return;
            }
            foreach (Segment seg in segments)
            {
                this.Add(seg);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(Segment seg)
        {
            if (seg == null)
            {
                return;
            }
            base.Add(seg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemovePoint(IMarkPoint point)
        {
            foreach (Segment s in this)
            {
                IMarkPoint found = s.FindPoint(point);
                if (found != null)
                {
                    s.Remove(found);
                    break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMarkPoint GetPoint(int index)
        {
            int i = index;
            foreach (Segment s in this)
            {
                if (HelperX.IsBetween(i, 0, s.Count - 1))
                {
                    return s[i];
                }
                i -= s.Count;
            }
            return null;
        }

        public bool IsRoute
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only the first segment's RouteWP is checked.
                return this.Count > 0 && this[0].RouteWP != null;
            }
        }



        public int CountPoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Total across all segments, so it matches the overall indices used by GetPoint
                // and IndexOf.
                return this.Sum(s => s.Count);
            }
        }
        public Coordinate FirstPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Gives null when there are no segments or when the first segment is empty.
                if (this.Count > 0)
                {
                    IMarkPoint point = this[0].FirstOrDefault();
                    return point?.Coordinate;
                }
                return null;
            }
        }
        public Coordinate LastPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only the last segment is looked at, so an empty last segment gives null even
                // when earlier segments have points.
                if (this.Count > 0)
                {
                    IMarkPoint point = this[this.Count - 1].LastOrDefault();
                    return point?.Coordinate;
                }
                return null;
            }
        }
        public LocationArea BoundingBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Starts from a new LocationArea and joins each segment's box into it, so with no
                // segments the fresh area is returned.
                LocationArea la = new LocationArea();

                foreach (Segment s in this)
                {
                    la.Join(s.BoundingBox);
                }
                return la;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HitLine(Coordinate coo, double dist_delta_degree, bool return_idx_start_of_line = true)
        {
            // Returns the hit from the first segment that reports one, shifted by the counts of
            // earlier segments. It is not necessarily the nearest line overall.
            int idx_start = 0;
            foreach (Segment s in this)
            {
                int idx = s.HitLine(coo, dist_delta_degree, return_idx_start_of_line);
                if (idx >= 0)
                {
                    return idx_start + idx;
                }

                idx_start += s.Count;
            }
            return -1;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HitPoint(Coordinate coo, double delta_degree = 0.00001)
        {
            int idx_start = 0;
            foreach (Segment s in this)
            {
                // Same first-match rule as HitLine, with a default tolerance of 0.00001 degree.
                int idx = s.HitPoint(coo, delta_degree);
                if (idx >= 0)
                {
                    return idx_start + idx;
                }

                idx_start += s.Count;
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ClosestPoint(Coordinate coo, out double dist_meter)
        {
            int index = -1;
            int idx_start = 0;

            // Starting at MaxValue lets the first valid segment result win. If no segment returns
            // an index, the method gives -1 and dist_meter stays MaxValue.
            dist_meter = double.MaxValue;
            foreach (Segment s in this)
            {
                // The index kept is the segment's index shifted by the points of earlier segments,
                // and a later segment wins only when it is strictly closer.
                int idx = s.ClosestPoint(coo, out double idist, 0);
                if (idx >= 0 && idist < dist_meter)
                {
                    dist_meter = idist;
                    index = idx_start + idx;
                }
                idx_start += s.Count;
            }
            return index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(IMarkPoint point)
        {
            // get the point index in the collection of points
            int idx_start = 0;
            foreach (Segment s in this)
            {
                // Stops at the first segment that contains the point.
                int idx = s.IndexOf(point);
                if (idx != -1)
                {
                    return idx_start + idx;
                }
                idx_start += s.Count;
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Trackpoint> GetList()
        {
            // Each point is cast to Trackpoint, so an IMarkPoint of any other type throws
            // InvalidCastException. The list holds the same point objects.
            List<Trackpoint> ret = new List<Trackpoint>();
            foreach (Segment s in this)
            {
                foreach (IMarkPoint point in s)
                {
                    ret.Add((Trackpoint)point);
                }
            }
            return ret;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Trackpoint> GetRenumberedList(int trackid)
        {
            // Writes Pos and IdParent into the points themselves before returning them, numbering
            // Pos continuously across segments.
            List<Trackpoint> ret = new List<Trackpoint>();
            int n = 0;
            foreach (Segment s in this)
            {
                foreach (IMarkPoint point in s)
                {
                    // Pre-increment makes the first point's Pos 1, not 0.
                    point.Pos = ++n;
                    point.IdParent = trackid;
                    ret.Add((Trackpoint)point);
                }
            }
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenumberPos()
        {
            // Same numbering as GetRenumberedList, without setting IdParent or building a list.
            int n = 0;
            foreach (Segment s in this)
            {
                foreach (IMarkPoint point in s)
                {
                    point.Pos = ++n;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertPoint(Trackpoint newtrp, int insert_at)
        { // this function inserts a new point at the given overall position
          // if the position is beyond the last point, the point is added at the end
            int idx = 0;
            foreach (Segment s in this)
            {
                int i = 0;
                foreach (IMarkPoint p in s)
                {
                    if (idx == insert_at)
                    {
                        s.Insert(i, newtrp);
                        return;
                    }
                    i++;
                    idx++;
                }
            }
            // Reached only when insert_at is past the last point or negative. AddPoint then opens
            // a new segment if newtrp.Fp is set.
            this.AddPoint(newtrp);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPoint(Trackpoint trp)
        { // this function adds a new point at the end of the last segment
          // any new fp start the new segment
            Segment s;
            // An Fp point, or an empty collection, always starts a fresh segment, matching the
            // splitting rule of the point-list constructor.
            if (this.Count == 0 || trp.Fp)
            {
                s = new Segment();
                this.Add(s);
            }
            else
            {
                s = this[this.Count - 1];
            }
            s.Add(trp);
        }

        public Segments Clone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Builds a new list from each segment's Clone, so adding or removing segments on
                // the copy leaves this one alone.
                Segments clone = new Segments();
                foreach (Segment s in this)
                {
                    clone.Add(s.Clone);
                }
                return clone;
            }
        }

        /// <summary>
        /// All points of all segments, in order, as one segment (the points themselves, not copies).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment AllJoined()
        {
            // Fp flags stay on the points, so the joined segment still carries its old segment
            // boundaries.
            Segment all = new Segment();
            foreach (Segment s in this)
                foreach (IMarkPoint p in s)
                    all.Add(p);
            return all;
        }
    }

}
