namespace LanraVia.Db
{
    /// <summary>How a record is deleted: removed for good, or only marked as deleted (restorable).</summary>
    public enum DeleteMode
    {
        Delete,
        MarkAsDeleted,
        /// <summary>Not in the file at all (a mark that only lives in memory).</summary>
        Virtual,
    }
}
