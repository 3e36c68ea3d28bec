using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// The members the program's database manager (DbManager) uses: which standard database this is, and reopening
    /// the file under a new path or in another mode.
    /// </summary>
    public partial class ViewModel
    {
        /// <summary>Which standard database this is (meaningful when IsStandardDb).</summary>
        public DefaultDbs.DbType DbType { get; set; }

        /// <summary>One of the databases the program opens or creates at start.</summary>
        public bool IsStandardDb { get; set; }

        /// <summary>Opens the file again at its (new) path, e.g. after it was moved, in the mode it had.</summary>
        public void ReOpen(string path)
        {
            ReOpen(path, IsReadOnly);
        }

        /// <summary>Opens the file again at its (new) path, read-only or writable.</summary>
        public void ReOpen(string path, bool open_readonly)
        {
            var autoclose = _dataModel.AutoClose;
            _dataModel.Close();
            Path = path;
            _dataModel = new DataModel(new SQLiteConnectionEx(path, open_readonly) { AutoClose = autoclose });
            IsDisposed = false;
        }

        /// <summary>The marks of a category (not deleted), as the explorer lists them.</summary>
        public IEnumerable<IMark> GetMarks(Categorie categorie)
        {
            switch (categorie.Datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint: return _dataModel.GetItems<Waypoint>(categorie.Id, "", "").Where(m => !m.Deleted);
                case EnumsConsts.eDatatypes.Track: return _dataModel.GetItems<Track>(categorie.Id, "", "").Where(m => !m.Deleted);
                case EnumsConsts.eDatatypes.Route: return _dataModel.GetItems<Route>(categorie.Id, "", "").Where(m => !m.Deleted);
                case EnumsConsts.eDatatypes.Map: return _dataModel.GetItems<MapItem>(categorie.Id, "", "").Where(m => !m.Deleted);
                default: return Enumerable.Empty<IMark>();
            }
        }

        /// <summary>The categories of the database; with deleted, those marked deleted too.</summary>
        public List<Categorie> GetCategories(bool deleted)
        {
            return _dataModel.Table<Categorie>().ToList().Where(c => deleted || !c.Deleted).ToList();
        }
    }
}
