using System;
using System.Collections.Generic;
using System.Linq;
using LanraVia.Db;

namespace QvxAppShared
{
    /// <summary>
    /// The sources the explorer shows at its top level: the program's databases (and connections to storages).
    /// </summary>
    public class ConnectionManager
    {
        readonly List<IMarkEx> _sources = new List<IMarkEx>();

        /// <summary>The explorer's top-level items.</summary>
        public IReadOnlyList<IMarkEx> Sources => _sources;

        /// <summary>The sources changed (the explorer reads them again).</summary>
        public event Action SourcesChanged;

        /// <summary>
        /// Takes the databases the database manager has open as sources: each database once, by its file.
        /// </summary>
        public void AddConnectionSourceFromDb()
        {
            var dbs = QvxApp.DatabaseFactory?.AllDbs;
            if (dbs == null)
                return;
            foreach (var db in dbs.Where(d => !d.IsTemp && !d.IsDisposed).OrderBy(d => d.IsStandardDb ? (int)d.DbType : int.MaxValue))
            {
                if (!_sources.Any(s => s is FileEx f && f.Viewmodel?.Path == db.Path))
                    _sources.Add(new FileEx(new FileItem { Name = db.Name, Source = db.Path }, db, QvxApp.DatabaseFactory));
            }
            SourcesChanged?.Invoke();
        }

        /// <summary>Drops the sources of deleted database files.</summary>
        public void RemoveSources(Selection deleted)
        {
            if (_sources.RemoveAll(s => deleted.Any(d => d.Mark?.Source == s.Mark?.Source && d is FileEx)) > 0)
                SourcesChanged?.Invoke();
        }
    }
}
