/*
 * Presents a database file of the data folder as an IMarkEx, with the FileItem's Source as its
 * path. It has no points, area or start point, and Save stores nothing. Its IDbOperations is
 * passed on to clones and to the FolderEx that ParentFolder builds from the file's directory.
 */
using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A database file in the data folder.
    /// </summary>
    public class FileEx : IMarkEx
    {
        /// <summary>
        /// Only handed on; FileEx calls nothing on it. For example, Source "data/a.db" gives a
        /// parent folder with Source "data" and Name "data".
        /// </summary>
        readonly IDbOperations _dbOperations;

        public FileEx(FileItem file, ViewModel viewmodel, IDbOperations dboperations)
        {
            Mark = file;
            Viewmodel = viewmodel;
            _dbOperations = dboperations;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Database;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        /// <summary>
        /// The clone keeps the same database manager and ViewModel, and its FileItem has Id and
        /// IdCat 0.
        /// </summary>
        public IMarkEx Clone => new FileEx((FileItem)Mark.Clone, Viewmodel, _dbOperations);

        public void Save(bool full_save)
        {
            // Not a record of a database: nothing to store.
        }

        /// <summary>The folder the file lies in.</summary>
        public IMarkEx ParentFolder => new FolderEx(new FolderItem { Source = System.IO.Path.GetDirectoryName(Mark.Source), Name = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(Mark.Source)) }, _dbOperations);
    }
}
