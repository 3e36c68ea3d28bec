/*
 * Builds SQL text for each entity type and runs it through an SQLiteConnectionEx, using the type's
 * Name as the table name. Reads return objects mapped by the connection's Query, and saves pick
 * Update or Insert by whether Id is 0. Mark and point deletes either flag rows through a Deleted
 * column or remove them. Points keep a pos order under their IdParent, which GetNewPos and
 * InsertAtPos maintain. Most write operations return 0 without touching the database when the
 * connection is read-only. The tile cache uses the MapTile table.
 */
using System;
using System.Collections.Generic;
using SQLite;
using LanraVia.Geo;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Text;
using System.Linq;

namespace LanraVia.Db
{
    class DataModel
    {
        internal SQLiteConnectionEx _conn;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataModel(SQLiteConnectionEx conn)
        {
            _conn = conn;
            // AutoCloseInit runs once, when the model takes the connection and before any query is
            // issued.
            _conn.AutoCloseInit();
        }


        internal bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _conn.IsReadOnly; }
        }
        internal bool AutoClose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _conn.AutoClose; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Close()
        {
            try
            {
                // Disposing the connection makes this model unusable for further queries.
                _conn.Dispose();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DebugFillSomeTestData(EnumsConsts.eDatatypes whichdata)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int CreateTable<T>()
        {
            int res = 0;

            // On a read-only connection no schema change is attempted, and the result is 0.
            if (IsReadOnly)
                return res;

            try
            {
                res = _conn.CreateTable<T>();
            }
            catch (Exception)
            {
                throw;
            }

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableQuery<T> Table<T>() where T : new()
        {
            // Returns a LINQ-style query from the connection for callers that filter in code
            // rather than in SQL text.
            return _conn.Table<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<Categorie> GetCategories(EnumsConsts.eDatatypes datatype)
        {
            Type t = typeof(Categorie);
            string tabellm = t.Name; // "Categorie";

            StringBuilder sb = new StringBuilder();
            // The enum is written into the SQL as its int value.
            sb.AppendFormat("SELECT * FROM {0} WHERE [Datatype]={1}", tabellm, (int)datatype);
            string sql = sb.ToString();

            return _conn.Query<Categorie>(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal T GetPoint<T>(int id) where T : IMarkPoint, new()
        {
            if (Debugger.IsAttached)
                Debugger.Break();
            Type t = typeof(T);
            string tabellm = t.Name;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT * FROM {0} WHERE [Id]={1}", tabellm, id);
            string sql = sb.ToString();
            // FirstOrDefault gives default(T) when no row has the id.
            return _conn.Query<T>(sql).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetPointsInArea<T>(LanraVia.Geo.LocationArea area) where T : IMarkPoint, new()
        {
            StringBuilder sb = new StringBuilder();
            // BETWEEN is inclusive, so points on the edges are included. The range matches only
            // when South ≤ North and West ≤ East.
            sb.AppendFormat(" ( [Lat] BETWEEN {0} AND {1} AND [Lon] BETWEEN {2} AND {3} ) ", area.South, area.North, area.West, area.East);
            string where = sb.ToString();
            where = where.Replace(",", ".");

            Type t = typeof(T);
            string tabellm = t.Name;
            sb.Clear();
            sb.AppendFormat("SELECT * FROM {0} WHERE {1}", tabellm, where);
            string sql = sb.ToString();
            return _conn.Query<T>(sql);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetPoints<T>(int parentid, string sort, string where) where T : IMarkPoint, new()
        {
            Type t = typeof(T);

            string tabellm = t.Name;

            StringBuilder sb = new StringBuilder();
            // where is appended after AND, so it must be a bare condition. sort is appended
            // verbatim, so it must include ORDER BY itself. Without sort, rows come ordered by
            // pos.
            sb.AppendFormat("SELECT * FROM {0} WHERE [IdParent]={1}", tabellm, parentid);
            if (!string.IsNullOrWhiteSpace(where))
                sb.AppendFormat(" AND {0}", where);
            if (!string.IsNullOrWhiteSpace(sort))
                sb.AppendFormat(" {0}", sort);
            else
                sb.Append(" ORDER BY pos");

            string sql = sb.ToString();

            return _conn.Query<T>(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int Vacuum()
        {
            if (IsReadOnly)
                return 0;

            string sql = "VACUUM";
            return _conn.Execute(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LocationArea GetArea<T>(int parentid) where T : IMarkPoint, new()
        {
            // The {0} placeholder is kept and filled by each of the four scalar queries with one
            // aggregate. The results go to LocationArea in the order max lat, min lon, min lat,
            // max lon.
            string sql = "SELECT {0} ";
            sql += string.Format("FROM {0} WHERE [IdParent]={1}", typeof(T).Name, parentid);
            double maxlat = _conn.ExecuteScalar<double>(string.Format(sql, "MAX(lat)"));
            double minlon = _conn.ExecuteScalar<double>(string.Format(sql, "MIN(lon)"));
            double minlat = _conn.ExecuteScalar<double>(string.Format(sql, "MIN(lat)"));
            double maxlon = _conn.ExecuteScalar<double>(string.Format(sql, "MAX(lon)"));
            return new LocationArea(maxlat, minlon, minlat, maxlon);
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetItems<T>(int catid, string sort, string where) where T : IMark, new()
        {
            Type t = typeof(T);

            string TabelLm = t.Name;

            string sql;
            // A catid above 0 restricts the query to one category. Otherwise the Id>0 condition
            // keeps a WHERE clause in place so that the where fragment can still be joined with
            // AND.
            if (catid > 0)
                sql = string.Format("SELECT * FROM {0} WHERE IdCat={1}", TabelLm, catid);
            else
                sql = string.Format("SELECT * FROM {0} WHERE Id>0", t.Name);

            if (!string.IsNullOrWhiteSpace(where))
                sql += " AND " + where;

            if (!string.IsNullOrWhiteSpace(sort))
                sql += " " + sort;

            return _conn.Query<T>(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetItems<T>(int catid, string sort, string where, object[] args) where T : IMark,
            new()
        {
            Type t = typeof(T);

            string tabellm = t.Name;

            string sql;
            if (catid > 0)
                sql = string.Format("SELECT * FROM {0} WHERE IdCat={1}", tabellm, catid);
            else
                sql = string.Format("SELECT * FROM {0} WHERE Id>0", t.Name);

            if (!string.IsNullOrWhiteSpace(where))
                sql += " AND " + where;

            if (!string.IsNullOrWhiteSpace(sort))
                sql += " " + sort;

            // args are bound to the ? placeholders in the where fragment.
            return _conn.Query<T>(sql, false, args);
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetItems<T>(string name) where T : IMark, new()
        {
            Type t = typeof(T);

            string tabellm = t.Name;

            string sql;
            // The name is bound as a parameter, not written into the SQL.
            sql = string.Format("SELECT * FROM {0} WHERE [Name]=? ", tabellm);

            return _conn.Query<T>(sql, false, name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetVisibleItems<T>() where T : IMark, new()
        {
            Type t = typeof(T);

            string TabelLm = t.Name;

            // Visible rows are stored with the value 1.
            int ivisible = 1;

            string sql;
            sql = string.Format("SELECT * FROM {0} WHERE [Visible]={1}", TabelLm, ivisible);

            return _conn.Query<T>(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetItemsFlag<T>(int flag) where T : IMark, new()
        {
            Type t = typeof(T);

            string TabelLm = t.Name;

            string sql;
            // Any non-negative Flags value that holds every bit of flag is at least flag, so >=
            // narrows the rows. The exact bit test runs in memory. With flag 4, Flags 5 and 6 are
            // kept, while Flags 8 passes the SQL but 8 & 4 = 0 drops it.
            sql = string.Format("SELECT * FROM {0} WHERE [Flags]>={1}", TabelLm, flag);

            return _conn.Query<T>(sql).Where(i => (i.Flags & flag) == flag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetItemsOnLayer<T>(int layer) where T : IMark, new()
        {
            Type t = typeof(T);

            string TabelLm = t.Name;

            string sql;
            sql = string.Format("SELECT * FROM {0} WHERE [Layer]={1}", TabelLm, layer);

            return _conn.Query<T>(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetItemsNotOnLayer<T>(int layer) where T : IMark, new()
        {
            Type t = typeof(T);

            string TabelLm = t.Name;

            string sql;
            sql = string.Format("SELECT * FROM {0} WHERE [Layer]<>{1}", TabelLm, layer);

            return _conn.Query<T>(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Categorie GetCategorie(string name, EnumsConsts.eDatatypes datatype)
        {
            Type t = typeof(Categorie);
            string tabellm = t.Name; // "Categorie";

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT * FROM {0} WHERE [Name]=? AND [Datatype]={1}", tabellm, (int)datatype);
            string sql = sb.ToString();
            return _conn.Query<Categorie>(sql, false, name).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int GetPointsCount<T>(int parentid) where T : IMarkPoint, new()
        {
            // Counts the points under one parent by passing a WHERE clause to the connection's
            // GetCounts.
            return _conn.GetCounts(typeof(T).Name, "WHERE [IdParent]=" + parentid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ItemCount<T>(int catid) where T : IMark, new()
        {
            return _conn.GetCounts(typeof(T).Name, "WHERE [IdCat]=" + catid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ItemCount<T>() where T : IMark, new()
        {
            return _conn.GetCounts(typeof(T).Name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IEnumerable<T> GetItems<T>() where T : IMark, new()
        {
            Type t = typeof(T);

            string TabelLm = t.Name;

            string sql;
            sql = string.Format("SELECT * FROM {0} ", TabelLm);

            return _conn.Query<T>(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal T GetItem<T>(int id) where T : IMark, new()
        {
            Type t = typeof(T);
            string tabellm = t.Name;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT * FROM \"{0}\" WHERE [Id]={1}", tabellm, id);

            string sql = sb.ToString();
            return _conn.Query<T>(sql).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SaveItem<T>(T item) where T : IMark
        {
            if (IsReadOnly)
                return 0;
            // Items other than Categorie and PoiMark are expected to carry a category. An IdCat of
            // 0 breaks into an attached debugger, but the item is still saved.
            if (!(item is Categorie || item is PoiMark))
            {
                if (item.IdCat == 0)
                {
                    if (Debugger.IsAttached)
                        Debugger.Break();
                }
            }
            // A non-zero Id updates the existing row. An Id of 0 inserts a new row, and item.Id is
            // returned as it stands after Insert.
            if (item.Id != 0)

            {
                _conn.Update(item); // item.Id overrules defined id;
                return item.Id;
            } else
            {
                _conn.Insert(item);
                return item.Id;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SavePointItem<T>(T item) where T : IMarkPoint
        {
            if (IsReadOnly)
                return 0;

            // Same Id rule as SaveItem, without the category check.
            if (item.Id != 0)
            {
                _conn.Update(item); // item.Id overrules defined id;
                return item.Id;
            }
            _conn.Insert(item);
            return item.Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SavePoints<T>(List<T> items)
        {
            if (IsReadOnly)
                return 0;

            // InsertAll adds every item as a new row whatever its Id. The result is the value
            // InsertAll returns.
            return _conn.InsertAll(items);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SaveItems<T>(List<T> items)
        {
            if (IsReadOnly)
                return 0;

            // Same as SavePoints: every item is inserted through InsertAll.
            return _conn.InsertAll(items);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int GetNewPos<T>(int parentid) where T : IMarkPoint, new()
        {
            // A parent id of 0 gets position 0 and no query is run.
            if (parentid == 0)
                return 0;
            int last = 0;
            try
            {
                string sql = string.Format("SELECT MAX(pos) FROM {0} WHERE [idparent]={1}", typeof(T).Name, parentid);

                // The next position is the highest pos under the parent plus 1, so 7 gives 8. Any
                // failure counts as 0 and gives 1.
                last = _conn.ExecuteScalar<int>(sql);
            }
            catch (Exception)
            {
                last = 0;
            }
            return last + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SetAllVisible<T>(bool visible) where T : IMark, new()
        {
            try
            {
                if (IsReadOnly)
                    return 0;

                Type t = typeof(T);

                // Only rows holding the opposite value are updated, so the result is the number of
                // rows that actually changed. Any exception gives 0.
                string sql = string.Format("UPDATE \"{0}\" SET visible=? WHERE visible=?", t.Name);
                object[] obj = new object[] { visible, !visible };

                return _conn.Execute(sql, obj);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InsertAtPos<T>(int parentid, int pos, int count) where T : IMarkPoint, new()
        {
            try
            {
                if (IsReadOnly)
                    return;

                Type t = typeof(T);
                // Opens a gap of count positions at pos. For example, with pos 3 and count 2,
                // positions 3, 4 and 5 become 5, 6 and 7, which leaves 3 and 4 free. Exceptions
                // are swallowed.
                string sql = string.Format("UPDATE \"{0}\" SET pos=pos+{1} WHERE idparent={2} AND pos>={3}",
                    t.Name, count.ToString(), parentid.ToString(), pos.ToString());

                _conn.Execute(sql);
            }
            catch (Exception)
            {
            }
        }


        #region tile_caching

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int TileCount()
        {
            // Counts every row in the MapTile table.
            string sql = string.Format("SELECT COUNT(*) FROM {0} ", "MapTile");

            return _conn.ExecuteScalar<int>(sql);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int SaveMapTile(MapTile item)
        {
            if (IsReadOnly)
                return 0;
            // Same Id rule as SaveItem: a non-zero Id updates and an Id of 0 inserts.
            if (item.Id != 0)
            {
                _conn.Update(item); // item.Id overrules defined id;
                return item.Id;
            } else
            {
                _conn.Insert(item);
                return item.Id;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int DeleteAllTiles()
        {
            if (IsReadOnly)
                return 0;

            string sql = string.Format("DELETE FROM {0} ", typeof(MapTile).Name);
            int res = _conn.Execute(sql);

            // VACUUM runs only when rows were deleted, and in that case its result is returned
            // instead of the delete count.
            if (res > 0)
                // Compact the database file.
                return _conn.Execute("VACUUM");
            else return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MapTile GetMapTile(int z, int x, int y)
        {
            // A tile is looked up by its Z, X and Y columns. The first match or null is returned.
            string sql = string.Format("SELECT * FROM {0} WHERE [Z]={1} AND [X]={2} AND [Y]={3}", typeof(MapTile).Name, z, x, y);

            return _conn.QueryVec<MapTile>(sql).FirstOrDefault();
        }
        #endregion tile_caching

        #region deleting

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int DeleteItem<T>(int id, DeleteMode deletemode) where T : IMark, new()
        {
            // The four delete wrappers differ only in the column they match: Id for one row, IdCat
            // for a whole category, and IdParent for all points under a parent.
            return DoDelete(id, typeof(T).Name, "Id", deletemode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int DeleteAllFromTable<T>(int idcat, DeleteMode deletemode) where T : IMark, new()
        {
            return DoDelete(idcat, typeof(T).Name, "IdCat", deletemode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int DeletePoint<T>(int id, DeleteMode deletemode) where T : IMarkPoint, new()
        {
            return DoDelete(id, typeof(T).Name, "Id", deletemode);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int DeletePoints<T>(int idparent, DeleteMode deletemode) where T : IMarkPoint, new()
        {
            return DoDelete(idparent, typeof(T).Name, "IdParent", deletemode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int DoDelete(int id, string tablename, string idfield, DeleteMode deletemode)
        {
            if (IsReadOnly)
                return 0;

            // MarkAsDeleted keeps the row and sets Deleted to 1. Any other mode removes the
            // matching rows. The affected row count is returned.
            var sql = deletemode == DeleteMode.MarkAsDeleted
                ? string.Format("UPDATE      {0} SET [Deleted]=1 WHERE [{1}]={2}", tablename, idfield, id)
                : string.Format("DELETE FROM {0}                 WHERE [{1}]={2}", tablename, idfield, id);

            return _conn.Execute(sql);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int RestoreItem<T>(int id) where T : IMark, new()
        {
            // use if item has been marked as deletetd
            return RestoreItem(id, typeof(T).Name);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int RestoreItem(int id, string tablename)
        {
            // use if item has been marked as deletetd
            if (IsReadOnly)
                return 0;

            // Clears the Deleted flag that MarkAsDeleted set. A row removed by a real delete no
            // longer exists, so the update changes nothing.
            var sql = string.Format("UPDATE {0} SET [Deleted]=0 WHERE [Id]={1}", tablename, id);

            return _conn.Execute(sql);
        }
        #endregion deleting
    }


}
