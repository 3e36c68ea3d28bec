using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A track of a database with its points (Segments, loaded on first use).
    /// </summary>
    public class TrackEx : IMarkEx
    {
        Segments _track;

        public TrackEx(Track track, ViewModel viewmodel = null)
        {
            Mark = track;
            Viewmodel = viewmodel;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Track;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>The points; read from the database the first time (a track not yet stored has none).</summary>
        public Segments Track
        {
            get
            {
                if (_track == null)
                    _track = Viewmodel != null && Mark.Id != 0 ? new Segments(Viewmodel.GetTrackPoints(Mark)) : new Segments();
                return _track;
            }
            set { _track = value; }
        }
        public Coordinate Startpoint => Track.FirstPoint;
        public LocationArea BoundingBox => Track.BoundingBox;
        public IMarkEx Clone
        {
            get
            {
                // The points are copied whole (times, heart rate ...), not only their places.
                var segments = new Segments();
                foreach (var segment in Track)
                {
                    var copy = new Segment();
                    foreach (IMarkPoint point in segment)
                        copy.Add((IMarkPoint)((IMark)point).Clone);
                    segments.Add(copy);
                }
                return new TrackEx((Track)Mark.Clone, Viewmodel) { Track = segments };
            }
        }

        public void Save(bool full_save)
        {
            if (Viewmodel == null)
                return;
            Viewmodel.SaveMark(Mark);
            if (full_save)
            {
                Viewmodel.DeleteTrackPoints(Mark.Id, DeleteMode.Delete);
                Viewmodel.SavePointsAdd(Track.GetRenumberedList(Mark.Id));
            }
        }

        public int PointsCount => Track.CountPoints;

        /// <summary>Adds the point at the end of the last segment; a point with Fp starts a new segment.</summary>
        public void AddPoint(Trackpoint trackpoint) => Track.AddPoint(trackpoint);

        /// <summary>Adds a point at coo (time now) at the end; newsegment starts a new segment with it; flags are the point's.</summary>
        public void AppendPoint(Coordinate coo, bool newsegment, int flags)
        {
            AddPoint(new Trackpoint { Lat = coo.Latitude, Lon = coo.Longitude, Alt = coo.Altitude, Datetime = DateTime.UtcNow, Fp = newsegment, Flags = flags });
            NeedRecalc = true;
        }
    }
}
