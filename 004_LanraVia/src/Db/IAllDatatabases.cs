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
    }
}
