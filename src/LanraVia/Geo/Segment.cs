/*
 * Holds an ordered list of track points and caches values derived from them: bounding box, length
 * in degrees, a reduced copy, and a map from each point to a route waypoint index. The class's own
 * Add, Insert, Move, AddOrthodrome and SubDivideMaxDist call SetDirty so these caches are rebuilt
 * on the next read. Hit tests check the cached bounding box before scanning points.
 * RecalcDistanceCourse fills per-point TotalMeters, RecalcTrpIdx2RwpIdx builds the waypoint map,
 * and RecalcTimes reads both. Points are written to byte blobs with a leading version byte and
 * fixed-size records, and read back by the byte-array constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanraVia.Db;
using LanraVia.Osm;
using System.Runtime.CompilerServices;

namespace LanraVia.Geo
{
    /// <summary>
    /// Add and Insert hide the List methods rather than override them, so changes made through a
    /// List&lt;IMarkPoint&gt; reference, AddRange, Remove or the indexer leave stale caches until
    /// SetDirty is called.
    /// </summary>
    public class Segment : List<IMarkPoint>
    {
        public RouteWaypoint RouteWP;

        /// <summary>
        /// For each point index, the index of the route waypoint it is assigned to. Null until
        /// RecalcTrpIdx2RwpIdx builds it and again after SetDirty.
        /// </summary>
        List<int> _trprwpidx;
        LocationArea _boundingBox;

        /// <summary>
        /// Result of the last Reduced call, valid only for the resolution key stored beside it.
        /// </summary>
        Segment _reduced;
        int _reducedResolutionSecondsPerPixel;
        /// <summary>
        /// -1 marks the cached length as not computed; LengthDegree fills it.
        /// </summary>
        double _length = -1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment(params Coordinate[] points)
        {
            // base.Add skips SetDirty for each point, which is harmless here because a new segment
            // has no caches yet.
            foreach (Coordinate c in points)
                base.Add(new Trackpoint() { Coordinate = c });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment(List<RouteWaypoint> rwps)
        {
            foreach (RouteWaypoint rwp in rwps)
            {
                // Only the waypoint's coordinate is used; each waypoint becomes a new Trackpoint,
                // and no times or distances are carried over.
                Add(new Trackpoint() { Coordinate = rwp.Coordinate.Clone()  });
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetDirty()
        {
            _boundingBox = null;
            _trprwpidx = null;
            _reduced = null;
            _length = -1;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void Add(IMarkPoint trp)
        {
            base.Add(trp);
            SetDirty();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void Insert(int pos, IMarkPoint trp)
        {
            base.Insert(pos, trp);
            SetDirty();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Move(double dlat, double dlon)
        {
            foreach (IMarkPoint trp in this)
            {
                trp.Lat += dlat;
                trp.Lon += dlon;
            }
            SetDirty();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public IMarkPoint FindPoint(IMarkPoint trp)
        {
            if (Contains(trp))
                return trp;
            return Find(r => r.Id == trp.Id && r.IdParent == trp.IdParent);
        }

        public int FirstPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Count > 0 ? this[0].Pos : 0; }
        }

        public LocationArea BoundingBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_boundingBox == null)
                    _boundingBox = new LocationArea(this);
                return _boundingBox;
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HitLine(Coordinate coo, double dist_delta_degree, bool return_idx_start_of_line = true)
        {
            // return the idx of the line segment
            int trp_idx = -1;
            double mindist = double.MaxValue;
            if (BoundingBox.IsPointIn(coo, dist_delta_degree))
            {
                for (int i = 1; i < Count; i++)
                {
                    double dist = Calculations.DistToLineInside(this[i - 1].Lat, this[i - 1].Lon, this[i].Lat, this[i].Lon, coo.Latitude, coo.Longitude);
                    if (dist < mindist && dist < dist_delta_degree)
                    {
                        mindist = dist;
                        if (return_idx_start_of_line)
                            trp_idx = i - 1;
                        else //return the trp idx closer to coo
                        {
                            double dist_trp0 = Calculations.CalcDistanceMeter(this[i - 1].Lat, this[i - 1].Lon, coo.Latitude, coo.Longitude);
                            double dist_trp1 = Calculations.CalcDistanceMeter(this[i].Lat, this[i].Lon, coo.Latitude, coo.Longitude);
                            trp_idx = (dist_trp0 < dist_trp1 ? i - 1 : i);
                        }
                    }
                }
            }
            return trp_idx;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HitPoint(Coordinate coo, double dist_delta_degree)
        {
            int trp_idx = -1;
            if (BoundingBox.IsPointIn(coo, dist_delta_degree))
            {
                for (int i = 0; i < Count; i++)
                {
                    if (Coordinate.IsCoordinatesClose(this[i].Coordinate, coo, dist_delta_degree, 1))
                        return i;
                }
            }
            return trp_idx;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ClosestPoint(Coordinate coo, out double dist_meter, int start_i = 0)
        {
            int trp_idx = -1;
            dist_meter = double.MaxValue;

            for (int i = start_i; i < Count; i++)
            {
                double dist = Calculations.CalcDistanceMeter(this[i].Coordinate, coo);
                if (dist < dist_meter)
                {
                    dist_meter = dist;
                    trp_idx = i;
                }
            }
            return trp_idx;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddOrthodrome(IMarkPoint point)
        {
            int last_idx = Count;
            double distmeter = 0;
            Coordinate coo = point.Coordinate;
            if (last_idx > 0 && Calculations.CalcGreatCircleNessesary(this[last_idx - 1].Coordinate, coo, ref distmeter))
            {
                Coordinate coo0 = this[last_idx - 1].Coordinate;
                double lon0 = coo0.Longitude;
                double lon1 = coo.Longitude;
                double lond1 = lon1 - lon0;
                if (lond1 > 180)
                    lon1 = lon1 - 360;          //from +lon to -lon
                else if (lond1 < -180)
                    lon1 = lon1 + 360;          //from -lon to +lon
                lond1 = lon1 - lon0;

                double greatcirclemeter = global::System.Math.Floor(distmeter / 100); //100m per step
                double lonstep = lond1 / greatcirclemeter;
                double lon = lon0 + lonstep;
                for (int i = 1; i < greatcirclemeter; i++)
                {
                    double lat = Calculations.CalcGreatCircleLatFromLon(lon, coo0.Latitude, lon0, coo.Latitude, lon1);
                    Trackpoint trpnew = new Trackpoint() { Lat = lat, Lon = Calculations.LonClip180(lon) };
                    // base.Add avoids a cache reset for each point; the one SetDirty at the end
                    // covers them all.
                    base.Add(trpnew);
                    lon += lonstep;
                }
            }
            base.Add(point);
            SetDirty();
        }


        public double LengthDegree
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_length == -1)
                {
                    _length = 0;
                    for (int i = 1; i < Count; i++)
                    {
                        _length += Calculations.CalcDistDegreeQuick(this[i - 1].Coordinate, this[i].Coordinate);
                    }
                }
                return _length;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Tuple<Coordinate, Coordinate>> SubDivideDegree(double stepdegrees)
        {
            List<Tuple<Coordinate, Coordinate>> centerdirs = new List<Tuple<Coordinate, Coordinate>>();
            if (Count > 1 && stepdegrees < LengthDegree)
            {
                if (stepdegrees > LengthDegree / 2) //max 1 middle
                    stepdegrees = LengthDegree / 2;

                Coordinate lastcenter = this.First().Coordinate;
                for (int i = 1; i < Count; i++)
                {
                    Coordinate control_center = Calculations.CalcMiddleVector(this[i - 1].Coordinate, this[i].Coordinate);
                    if (Calculations.CalcDistanceDegree(lastcenter, control_center) > stepdegrees)
                    {
                        Coordinate control_dir = Calculations.CalcPointDistCourse(control_center, 100, control_center.Course);
                        centerdirs.Add(new Tuple<Coordinate, Coordinate>(control_center, control_dir));
                        lastcenter = control_center;
                    }
                }
            }

            return centerdirs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment ClipSegment_not_ok(int startidx, double lengthmeter)
        {
            Segment seg = new Segment();

            int start_clip = (startidx > 0 ? startidx : 0);
            seg.Add(this[start_clip]);
            seg.Add(this[start_clip + 1]);
            double clip_dist = 0;

            for (int i = start_clip + 1; i < Count - 1 && clip_dist < lengthmeter; i++)
            {
                seg.Add(this[i]);
                double d = Calculations.CalcDistanceMeter(this[i].Coordinate, this[i + 1].Coordinate);
                clip_dist += d;
            }

            return seg;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment ClipSegment(int startidx, double lengthmeter)
        {
            Segment seg = new Segment();

            int start_clip = (startidx > 0 ? startidx : 0);
            seg.Add(this[start_clip]);

            double clip_dist = 0;

            for (int i = start_clip + 1 ; i < Count  && clip_dist < lengthmeter; i++)
            {
                double d = Calculations.CalcDistanceMeter(this[i-1].Coordinate, this[i].Coordinate);
                clip_dist += d;
                seg.Add(this[i]);
            }

            return seg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubDivideMaxDist(double maxdist_meter)
        {
            List<IMarkPoint> trps_subdivided = new List<IMarkPoint>();
            for (int i = 0; i < Count; i++)
            {
                if (i == 0)
                    trps_subdivided.Add(this[0]);
                else
                {
                    double dist = Calculations.CalcDistanceMeter(this[i - 1].Coordinate, this[i].Coordinate);
                    if (dist > maxdist_meter)
                    {
                        int new_pieces = (int)Math.Floor(dist / maxdist_meter);
                        double step_lat = (this[i].Lat - this[i - 1].Lat) / (new_pieces + 1);
                        double step_lon = (this[i].Lon - this[i - 1].Lon) / (new_pieces + 1);
                        for (int n = 1; n <= new_pieces; n++)
                            trps_subdivided.Add(new Trackpoint() { Lat = this[i - 1].Lat + n * step_lat, Lon = this[i - 1].Lon + n * step_lon });
                    }
                    trps_subdivided.Add(this[i]);
                }
            }
            // The list is rebuilt through Clear and AddRange, which bypass SetDirty, so the cached
            // values are reset explicitly afterwards.
            Clear();
            AddRange(trps_subdivided);
            SetDirty();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNextRwpIdx(int trp_idx)
        {
            if (_trprwpidx == null || trp_idx < 0)
                return 0;
            if (trp_idx > _trprwpidx.Count - 1)
                trp_idx = _trprwpidx.Count - 1;
            if (trp_idx == -1)
                return 0;

            return _trprwpidx[trp_idx];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetTrpIdx2RwpIdx(List<RouteWaypoint> rwps)
        {
            RecalcTrpIdx2RwpIdx(rwps);
            return _trprwpidx;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecalcTrpIdx2RwpIdx(List<RouteWaypoint> rwps)
        {
            if (rwps == null)
            {
                _trprwpidx = null;
                return;
            }
            if (Count == 0)
                return;
            try
            {
                if (_trprwpidx == null)
                {
                    _trprwpidx = new List<int>();
                    // With one point per waypoint, point i is mapped to i + 1.
                    if (rwps.Count == Count)
                    {
                        for (int i = 1; i <= Count; i++)
                            _trprwpidx.Add(i);
                    }
                    else
                    {
                        // For each waypoint this stores the index of its closest point, searching
                        // from the previous match so that matches never move backwards. Two
                        // waypoints may match the same point.
                        List<int> lron = new List<int>();
                        double dist;
                        int startclosest = 0;
                        foreach (RouteWaypoint rwp in rwps) // get trp idx of closest pos to rwp
                        {
                            startclosest = ClosestPoint(rwp.Coordinate, out dist, startclosest);
                            if (startclosest >= 0)
                                lron.Add(startclosest);
                        }

                        // Example: matches [0,3,6] over 8 points give the map [0,1,1,1,2,2,2,2]. A
                        // point equal to the current match keeps its index and copies its
                        // TotalMeters to that waypoint. A point past the match advances the index
                        // by one, but never beyond the last waypoint.
                        int nextidx = 0;
                        for (int i = 0; i < Count; i++)
                        {
                            if (i > 0 && i == lron[nextidx])
                            {
                                if (this[i].TotalMeters > 0)
                                    rwps[nextidx].TotalMeters = this[i].TotalMeters;
                            }
                            else
                            {
                                if (i > lron[nextidx] && nextidx < lron.Count -1)
                                    nextidx++;
                            }
                            _trprwpidx.Add(nextidx);
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Any failure, such as an empty match list, leaves no map rather than a partial
                // one.
                _trprwpidx = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecalcTimes(List<RouteWaypoint> rwps)
        {
            if (this.Last().TotalSeconds > 0)
                return; //nothing to recalc

            if (rwps.Last().TotalSeconds == 0)
                return; //rwp dont have time

            int i = 1; //start position, first coord nothing to calc
            double totalSeconds = 0;

            for (int j = 1; j < rwps.Count; j++)
            {
                RouteWaypoint rwp = rwps[j];
                // Example: waypoints at 0 m/0 s and 1000 m/200 s give 5 m/s, so a point 250 m
                // further adds 50 s.
                double speedms = (rwp.TotalMeters - rwps[j - 1].TotalMeters) / (rwp.TotalSeconds - rwps[j - 1].TotalSeconds);
                IMarkPoint lastPos = null;

                for ( ; i < Count; i++)
                {
                    // i persists across legs, so each point is handled once and the inner loop
                    // stops at the first point assigned to a later waypoint.
                    if (GetNextRwpIdx(i) != j)
                        break;

                    IMarkPoint pos = this[i];
                    totalSeconds += (pos.TotalMeters - this[i - 1].TotalMeters) / speedms;
                    pos.TotalSeconds = totalSeconds;
                    lastPos = pos;
                }
                if (lastPos != null)
                {
                    // The leg's last point is set to the waypoint's own time, so differences
                    // between speed-based and recorded times do not carry into the next leg.
                    totalSeconds = rwp.TotalSeconds;
                    lastPos.TotalSeconds = totalSeconds;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecalcDistanceCourse()
        {
            double distancemeter = 0;
            for (int i = 1; i < Count; i++)
            {
                distancemeter += Calculations.CalcDistanceMeter(this[i - 1].Coordinate, this[i].Coordinate);
                this[i].TotalMeters = distancemeter;
                this[i].Course = Calculations.CalcCourse(this[i - 1].Coordinate, this[i].Coordinate);
            }
        }

        public Segment Clone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Segment trps = new Segment();
                foreach (IMarkPoint trp in this)
                {
                    trps.Add(new Trackpoint() { Coordinate = trp.Coordinate.Clone() });
                }
                return trps;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment Reduced(double min_distance_degree)
        {
            if (min_distance_degree == 0)
                return this;
            int tresolution = (int)(min_distance_degree * 3600 * 10000);
            if (tresolution != _reducedResolutionSecondsPerPixel || _reduced == null)
            {
                _reducedResolutionSecondsPerPixel = tresolution;
                double mdeg;
                _reduced = DouglasPeuckerSegment.Reduce(this, min_distance_degree, out mdeg);
            }
            return _reduced;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment ReducedSimple(double min_distance_degree)
        {
            if (min_distance_degree == 0)
                return this;
            if (Count < 3)
                return this;
            Segment seg = new Segment();
            seg.Add(this[0]); // first trp
            int last = 0;
            for (int i = 1; i < Count; i++)
            {
                if (Calculations.CalcDistDegreeQuick(this[last].Coordinate, this[i].Coordinate) > min_distance_degree)
                {
                    seg.Add(this[i]);
                    last = i;
                }
            }
            if (Calculations.CalcDistDegreeQuick(this.Last().Coordinate, seg.Last().Coordinate) > 0)
                seg.Add(this.Last()); // last trp

            return seg;
        }

        /// <summary>
        /// Converts the blob to a Segment
        /// Trackpoint file format:
        /// 1 byte : version ( 12,14 or 16= (lat,lon,t) + optional (alt) + optional (surface, road) )
        /// 4 bytes (lat float) etc
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment(byte[] value)
        {
            try
            {
                if (value != null)
                {
                    // Even length means headerless 12-byte records read from offset 0. Odd length
                    // means the first byte is the version. ToBlob writes Count * 16 + 1 bytes,
                    // which is always odd; for example, 3 points give 49 bytes.
                    byte version = (value.Length % 2 == 0) ? (byte)12 : value[0]; //lat: float, lon: float, time secs: float -> 12 bytes
                    int k = (value.Length % 2 == 0) ? 0 : 1;
                    while (k < value.Length)
                    {
                        Trackpoint trp = new Trackpoint();
                        trp.Lat = BitConverter.ToSingle(value, k);
                        k += 4;
                        trp.Lon = BitConverter.ToSingle(value, k);
                        k += 4;
                        trp.TotalSeconds = BitConverter.ToSingle(value, k);
                        k += 4;
                        if (version >= 14) //alt: smallint (-500..15,000) -> 14 bytes
                        {
                            trp.Alt = BitConverter.ToInt16(value, k);
                            k += 2;
                        }
                        // The road byte is read past and discarded. A surface index of 0 leaves
                        // Surface null.
                        if (version >= 16) // surface:  tinyint(1) (0..32) , road type: tinyint(1) (0..32) -> 16 bytes (only first)
                        {
                            byte surface = value[k];
                            trp.Surface = surface > 0 ? TagsSurface.GetName(surface) : null;
                            k++;
                            byte road = value[k];
                            k++;
                        }
                        this.Add(trp);
                    }
                }
            }
            catch (Exception) //some error in gpx -> old import
            {
                // Any exception discards the points read so far, and the whole array is reread
                // from offset 0 as 8-byte lat/lon float pairs without time.
                this.Clear();
                int k = 0;
                while (k < value.Length)
                {
                    Trackpoint trp = new Trackpoint();
                    trp.Lat = BitConverter.ToSingle(value, k);
                    k += 4;
                    trp.Lon = BitConverter.ToSingle(value, k);
                    k += 4;
                    Add(trp);
                }
            }
        }

        /// <summary>
        /// Converts the segment isto a blob
        /// 1 byte : version ( 12,14 or 16= (lat,lon,t) + optional (alt) + optional (surface, road) )
        /// 4 bytes (lat float) etc
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ToBlob()
        {
             byte version = 16; //lat: float, lon: float, time secs: float -> 12 bytes alt: smallint (-500..15,000) -> 14 bytes surface:  tinyint(1) (0..32) , road type: tinyint(1) (0..32) -> 16 bytes (only first)
            byte[] blob = new byte[Count * version + 1]; //version number
            blob[0] = version;
            int i = 1;
            foreach (IMarkPoint trp in this)
            {
                if (trp != null)
                {
                    BitConverter.GetBytes((float)trp.Lat).CopyTo(blob, i);
                    i += 4;
                    BitConverter.GetBytes((float)trp.Lon).CopyTo(blob, i);
                    i += 4;
                    BitConverter.GetBytes((float)trp.TotalSeconds).CopyTo(blob, i);
                    i += 4;
                    BitConverter.GetBytes((short)trp.Alt).CopyTo(blob, i);
                    i += 2;
                    // A point that is not a Trackpoint passes null to GetIndex.
                    blob[i] = TagsSurface.GetIndex((trp as Trackpoint)?.Surface); 
                    i ++;
                    // The road byte is always written as 0.
                    blob[i] = 0;
                    i ++;
                    //16 bytes per trp
                }
            }
            return blob;
        }


        /// <summary>
        /// Old Code
        /// </summary>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Segment_old(byte[] value)
        {
            try
            {
                if (value != null)
                {
                    int k = 0;
                    while (k < value.Length)
                    {
                        Trackpoint trp = new Trackpoint();
                        trp.Lat = BitConverter.ToSingle(value, k);
                        k += 4;
                        trp.Lon = BitConverter.ToSingle(value, k);
                        k += 4;
                        trp.TotalSeconds = BitConverter.ToSingle(value, k);
                        k += 4;
                        this.Add(trp);
                    }
                }
            }
            catch (Exception) //some error in gpx -> old import
            {
                this.Clear();
                int k = 0;
                while (k < value.Length)
                {
                    Trackpoint trp = new Trackpoint();
                    trp.Lat = BitConverter.ToSingle(value, k);
                    k += 4;
                    trp.Lon = BitConverter.ToSingle(value, k);
                    k += 4;
                    Add(trp);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ToBlob_old()
        {
            byte[] blob = new byte[Count * 12];
            int i = 0;
            foreach (IMarkPoint trp in this)
            {
                if (trp != null)
                {
                    BitConverter.GetBytes((float)trp.Lat).CopyTo(blob, i);
                    i += 4;
                    BitConverter.GetBytes((float)trp.Lon).CopyTo(blob, i);
                    i += 4;
                    BitConverter.GetBytes((float)trp.TotalSeconds).CopyTo(blob, i);
                    i += 4;
                }
            }
            return blob;
        }
    }
}
