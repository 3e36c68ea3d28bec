namespace LanraVia.Db
{
    /// <summary>All databases and files of the program's data folder.</summary>
    public interface IAllDatatabases
    {
        /// <summary>The data folder.</summary>
        string RootFolder { get; }
        /// <summary>The opened databases.</summary>
        System.Collections.Generic.IEnumerable<ViewModel> AllDBs { get; }
        /// <summary>The full path of a file named relative to the data folder (e.g. a map's Url).</summary>
        string FilenameInData(string file);
        /// <summary>A new connection to the SQLite file (e.g. a vector map).</summary>
        SQLite.SQLiteConnectionEx OpenNewSqliteDb(string file);
        /// <summary>The folder the map packages are installed into (a folder each).</summary>
        string RootFolderPackages { get; }
        /// <summary>True when the folder exists; with create, it is made first when missing.</summary>
        bool GetDirExist(string path, bool create = false);
        /// <summary>The full paths of the files in the folder.</summary>
        System.Collections.Generic.List<string> GetFiles(string path);
        bool GetFileExists(string file);
        void DeleteFile(string file);
        /// <summary>Removes an empty folder; false when it cannot (e.g. not empty).</summary>
        bool DeleteFolder(string path);
        /// <summary>A new file (an existing one is overwritten).</summary>
        System.Threading.Tasks.Task<System.IO.Stream> GetWriteFileStream(string file);
        System.Threading.Tasks.Task<System.IO.Stream> GetReadFileStream(string file);
        void SetFileLastWriteTime(string file, System.DateTime time);
        /// <summary>Takes a database file into the program's databases (opens it), so its maps and marks are found.</summary>
        void Import(string file);
    }
}
