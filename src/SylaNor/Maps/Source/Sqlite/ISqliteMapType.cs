using System.Collections.Generic;
using LanraVia.Db;
using SQLite;

namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// A map format kept in a SQLite file. SqliteMapManager asks each format in turn whether a file's table list is
    /// its own (IsConcrete), hands the matching one the open connection and lets it describe the map.
    /// </summary>
    public interface ISqliteMapType
    {
        bool IsConcrete(List<TableItem> tables);
        SQLiteConnectionEx Connection { set; }
        void UpdateMapInfo();
        MapItem MapInfo { get; }
    }
}
