using System;
using System.Threading.Tasks;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A folder of the data folder.
    /// </summary>
    public class FolderEx : IMarkEx
    {
        readonly IDbOperations _dbOperations;

        public FolderEx(FolderItem folder, IDbOperations dboperations)
        {
            Mark = folder;
            _dbOperations = dboperations;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Folder;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        public IMarkEx Clone => new FolderEx((FolderItem)Mark.Clone, _dbOperations);

        public void Save(bool full_save)
        {
            // Not a record of a database: nothing to store.
        }

        /// <summary>
        /// Copies or moves the files of the selection (databases) into this folder; a file pasted into the folder it
        /// lies in (duplicate) gets a copy name.
        /// </summary>
        public Task CopyMoveFiles(Selection selection, bool move, bool duplicate)
        {
            foreach (var markex in selection)
            {
                var source = markex.Mark.Source;
                var name = System.IO.Path.GetFileNameWithoutExtension(source);
                var ext = System.IO.Path.GetExtension(source);
                var dest = System.IO.Path.Combine(Mark.Source, name + ext);
                for (int i = 1; duplicate && System.IO.File.Exists(dest); i++)
                    dest = System.IO.Path.Combine(Mark.Source, name + " " + Localization.AppResources.TextDuplicate + (i == 1 ? "" : " (" + i + ")") + ext);
                _dbOperations.CopyDb(source, dest, move);
            }
            return Task.CompletedTask;
        }

        /// <summary>The folder this folder lies in.</summary>
        public IMarkEx ParentFolder => new FolderEx(new FolderItem { Source = System.IO.Path.GetDirectoryName(Mark.Source), Name = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(Mark.Source)) }, _dbOperations);
    }
}
