using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace SQLite
{
    /// <summary>
    /// What SQLiteConnectionEx and UndoRedo call on sqlite-net's SQLiteConnection beyond the package: queries with a
    /// given column list, the vector-map rows, the list and count of tables, cancelling, and a column's declared type.
    /// </summary>
    public static class SQLiteConnectionExtensions
    {
        // Declared column types (lower case) by column name, read from the tables that GetTables listed.
        static readonly ConcurrentDictionary<string, string> _columnTypes = new ConcurrentDictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>A query whose SQL names its columns (Waypoint.SqlSelectAll ...); the rows are read as they are enumerated.</summary>
        public static IEnumerable<T> DeferredQueryFAST<T>(this SQLiteConnection conn, string query, params object[] args) where T : new()
        {
            return conn.DeferredQuery<T>(query, args);
        }

        /// <summary>Lines of a vector map.</summary>
        public static IEnumerable<LanraVia.Cyterix.Line> DeferredQueryLines(this SQLiteConnection conn, string query, params object[] args)
        {
            return conn.DeferredQuery<LanraVia.Cyterix.Line>(query, args);
        }

        /// <summary>Points of interest of a vector map.</summary>
        public static IEnumerable<LanraVia.Cyterix.Poi> DeferredQueryPois(this SQLiteConnection conn, string query, params object[] args)
        {
            return conn.DeferredQuery<LanraVia.Cyterix.Poi>(query, args);
        }

        /// <summary>The file's own tables (sqlite_master, without SQLite's internal ones).</summary>
        public static IEnumerable<TableItem> GetTables(this SQLiteConnection conn)
        {
            var tables = conn.Query<TableItem>("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'");
            foreach (var table in tables)
                foreach (var col in conn.Query<ColumnDeclaration>($"PRAGMA table_info(\"{table.name}\")"))
                    _columnTypes[col.name] = col.type?.ToLowerInvariant();
            return tables;
        }

        /// <summary>Count of the file's own tables; 0 for a new, empty file.</summary>
        public static int GetTableCounts(this SQLiteConnection conn)
        {
            return conn.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'");
        }

        /// <summary>Stops the statement running on the connection (sqlite3_interrupt).</summary>
        public static void CancelAllOperations(this SQLiteConnection conn)
        {
            SQLitePCL.raw.sqlite3_interrupt(conn.Handle);
        }

        extension(SQLiteConnection.ColumnInfo column)
        {
            /// <summary>The declared type of the column (varchar, integer, float, bigint, blob ...), as found by GetTables.</summary>
            public string ColumnType => _columnTypes.TryGetValue(column.Name, out var type) ? type : null;
        }

        class ColumnDeclaration
        {
            public string name { get; set; }
            public string type { get; set; }
        }
    }
}
