namespace LanraVia.Db
{
    /// <summary>Flag bits of any mark (IMark.Flags).</summary>
    public static class eMarkflags
    {
        /// <summary>A new mark (Id 0) that is being appended to elsewhere: a paste stores a copy of it, not the mark itself.</summary>
        public const int IsAppend = 0x00020000;
    }
}
