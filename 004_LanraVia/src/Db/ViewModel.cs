using System;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// One opened database (.qvmdb) as the program sees it: opens or creates the file with its tables and schema
    /// version, and reads, saves and deletes marks and points through DataModel, dispatching on their record type.
    /// </summary>
    public class ViewModel : IDisposable
    {
        readonly DataModel _dataModel;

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
        public string Path { get; }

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
