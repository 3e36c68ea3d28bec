using System;

namespace LanraVia
{
    /// <summary>
    /// The program's global constants.
    /// </summary>
    public static class Globals
    {
        /// <summary>Names of the program's database files and folders.</summary>
        public static class GC
        {
            /// <summary>The extension of the program's databases.</summary>
            public const string QVMAP_SUFFIX = ".qvmdb";
            /// <summary>Stands at the start of a path stored in a UID for the program's database folder.</summary>
            public const string QV_APP_FILES_DIR = "[QvAppFiles]";
            public static readonly string NEW_LINE = Environment.NewLine;
            /// <summary>The projections database (the program sets it beside its databases at start).</summary>
            public static string PROJECTIONS = "projections" + QVMAP_SUFFIX;
        }
    }
}
