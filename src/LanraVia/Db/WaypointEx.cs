using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A waypoint of a database.
    /// </summary>
    public class WaypointEx : IMarkEx
    {
        /// <summary>A waypoint, or a point of interest found by a search; id is the source's id of it.</summary>
        public WaypointEx(IMark waypoint, ViewModel viewmodel = null, long id = 0)
        {
            Mark = waypoint;
            Viewmodel = viewmodel;
            ID = id;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Waypoint;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>The waypoint as a one-point segment.</summary>
        public Segments Track
        {
            get => new Segments { new Segment(Startpoint) };
            set { }
        }
        public Coordinate Startpoint => Mark is PoiMark poi ? poi.Coordinate : (Mark as Waypoint).Coordinate;
        public LocationArea BoundingBox => new LocationArea(Startpoint);
        public IMarkEx Clone => new WaypointEx((Waypoint)Mark.Clone, Viewmodel);

        public void Save(bool full_save)
        {
            Viewmodel?.SaveMark(Mark);
        }
    }
}
