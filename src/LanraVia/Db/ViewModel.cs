using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// One opened database (.qvmdb) as the program sees it: opens or creates the file with its tables and schema
    /// version, and reads, saves and deletes marks and points through DataModel, dispatching on their record type.
    /// </summary>
    public partial class ViewModel : IDisposable
    {
        DataModel _dataModel;

        /// <summary>
        /// Opens the database on conn. A file without tables gets every table and the current schema version; an
        /// older version is upgraded (QvmdbVersion). Throws when the file cannot be used (newer version, or an older
        /// one that is write-protected).
        /// </summary>
        public ViewModel(SQLiteConnectionEx conn, string path, string name, EnumsConsts.eDatatypes datatypes)
        {
            Path = path;
            Name = name;
            _dataModel = new DataModel(conn);

            if (!QvmdbVersion.CheckVersion(conn, out bool isnewdb, out string cantusereason))
            {
                _dataModel.Close();
                throw new InvalidOperationException(cantusereason);
            }
            if (isnewdb && !IsReadOnly)
            {
                _dataModel.CreateTable<Categorie>();
                _dataModel.CreateTable<Waypoint>();
                _dataModel.CreateTable<Track>();
                _dataModel.CreateTable<Trackpoint>();
                _dataModel.CreateTable<Route>();
                _dataModel.CreateTable<RouteWaypoint>();
                _dataModel.CreateTable<MapItem>();
                _dataModel.CreateTable<Project>();
                _dataModel.CreateTable<ProjectItem>();
                QvmdbVersion.WriteVersion(conn);
            }
        }

        /// <summary>Display name (file name without extension).</summary>
        public string Name { get; }

        /// <summary>Path of the database file.</summary>
        public string Path { get; private set; }

        public bool IsReadOnly => _dataModel.IsReadOnly;

        public bool IsDisposed { get; private set; }

        /// <summary>The mark of the given kind with this id, or null.</summary>
        public IMark GetMark(int id, EnumsConsts.eDatatypes datatype)
        {
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint: return _dataModel.GetItem<Waypoint>(id);
                case EnumsConsts.eDatatypes.Track: return _dataModel.GetItem<Track>(id);
                case EnumsConsts.eDatatypes.Route: return _dataModel.GetItem<Route>(id);
                case EnumsConsts.eDatatypes.Map: return _dataModel.GetItem<MapItem>(id);
                case EnumsConsts.eDatatypes.Project: return _dataModel.GetItem<Project>(id);
                case EnumsConsts.eDatatypes.Categorie: return _dataModel.GetItem<Categorie>(id);
                case EnumsConsts.eDatatypes.RouteWP: return _dataModel.GetPoint<RouteWaypoint>(id);
                default: return null;
            }
        }

        /// <summary>The point of the given record type (Trackpoint, RouteWaypoint) with this id, or null.</summary>
        public IMarkPoint GetPoint(int id, Type pointtype)
        {
            if (pointtype == typeof(Trackpoint)) return _dataModel.GetPoint<Trackpoint>(id);
            if (pointtype == typeof(RouteWaypoint)) return _dataModel.GetPoint<RouteWaypoint>(id);
            return null;
        }

        /// <summary>Inserts (Id 0) or updates the mark; returns its Id.</summary>
        public int SaveMark(IMark mark)
        {
            return _dataModel.SaveItem(mark);
        }

        /// <summary>Inserts (Id 0) or updates the point; returns its Id.</summary>
        public int SavePoint(IMarkPoint point)
        {
            return _dataModel.SavePointItem(point);
        }

        /// <summary>The position after the last point of the track or route.</summary>
        public int GetNewPos(IMark parent)
        {
            if (parent is Track) return _dataModel.GetNewPos<Trackpoint>(parent.Id);
            if (parent is Route) return _dataModel.GetNewPos<RouteWaypoint>(parent.Id);
            return 0;
        }

        /// <summary>Opens a gap of count positions at pos in the points of the track or route.</summary>
        public void InsertAtPos(IMark parent, int pos, int count)
        {
            if (parent is Track) _dataModel.InsertAtPos<Trackpoint>(parent.Id, pos, count);
            else if (parent is Route) _dataModel.InsertAtPos<RouteWaypoint>(parent.Id, pos, count);
        }

        /// <summary>
        /// Deletes the record of the given type with this id; a track or route removed for good takes its points
        /// along. Returns the count of records changed.
        /// </summary>
        public int DeleteItem(int id, Type itemtype, DeleteMode deletemode)
        {
            if (deletemode == DeleteMode.Virtual) return 0;
            if (itemtype == typeof(Waypoint)) return _dataModel.DeleteItem<Waypoint>(id, deletemode);
            if (itemtype == typeof(MapItem)) return _dataModel.DeleteItem<MapItem>(id, deletemode);
            if (itemtype == typeof(Project)) return _dataModel.DeleteItem<Project>(id, deletemode);
            if (itemtype == typeof(Categorie)) return _dataModel.DeleteItem<Categorie>(id, deletemode);
            if (itemtype == typeof(Trackpoint)) return _dataModel.DeletePoint<Trackpoint>(id, deletemode);
            if (itemtype == typeof(RouteWaypoint)) return _dataModel.DeletePoint<RouteWaypoint>(id, deletemode);
            if (itemtype == typeof(Track))
            {
                if (deletemode == DeleteMode.Delete) _dataModel.DeletePoints<Trackpoint>(id, deletemode);
                return _dataModel.DeleteItem<Track>(id, deletemode);
            }
            if (itemtype == typeof(Route))
            {
                if (deletemode == DeleteMode.Delete) _dataModel.DeletePoints<RouteWaypoint>(id, deletemode);
                return _dataModel.DeleteItem<Route>(id, deletemode);
            }
            return 0;
        }

        /// <summary>A temporary database (made for an export or a transfer).</summary>
        public bool IsTemp { get; set; }

        /// <summary>The connection, e.g. to run several changes in one transaction.</summary>
        public SQLiteConnectionEx GetConenction()
        {
            return _dataModel._conn;
        }

        public Categorie GetCategorie(int id)
        {
            return _dataModel.GetItem<Categorie>(id);
        }

        /// <summary>The category of this kind with this name; made when there is none (created tells).</summary>
        public Categorie GetOrCreateCategorie(string name, EnumsConsts.eDatatypes datatype, out bool created)
        {
            // No name: the default category of the kind.
            name = name ?? DbHelper.CategorieDefaultName(datatype);
            var cat = _dataModel.GetCategorie(name, datatype);
            created = cat == null;
            if (created)
            {
                cat = new Categorie { Name = name, Datatype = datatype };
                _dataModel.SaveItem(cat);
            }
            return cat;
        }

        /// <summary>Gives a mark without category the first category of its kind (made when there is none).</summary>
        public void SetDefaultCategorieIfNull(IMark mark)
        {
            if (mark.IdCat != 0)
                return;
            var datatype = mark.Datatype();
            var cat = _dataModel.GetCategories(datatype).FirstOrDefault()
                ?? GetOrCreateCategorie(DbHelper.CategorieDefaultName(datatype), datatype, out _);
            mark.IdCat = cat.Id;
        }

        /// <summary>Id of the table of the route being navigated.</summary>
        public int ActiveRoutesCategorieId
            => GetOrCreateCategorie(DefaultDbs.GetTable(DefaultDbs.TableType.ActiveRoute).Name, EnumsConsts.eDatatypes.Route, out _).Id;

        /// <summary>The first mark of this kind with this name, in category idcat (any category when 0), or null.</summary>
        public IMark FindFirstMark(string name, EnumsConsts.eDatatypes datatype, int idcat = 0)
        {
            IEnumerable<IMark> marks;
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint: marks = _dataModel.GetItems<Waypoint>(name); break;
                case EnumsConsts.eDatatypes.Track: marks = _dataModel.GetItems<Track>(name); break;
                case EnumsConsts.eDatatypes.Route: marks = _dataModel.GetItems<Route>(name); break;
                case EnumsConsts.eDatatypes.Map: marks = _dataModel.GetItems<MapItem>(name); break;
                case EnumsConsts.eDatatypes.Project: marks = _dataModel.GetItems<Project>(name); break;
                default: return null;
            }
            return marks.FirstOrDefault(m => idcat == 0 || m.IdCat == idcat);
        }

        /// <summary>The marks of category catid (all when 0) matching the SQL condition where, in order sort.</summary>
        public IEnumerable<Waypoint> GetWaypoints(int catid, string sort, string where) => _dataModel.GetItems<Waypoint>(catid, sort, where);
        public IEnumerable<Route> GetRoutes(int catid, string sort, string where) => _dataModel.GetItems<Route>(catid, sort, where);
        public IEnumerable<Track> GetTracks(int catid, string sort, string where) => _dataModel.GetItems<Track>(catid, sort, where);
        public IEnumerable<MapItem> GetMaps(int catid, string sort, string where) => _dataModel.GetItems<MapItem>(catid, sort, where);
        public IEnumerable<Categorie> GetCategories(int catid, string sort, string where) => _dataModel.GetItems<Categorie>(catid, sort, where);

        /// <summary>The database holds maps.</summary>
        public bool HasMaps => _dataModel.ItemCount<MapItem>() > 0;

        /// <summary>SQL condition "[Id] IN (..)" for the marks (tracks, routes) with a point of type T in area; "" when none has.</summary>
        public string GetParentsIdInArea<T>(Geo.LocationArea area) where T : IMarkPoint, new()
        {
            var ids = _dataModel.GetPointsInArea<T>(area).Select(p => p.IdParent).Distinct().ToList();
            return ids.Count == 0 ? "" : "[Id] IN (" + string.Join(",", ids) + ")";
        }

        public Track GetTrack(int id)
        {
            return _dataModel.GetItem<Track>(id);
        }

        public Route GetRoute(int id)
        {
            return _dataModel.GetItem<Route>(id);
        }

        /// <summary>The points of a track, in order.</summary>
        public IEnumerable<Trackpoint> GetTrackPoints(IMark track)
        {
            return _dataModel.GetPoints<Trackpoint>(track.Id, null, null);
        }

        /// <summary>The points of a track as its segments (a point with Fp starts a new one).</summary>
        public Geo.Segments GetSegments(IMark track)
        {
            return new Geo.Segments(GetTrackPoints(track));
        }

        /// <summary>The stations of a route, in order.</summary>
        public IEnumerable<RouteWaypoint> GetRouteWaypoints(IMark route)
        {
            return _dataModel.GetPoints<RouteWaypoint>(route.Id, null, null);
        }

        /// <summary>Inserts the points (their IdParent and Pos set) in one transaction.</summary>
        public int SavePointsAdd<T>(List<T> points) where T : IMarkPoint
        {
            return _dataModel.SavePoints(points);
        }

        public int DeleteTrackPoints(int trackid, DeleteMode deletemode)
        {
            return _dataModel.DeletePoints<Trackpoint>(trackid, deletemode);
        }

        public int DeleteRouteWaypoints(int routeid, DeleteMode deletemode)
        {
            return _dataModel.DeletePoints<RouteWaypoint>(routeid, deletemode);
        }

        /// <summary>Deletes the mark; removed for good, it is a new mark again (Id 0).</summary>
        public int DeleteItem(IMark mark, DeleteMode deletemode)
        {
            int res = DeleteItemKeepId(mark, deletemode);
            if (deletemode == DeleteMode.Delete)
                mark.Id = 0;
            return res;
        }

        /// <summary>Deletes the mark and leaves its Id as it is, so it can be reloaded and restored.</summary>
        public int DeleteItemKeepId(IMark mark, DeleteMode deletemode)
        {
            return DeleteItem(mark.Id, mark.GetType(), deletemode);
        }

        /// <summary>Brings back a mark that was marked as deleted.</summary>
        public int RestoreItem(IMark mark)
        {
            return _dataModel.RestoreItem(mark.Id, mark.GetType().Name);
        }

        /// <summary>Closes the file; a later call opens it again.</summary>
        public void Close()
        {
            _dataModel.Close();
        }

        public void Dispose()
        {
            _dataModel.Close();
            IsDisposed = true;
        }
    }
}
