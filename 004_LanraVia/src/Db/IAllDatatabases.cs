namespace LanraVia.Db
{
    /// <summary>All databases and files of the program's data folder.</summary>
    public interface IAllDatatabases
    {
        /// <summary>The data folder.</summary>
        string RootFolder { get; }
    }
}
