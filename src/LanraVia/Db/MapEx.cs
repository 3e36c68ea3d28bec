using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A map of a database.
    /// </summary>
    public class MapEx : IMarkEx
    {
        public MapEx(MapItem map, ViewModel viewmodel)
        {
            Mark = map;
            Viewmodel = viewmodel;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Map;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        /// <summary>The centre of the area the map covers.</summary>
        public Coordinate Startpoint => BoundingBox.Center;
        public LocationArea BoundingBox => new LocationArea(((MapItem)Mark).AreaNorth, ((MapItem)Mark).AreaWest, ((MapItem)Mark).AreaSouth, ((MapItem)Mark).AreaEast);
        public IMarkEx Clone => new MapEx((MapItem)Mark.Clone, Viewmodel);

        public void Save(bool full_save)
        {
            Viewmodel?.SaveMark(Mark);
        }

        /// <summary>The map is not shown.</summary>
        public bool Hidden { get; set; }
        /// <summary>The opened vector map (.cyterix) of this map, when one is loaded.</summary>
        public Cyterix.VectorMap VectorMap { get; set; }

        /// <summary>The search that supplies the points of interest of an online POI layer, or null.</summary>
        public object PoiSource { get; set; }
    }
}
