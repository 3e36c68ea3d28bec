/*
 * Recognises Mapsforge POI SQLite files by their poi_index and metadata tables and describes them
 * in MapInfo. It reads no tiles, and Connection must be set before UpdateMapInfo.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanraVia.Geo;
using LanraVia.Db;
using SQLite;

namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// Mapsforge POI database: poi_index (R-tree), poi_data, poi_categories and metadata(name, value). Its points are
    /// drawn as a vector layer, so it serves no tiles.
    /// </summary>
    public class MapsforgePoisVectorMapSource : ISqliteMapType
    {
        class Metadata
        {
            public string name { get; set; }
            public string value { get; set; }
        }

        public SQLiteConnectionEx Connection { get; set; }

        public MapItem MapInfo { get; private set; }

        public bool IsConcrete(List<TableItem> tables)
        {
            return tables.Any(t => t.name == "poi_index") && tables.Any(t => t.name == "metadata");
        }

        public void UpdateMapInfo()
        {
            // Duplicate names in metadata make ToDictionary throw.
            var metadata = Connection.QuerySimple<Metadata>("SELECT name, value FROM metadata").ToDictionary(m => m.name, m => m.value);
            // The file name without extension stays the map's name, since no metadata row replaces
            // it here.
            MapInfo = new MapItem { Name = Path.GetFileNameWithoutExtension(Connection.DatabasePath), Url = Connection.DatabasePath };
            if (metadata.TryGetValue("comment", out var comment))
                MapInfo.Info = comment;
            // bounds: minLat, minLon, maxLat, maxLon
            if (metadata.TryGetValue("bounds", out var bounds))
            {
                // Latitude comes before longitude here, unlike MBTiles: "47.1,8.2,47.9,9.0" gives
                // south 47.1, west 8.2, north 47.9 and east 9.0. Fewer than four numbers make the
                // index reads throw.
                var b = bounds.Split(',').Select(Units.StringToDouble).ToArray();
                MapInfo.AreaSouth = b[0];
                MapInfo.AreaWest = b[1];
                MapInfo.AreaNorth = b[2];
                MapInfo.AreaEast = b[3];
            }
        }
    }
}
