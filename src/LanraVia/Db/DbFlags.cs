namespace LanraVia.Db
{
    /// <summary>Edit flags of a mark (Flags).</summary>
    public enum DbFlags
    {
        /// <summary>No restriction: the mark can be edited fully.</summary>
        Editable_Full = 0,
    }
}
