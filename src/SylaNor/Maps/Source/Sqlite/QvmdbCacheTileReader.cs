using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanraVia.Db;
using SQLite;

namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// The program's own tile cache (a qvmdb database): the table MapTile(Z, X, Y, Tile) in the XYZ scheme.
    /// </summary>
    public class QvmdbCacheTileReader : ISqliteMapType, ITiledMap
    {
        public SQLiteConnectionEx Connection { get; set; }

        public MapItem MapInfo { get; private set; }

        public bool IsConcrete(List<TableItem> tables)
        {
            return tables.Any(t => t.name == nameof(MapTile));
        }

        public void UpdateMapInfo()
        {
            MapInfo = new MapItem { Name = Path.GetFileNameWithoutExtension(Connection.DatabasePath), Url = Connection.DatabasePath };
        }

        public byte[] GetTile(int z, int x, int y)
        {
            return Connection.ExecuteScalar<byte[]>("SELECT Tile FROM MapTile WHERE Z = ? AND X = ? AND Y = ?", z, x, y);
        }
    }
}
