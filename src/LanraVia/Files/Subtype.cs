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
        Osmpbf = 4,
        Packages = 8,
        Packagepackages = 16,
        Themes = 32,
        Rastermap = 64,
        Vectormap = 128,
        Tilepackagemap = 256,
        Genericmap = 512,
        /// <summary>Tracks, routes and waypoints of other programs (GPX, KML ...).</summary>
        ShapeFile = 1024,
        Shared_Prefs = 2048,
        Userdata = 4096,
        /// <summary>Recorded GPS data.</summary>
        GpsData = 8192,
        /// <summary>Elevation models (the table of file kinds holds none yet).</summary>
        Dem = 16384,
    }
}
