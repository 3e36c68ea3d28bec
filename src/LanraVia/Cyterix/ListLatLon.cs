/*
 * Holds map-rendering settings and polyline/polygon geometry made of float latitude/longitude
 * points, and converts that geometry to and from packed byte arrays. Several rings share one flat
 * list: in memory they are split by LatLon.Empty points, and CreateFromBytes turns those
 * separators into OuterInnerIdx offsets. The static helpers chain loose segments whose endpoints
 * lie within 10 of each other (CalcDistanceMeter), using JoinDirected. Boundingbox is computed
 * lazily from the points and cached, and Center and Cut read it. Reduce simplifies each ring
 * separately using the OuterInnerIdx offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LanraVia.Geo;
using LanraVia.Crypt.Zip;

namespace LanraVia.Cyterix
{

    /// <summary>
    /// Plain holder for a render theme: a name, its icon bytes and its XML text.
    /// </summary>
    public class RenderTheme
    {
        string _Name;
        byte[] _Icons;
        string _Xml;
        public string Name { get => _Name; set => _Name = value; }
        public byte[] Icons { get => _Icons; set => _Icons = value; }
        public string Xml { get => _Xml; set => _Xml = value; }
    }

    /// <summary>
    /// Vector-map rendering options; a new instance starts with neutral scaling, no offsets, no
    /// transparency and no POI category filter.
    /// </summary>
    public class VecmapSettings
    {
        float _LineFactor;
        float _IconFactor;
        float _FontFactor;
        float _AreaTransparency;
        int _ReplaceColorTransparent;
        bool _DoReplaceColorTransparent;
        int _ZoomOffset;
        int _ZoomOffsetPois;
        /// <summary>
        /// Set by its initializer rather than the constructor, so a new instance starts with this
        /// true.
        /// </summary>
        bool _RenderMapsforgeInternalPois=true;
        int _PoiGroupsVisible;
        List<string> _VisiblePoiCategories;
        string _RenderTheme;
        public float LineFactor { get => _LineFactor; set => _LineFactor = value; }
        public float IconFactor { get => _IconFactor; set => _IconFactor = value; }
        public float FontFactor { get => _FontFactor; set => _FontFactor = value; }
        public float AreaTransparency { get => _AreaTransparency; set => _AreaTransparency = value; }
        /// <summary>
        /// True when AreaTransparency is non-zero or colour replacement is switched on, even if
        /// ReplaceColorTransparent is 0.
        /// </summary>
        public bool HasAnyTransparency { get => AreaTransparency != 0 || DoReplaceColorTransparent; }
        public int ReplaceColorTransparent { get => _ReplaceColorTransparent; set => _ReplaceColorTransparent = value; }
        public bool DoReplaceColorTransparent { get => _DoReplaceColorTransparent; set => _DoReplaceColorTransparent = value; }
        public int ZoomOffset { get => _ZoomOffset; set => _ZoomOffset = value; }
        public int ZoomOffsetPois { get => _ZoomOffsetPois; set => _ZoomOffsetPois = value; }
        [Obsolete("use VisiblePoiCategories from now on")]
        public int PoiGroupsVisible { get => _PoiGroupsVisible; set => _PoiGroupsVisible = value; }
        public bool RenderMapsforgeInternalPois { get => _RenderMapsforgeInternalPois; set => _RenderMapsforgeInternalPois = value; }
        public List<string> VisiblePoiCategories { get => _VisiblePoiCategories; set => _VisiblePoiCategories = value; }
        public string RenderTheme { get => _RenderTheme; set => _RenderTheme = value; }

        public VecmapSettings()
        {
            LineFactor = 1;
            IconFactor = 1;
            FontFactor = 1;
            ZoomOffset = 0;
            ZoomOffsetPois = 0;
            RenderTheme = string.Empty;
            AreaTransparency = 0;
            VisiblePoiCategories = new List<string>();
            PoiGroupsVisible = 0;
        }
    }

    public class LatLon
    {
        /// <summary>
        /// Shared (0,0) point that ListLatLon uses as the separator between rings; LatLon.Equals
        /// treats any point within 1E-5 degrees of it as a separator.
        /// </summary>
        public static LatLon Empty = new LatLon() { Lat = 0, Lon = 0 };
        float _Lat, _Lon, _Alt;
        public float Lat { get => _Lat; set => _Lat = value; }
        public float Lon { get => _Lon; set => _Lon = value; }
        public float Alt { get => _Alt; set => _Alt = value; }
        /// <summary>
        /// Packs the point into one number: (Lat+90)*1E5 and (Lon+180)*1E5 are truncated to int and
        /// written as decimal text joined by "00". Example: Lat 10, Lon 20 give 10000000 and
        /// 20000000, so the result is 100000000020000000. Alt is ignored.
        /// </summary>
        public long ToLong
        {
            get
            {
                double pr = 1E5;
                return long.Parse((((int)((Lat + 90) * pr)).ToString() + "00" + ((int)((Lon + 180) * pr)).ToString()));
            }
        }

        /// <summary>
        /// Points match when both coordinates are identical, or when each differs by less than 1E-5
        /// degrees; Alt is not compared.
        /// </summary>
        public bool Equals(LatLon ll)
        {
            if (ll.Lat == Lat && ll.Lon == Lon)
                return true;

            if (Math.Abs(ll.Lat - Lat) < 1E-5 && Math.Abs(ll.Lon - Lon) < 1E-5)
                return true;
            return false;
        }
    }

    public class ListLatLon : List<LatLon>
    {
        #region --- static ---

        static int total0, total1;

        /// <summary>
        /// Reads 8 bytes per point, Lat float then Lon float. Separator points are not stored; each
        /// one records the current count as a ring boundary. Example: A,B,sep,C,D gives points
        /// A,B,C,D and OuterInnerIdx [0,2,4]. Without separators OuterInnerIdx stays null, and a
        /// null array gives an empty list.
        /// </summary>
        public static ListLatLon CreateFromBytes(byte[] coords)
        {
            if (coords == null)
                return new ListLatLon();

            ListLatLon ret = new ListLatLon();
            List<int> outers = null;
            for (int index = 0; index < coords.Length; )
            {
                LatLon ll = new LatLon();
                ll.Lat = BitConverter.ToSingle(coords, index);
                index += 4;
                ll.Lon = BitConverter.ToSingle(coords, index);
                index += 4;

                if (ll.Equals(LatLon.Empty)) // empty separator
                {
                    if (outers == null)
                        outers = new List<int>() { 0 };
                    outers.Add(ret.Count);
                }
                else
                {
                    ret.Add(ll);
                }
            }
            if (outers != null)
            {
                outers.Add(ret.Count);
                ret.OuterInnerIdx = outers.ToArray();
            }
            return ret;
        }

        /// <summary>
        /// Delta encoding: each step from the previous point is scaled by 1E5 and rounded. With
        /// fewer than 4 points, or a step outside the 16-bit range, it returns the plain
        /// ToBytesArray layout without a header.
        /// </summary>
        public byte[] ToBytesArrayTestCompress()
        {
            if (Count < 4) return ToBytesArray();

            int pr = 100000;
            List<int> listx = new List<int>();
            List<int> listy = new List<int>();
            LatLon p0 = this[0];
            for (int i = 1; i < Count; i++)
            {
                int x = (int)Math.Round((this[i].Lon - p0.Lon) * pr, 0);
                int y = (int)Math.Round((this[i].Lat - p0.Lat) * pr, 0);
                listx.Add(x);
                listy.Add(y);
                p0 = this[i];
            }

            int min = Math.Min(listx.Min(), listy.Min());
            int max = Math.Max(listx.Max(), listy.Max());
            bool fits8bit = min >= -128 && !(max > 127);
            bool fits16bit = min >= -32768 && !(max > 32767);

            if (!fits8bit && !fits16bit)
                return ToBytesArray();

            // Layout: int mode (1 or 2), first point as two floats, one Lon/Lat delta pair per
            // step, then the last point as two floats.
            List<byte> bytes = new List<byte>();
            if (fits8bit)
                bytes.AddRange(BitConverter.GetBytes(1));
            else if (fits16bit)
                bytes.AddRange(BitConverter.GetBytes(2));
            bytes.AddRange(BitConverter.GetBytes(this[0].Lat));
            bytes.AddRange(BitConverter.GetBytes(this[0].Lon));
            for (int i = 0; i < listx.Count; i++)
            {
                if (fits8bit)
                {
                    // In mode 1 the value is shifted by 128 into a byte and written as a 2-byte
                    // Int16. Example: a Lon step of 0.00012 becomes 12, which is stored as 140.
                    bytes.AddRange(BitConverter.GetBytes((Int16)(Byte)(listx[i] + 128))); // must be short because 128
                    bytes.AddRange(BitConverter.GetBytes((Int16)(Byte)(listy[i] + 128)));
                }
                else if (fits16bit)
                {
                    bytes.AddRange(BitConverter.GetBytes((short)listx[i]));
                    bytes.AddRange(BitConverter.GetBytes((short)listy[i]));
                }
            }
            bytes.AddRange(BitConverter.GetBytes(this[Count - 1].Lat));
            bytes.AddRange(BitConverter.GetBytes(this[Count - 1].Lon));
            return bytes.ToArray();
        }

        public byte[] ToBytesArrayNew_zip()
        {
            // Passes the plain 8-bytes-per-point layout to ZipTools.Compress.
            return ZipTools.Compress(ToBytesArray()); 
        }

        /// <summary>
        /// Builds one chain by repeatedly taking the first segment that JoinDirected accepts within
        /// 10 and removing it from the caller's list. The first pass always takes segment 0,
        /// because the chain is still empty. Stops when no segment joins, so unjoined segments stay
        /// in the caller's list.
        /// </summary>
        public static ListLatLon PolygonSingleFromUnsortedList(List<ListLatLon> unsorted_listlatlon)
        {
            ListLatLon ll = new ListLatLon();
            while (unsorted_listlatlon.Count > 0)
            {
                bool success = false;
                for (int i = 0; i < unsorted_listlatlon.Count; i++)
                {
                    if (success = ll.JoinDirected(unsorted_listlatlon[i], 10))
                    {
                        unsorted_listlatlon.RemoveAt(i);
                        break;
                    }
                }
                if (!success)
                {
                    break;
                }
            }
            return ll;
        }

        /// <summary>
        /// For each segment not yet used, starts a new chain and makes one forward pass that tries
        /// to join the later segments. Joined entries are set to null in the caller's list so later
        /// passes skip them. A segment that only fits after a later join starts its own chain.
        /// Chains are joined with AddList separators, and OuterInnerIdx is not set.
        /// </summary>
        public static ListLatLon PolyMultiFromUnsortedList(List<ListLatLon> unsorted_listlatlon)
        {
            ListLatLon ret = new ListLatLon();
            int unsortedcountnull = 0;
            for (int i = 0; i < unsorted_listlatlon.Count; i++) // loop over single polygons
            {
                if (unsorted_listlatlon[i] == null) continue;

                ListLatLon ll = new ListLatLon();
                for (int k = i; k < unsorted_listlatlon.Count; k++) // try to join other polygons
                {
                    if (ll.JoinDirected(unsorted_listlatlon[k], 10))
                    {
                        unsorted_listlatlon[k] = null;
                        unsortedcountnull++;
                    }
                }
                ret.AddList(ll);
            }
            int sortedcount = unsortedcountnull;
            int total = unsorted_listlatlon.Count;
            return ret;
        }

        /// <summary>
        /// Skips a null or empty list. It inserts a LatLon.Empty separator only when this list
        /// already has points, so the first ring has no leading separator.
        /// </summary>
        public void AddList(ListLatLon lll)
        {
            if (lll == null || lll.Count == 0) return;
            if (this.Count > 0)
            {
                this.Add(LatLon.Empty); // seperator
            }
            this.AddRange(lll);
        }

        /// <summary>
        /// An empty chain takes lll whole. Otherwise it compares four endpoint distances:
        /// first-first, first-last, last-first, last-last. If the smallest is at most
        /// maxdist_meter, both lists are turned so the matching ends meet and lll is appended. On a
        /// tie the lower index wins. Both meeting points are kept.
        /// </summary>
        private bool JoinDirected(ListLatLon lll, double maxdist_meter)
        {
            if (lll == null) return false;
            if (this.Count == 0)
            {
                this.AddRange(lll);
                return true;
            }
            List<double> dists = new List<double>();
            dists.Add(Calculations.CalcDistanceMeter((double)FirstPoint.Lat, (double)FirstPoint.Lon, (double)lll.FirstPoint.Lat, (double)lll.FirstPoint.Lon));
            dists.Add(Calculations.CalcDistanceMeter((double)FirstPoint.Lat, (double)FirstPoint.Lon, (double)lll.LastPoint.Lat, (double)lll.LastPoint.Lon));
            dists.Add(Calculations.CalcDistanceMeter((double)LastPoint.Lat, (double)LastPoint.Lon, (double)lll.FirstPoint.Lat, (double)lll.FirstPoint.Lon));
            dists.Add(Calculations.CalcDistanceMeter((double)LastPoint.Lat, (double)LastPoint.Lon, (double)lll.LastPoint.Lat, (double)lll.LastPoint.Lon));
            double mindist = dists.Min();
            if (mindist > maxdist_meter)
            {
                return false;
            }

            int mindistidx = dists.IndexOf(mindist);
            if (mindistidx == 0)
            {
                // Reversing this list in place moves its first point to its end, so lll can follow
                // it.
                this.Reverse();
                this.AddRange(lll);
            }
            else if (mindistidx == 1)
            {
                this.Reverse();

                // Reverses the caller's segment in place; the reversal stays visible to whoever
                // holds lll.
                lll.Reverse();
                this.AddRange(lll);
            }
            else if (mindistidx == 2)
            {
                this.AddRange(lll);
            }
            else if (mindistidx == 3)
            {
                lll.Reverse();
                this.AddRange(lll);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Ring boundaries: it starts with 0 and ends with Count, and ring r spans indexes from
        /// OuterInnerIdx[r-1] up to but not including OuterInnerIdx[r].
        /// </summary>
        public int[] OuterInnerIdx { get => _outerInnerIdx; set { _outerInnerIdx = value; if (_outerInnerIdx != null) { var max = OuterInnerIdx.Distinct().Count(); var l1 = OuterInnerIdx.Count(); } } }

        /// <summary>
        /// Writes 8 bytes per point, Lat then Lon, and drops Alt. Separator points in the list are
        /// written as (0,0), which CreateFromBytes reads back as ring boundaries.
        /// </summary>
        public byte[] ToBytesArray()
        {
            byte[] ret = new byte[this.Count * 8];
            int ret_idx = 0;
            foreach (var ll in this)
            {
                BitConverter.GetBytes(ll.Lat).CopyTo(ret, ret_idx);
                ret_idx += 4;
                BitConverter.GetBytes(ll.Lon).CopyTo(ret, ret_idx);
                ret_idx += 4;
            }
            return ret;
        }

        /// <summary>
        /// Splits the list into count = len/points_per_segment + 1 pieces of seg = len/count + 1
        /// points. Each step advances seg-1, so neighbouring pieces share one point. Example: len
        /// 10, per-segment 4 gives count 3 and seg 4, producing pieces starting at indexes 0, 3 and
        /// 6. A list with 0 or 1 points gives no pieces.
        /// </summary>
        public List<ListLatLon> Cut(int points_per_segment)
        {
            List <ListLatLon> ret = new List<ListLatLon>();
            int len = this.Count;
            int count = (int)(len / points_per_segment) + 1;
            int seg = (int)(len / count) + 1;
            for (int i = 0; i < len - 1;)
            {
                int idxlen = i + seg < len ? seg : len - i;
                var sublist = this.GetRange(i, idxlen);
                ListLatLon sublist0 = new ListLatLon();
                sublist0.AddRange(sublist);
                // Reading the piece's Boundingbox first computes its own box, and then the Z range
                // is overwritten with the parent's.
                sublist0.Boundingbox.Z0 = this.Boundingbox.Z0;
                sublist0.Boundingbox.Z1 = this.Boundingbox.Z1;
                ret.Add(sublist0);
                i += seg - 1;
            }
            return ret;
        }
        BoundingBox _bb = null;
        private int[] _outerInnerIdx;

        /// <summary>
        /// Computed on first read from all non-separator points (X is Lon, Y is Lat, Z is Alt) and
        /// then kept until the setter replaces it. It needs at least one non-separator point,
        /// because Enumerable.Min throws on an empty sequence.
        /// </summary>
        public BoundingBox Boundingbox
        {
            get
            {
                if (_bb == null)
                {
                    var lls = this.Where(x => !x.Equals(LatLon.Empty)).ToList();
                    _bb = new BoundingBox()
                    {
                        X0 = lls.Min(x => x.Lon),
                        X1 = lls.Max(x => x.Lon),
                        Y0 = lls.Min(x => x.Lat),
                        Y1 = lls.Max(x => x.Lat),
                        Z0 = lls.Min(x => x.Alt),
                        Z1 = lls.Max(x => x.Alt),
                    };
                }
                return _bb;
            }
            set
            {
                _bb = value;
            }
        }
        /// <summary>
        /// The midpoint of the bounding box; Alt is left at 0.
        /// </summary>
        public LatLon Center { get => new LatLon() { Lat = (Boundingbox.Y0 + Boundingbox.Y1) / 2, Lon = (Boundingbox.X0 + Boundingbox.X1) / 2 }; }

        public LatLon FirstPoint { get { return Count > 0 ? this[0] : null; } }
        public LatLon LastPoint { get { return Count > 0 ? this[Count - 1] : null; } }
        /// <summary>
        /// Needs more than 2 points, and the first and last points must match within 1E-5 degrees.
        /// </summary>
        public bool IsClosed { get { return (Count > 2 && FirstPoint.Equals(LastPoint)); } }

        /// <summary>
        /// Linear scan with strict less-than, so the first of equally close points wins. An empty
        /// list returns double.MaxValue with idx -1.
        /// </summary>
        public double GetClosestPointDistance(double lat, double lon, out int idx)
        {
            double distdegmin = double.MaxValue;
            idx = -1;
            for (int i = 0; i < this.Count; i++)
            {
                var d = Calculations.CalcDistDegreeQuick(lat, lon, this[i].Lat, this[i].Lon);
                if (d < distdegmin)
                {
                    distdegmin = d;
                    idx = i;
                }
            }
            return distdegmin;
        }

        public void CloseIfOpen()
        {
            if (!IsClosed)
            {
                // Appends the same LatLon object as the first point, not a copy.
                this.Add(this[0]);
            }
        }

        /// <summary>
        /// The tolerance is the smaller of the per-pixel lat/lon sizes, doubled when there are more
        /// than 10000 points. A zero size makes the method return with no change.
        /// </summary>
        public void Reduce(double latperpixel, double lonperpixel, out int countreduced)
        {
            countreduced = 0;
            if (latperpixel == 0 || lonperpixel == 0)
                return;

            double p = 1;
            if (Count > 10000) p = 2;

            double idpd = p * Math.Min(latperpixel, lonperpixel);
            int countold = this.Count;
            if (OuterInnerIdx != null)
            {
                List<LatLon> reducedoi = new List<LatLon>();
                List<int> reducedoisnew = new List<int>() { 0 };
                for (int oii = 1; oii < OuterInnerIdx.Length; oii++)
                {
                    List<LatLon> oiill = new List<LatLon>();
                    for (int i = OuterInnerIdx[oii - 1]; i < OuterInnerIdx[oii]; i++)
                        oiill.Add(this[i]);

                    // Each ring is simplified separately; a null result keeps the ring unchanged.
                    var oiillreduced = DouglasPeuckerLLL.Reduce(oiill, idpd, out double oiperc);
                    if (oiillreduced == null)
                        oiillreduced = oiill;

                    // Rings reduced to one point or none are dropped and get no offset. Example:
                    // OuterInnerIdx [0,100,130] with rings reduced to 40 and 1 points gives 40
                    // points and [0,40].
                    if (oiillreduced.Count > 1)
                    {
                        reducedoi.AddRange(oiillreduced);
                        reducedoisnew.Add(reducedoisnew.Last() + oiillreduced.Count);
                    }
                }
                this.Clear();
                this.AddRange(reducedoi);
                this.OuterInnerIdx = reducedoisnew.ToArray();
            }
            else
            {
                var reduced = DouglasPeuckerLLL.Reduce(this, idpd, out double perc);
                if (reduced != null)
                {
                    this.Clear();
                    this.AddRange(reduced);
                }
            }
            int countnew = Count;
            // New count minus old count, so removed points give a negative value: 500 reduced to
            // 200 gives -300.
            countreduced = countnew- countold;
        }

        public void Clip(double north, double south, double east, double west)
        {
        }
    }

}
