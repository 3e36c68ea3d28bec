using System;

namespace LanraVia.Files
{
    /// <summary>A kind of file (Filetypes.MatchContent).</summary>
    [Flags]
    public enum Subtype
    {
        /// <summary>Offline router databases (.qmr, .qgbfs).</summary>
        Routing = 1,
        /// <summary>The program's databases (.qvmdb).</summary>
        Database = 2,
    }
}
