namespace SQLite
{
    /// <summary>A table of a database file, a row of sqlite_master (see SQLiteConnection.GetTables).</summary>
    public class TableItem
    {
        public string name { get; set; }
    }
}
