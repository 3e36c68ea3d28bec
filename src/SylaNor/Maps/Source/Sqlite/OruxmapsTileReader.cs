/*
 * Recognises OruxMaps databases by their tiles and android_metadata tables and builds MapInfo from
 * the calibration XML in the database's folder. Tiles are read by x, y and z as stored, with no
 * row flip. Connection must be set before UpdateMapInfo or GetTile.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LanraVia.Db;
using LanraVia.Maps.Projection;
using SQLite;

namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// OruxMaps offline map: OruxMapsImages.db with tiles(x, y, z, image) and android_metadata, beside the
    /// calibration file &lt;name&gt;.otrk2.xml that names the map and gives each layer's bounds and corner points.
    /// </summary>
    public class OruxmapsTileReader : ISqliteMapType, ITiledMap
    {
        public SQLiteConnectionEx Connection { get; set; }

        public MapItem MapInfo { get; private set; }

        public bool IsConcrete(List<TableItem> tables)
        {
            return tables.Any(t => t.name == "tiles") && tables.Any(t => t.name == "android_metadata");
        }

        public void UpdateMapInfo()
        {
            // The map's files live in one folder, whose name is the default map name.
            var dir = Path.GetDirectoryName(Connection.DatabasePath);
            // Only the first file that GetFiles returns is read; without one, MapInfo keeps just
            // the folder name and Url.
            var xml = Directory.GetFiles(dir, "*.otrk2.xml").FirstOrDefault();
            MapInfo = new MapItem { Name = Path.GetFileName(dir), Url = Connection.DatabasePath };
            if (xml == null)
                return;

            OruxTracker orux;
            using (var stream = File.OpenRead(xml))
                orux = (OruxTracker)new XmlSerializer(typeof(OruxTracker)).Deserialize(stream);
            MapInfo.Name = orux.MapCalibration.MapName;

            // The layer with the most detail carries the calibration of the whole map.
            var layer = orux.MapCalibration.OruxTracker?.Select(o => o.MapCalibration).OrderByDescending(m => m.layerLevel).FirstOrDefault();
            // Null when the calibration lists no nested layers.
            if (layer == null)
                return;
            MapInfo.AreaNorth = (double)layer.MapBounds.maxLat;
            MapInfo.AreaSouth = (double)layer.MapBounds.minLat;
            MapInfo.AreaWest = (double)layer.MapBounds.minLon;
            MapInfo.AreaEast = (double)layer.MapBounds.maxLon;
            // A corner string ending in "R" puts the point on the right edge (x = width) and one
            // starting with "B" on the bottom edge (y = height), so "BR" maps to (width, height)
            // and "TL" to (0, 0) in the layer's pixels.
            foreach (var cp in layer.CalibrationPoints)
            {
                MapInfo.Calibration.CalibrationPoints.Add(new CalibrationInfo.CalibrationPoint
                {
                    GeoPoint = new CalibrationInfo.Point { X = (double)cp.lon, Y = (double)cp.lat },
                    MapPoint = new CalibrationInfo.Point
                    {
                        X = cp.corner.EndsWith("R") ? layer.MapDimensions.width : 0,
                        Y = cp.corner.StartsWith("B") ? layer.MapDimensions.height : 0
                    }
                });
            }
            // Each geographic point was stored with longitude as X and latitude as Y.
            MapInfo.Calibration.CalPointsAreLatLon = true;
            // Only a projection name starting with "Mercator" sets a Proj4 calibration; any other
            // name leaves CalMode as the new MapItem had it.
            if (layer.MapChunks.projection.StartsWith("Mercator"))
            {
                MapInfo.Calibration.CalMode = CalMode.Proj4;
                MapInfo.Calibration.ProjParams = "+proj=merc";
            }
        }

        public byte[] GetTile(int z, int x, int y)
        {
            // Parameters follow the query's order: x, y, then z.
            return Connection.ExecuteScalar<byte[]>("SELECT image FROM tiles WHERE x = ? AND y = ? AND z = ?", x, y, z);
        }
    }
}
