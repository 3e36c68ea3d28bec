/*
 * Recognises MBTiles SQLite files by their tiles and metadata tables, fills MapInfo from the
 * metadata rows and reads single tiles addressed in the XYZ scheme. Connection must be set before
 * UpdateMapInfo or GetTile, and each UpdateMapInfo call replaces MapInfo with a new item.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanraVia.Geo;
using LanraVia.Db;
using LanraVia.Maps.Projection;
using SQLite;

namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// MBTiles raster map: metadata(name, value) and tiles(zoom_level, tile_column, tile_row, tile_data), rows
    /// counted from the south edge (TMS), in spherical Mercator.
    /// </summary>
    public class MapboxRasterTileReader : ISqliteMapType, ITiledMap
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
            return tables.Any(t => t.name == "tiles") && tables.Any(t => t.name == "metadata");
        }

        public void UpdateMapInfo()
        {
            // ToDictionary throws when the metadata table holds the same name twice.
            var metadata = Connection.QuerySimple<Metadata>("SELECT name, value FROM metadata").ToDictionary(m => m.name, m => m.value);
            // The file name without its extension is the default name, which a "name" row in the
            // metadata replaces.
            MapInfo = new MapItem { Name = Path.GetFileNameWithoutExtension(Connection.DatabasePath), Url = Connection.DatabasePath };
            if (metadata.TryGetValue("name", out var name))
                MapInfo.Name = name;
            if (metadata.TryGetValue("description", out var description))
                MapInfo.Info = description;
            // bounds: left, bottom, right, top in degrees
            if (metadata.TryGetValue("bounds", out var bounds))
            {
                // The bounds value must hold at least four comma-separated numbers; with fewer,
                // the index reads below throw.
                var b = bounds.Split(',').Select(Units.StringToDouble).ToArray();
                MapInfo.AreaWest = b[0];
                MapInfo.AreaSouth = b[1];
                MapInfo.AreaEast = b[2];
                MapInfo.AreaNorth = b[3];
            }
            // The calibration is always set to spherical Mercator, whatever the metadata says.
            MapInfo.Calibration.CalMode = CalMode.Proj4;
            MapInfo.Calibration.ProjParams = "+proj=merc";
        }

        public byte[] GetTile(int z, int x, int y)
        {
            // MBTiles counts rows from the south edge, so the XYZ row is flipped: at z = 3 there
            // are 8 rows, and y = 2 becomes tile_row 7 - 2 = 5.
            return Connection.ExecuteScalar<byte[]>("SELECT tile_data FROM tiles WHERE zoom_level = ? AND tile_column = ? AND tile_row = ?", z, x, (1 << z) - 1 - y);
        }
    }
}
