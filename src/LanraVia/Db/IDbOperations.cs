namespace LanraVia.Db
{
    /// <summary>
    /// The program's database manager as the data model sees it: the standard databases, marks found by their UID,
    /// and paths relative to the data folder.
    /// </summary>
    public interface IDbOperations
    {
        ViewModel StandardDb(DefaultDbs.DbType dbtype);
        /// <summary>The mark a UID stands for, or null with the reason in errmsg.</summary>
        IMarkEx CreateFromUid(UID uid, out string errmsg);
        /// <summary>A path as stored in a UID: relative to the data folder where it lies below it.</summary>
        string ToQvmPath(string path);
        /// <summary>The full path of a path stored in a UID.</summary>
        string ToRealPath(string path);
        /// <summary>Copies or moves a database file (closed first); false when the new file exists.</summary>
        bool CopyDb(string oldDb, string newDb, bool move);
    }
}
