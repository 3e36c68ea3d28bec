/*
 * Wraps a Trackpoint with its view model and, where it can be found, its track as Parent, acting
 * as a single-point mark whose start and bounding area are the point's coordinate. Saving stores
 * only this point through the view model.
 */
using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A point of a track together with its track.
    /// </summary>
    public class TrackpointEx : IMarkPointEx
    {
        public TrackpointEx(Trackpoint trackpoint, TrackEx parent)
        {
            Mark = trackpoint;
            Parent = parent;
            // With a null parent the view model is null too.
            Viewmodel = parent?.Viewmodel;
        }

        public TrackpointEx(Trackpoint trackpoint, ViewModel viewmodel)
        {
            Mark = trackpoint;
            Viewmodel = viewmodel;
            // The track is looked up by IdParent; if none is found, Parent stays null.
            var track = viewmodel?.GetMark(trackpoint.IdParent, EnumsConsts.eDatatypes.Track) as Track;
            if (track != null)
                Parent = new TrackEx(track, viewmodel);
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Trackpoint;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => (Mark as Trackpoint).Coordinate;
        public LocationArea BoundingBox => new LocationArea(Startpoint);
        /// <summary>
        /// The clone takes its view model from Parent, so a point without a track gets a clone with
        /// no view model.
        /// </summary>
        public IMarkEx Clone => new TrackpointEx((Trackpoint)Mark.Clone, Parent as TrackEx);

        public void Save(bool full_save)
        {
            // full_save makes no difference here.
            Viewmodel?.SavePoint((Trackpoint)Mark);
        }

        public IMarkEx Parent { get; }
    }
}
