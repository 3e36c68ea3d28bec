/*
 * Shared constants and enums for map file types, cloud export, search location, compass mode and
 * map display. The nested enums are pulled in by the using static directives.
 */
using System.Collections.Generic;
using static LanraVia.Declares.Clouds;
using static LanraVia.Declares.CompassControl;
using static LanraVia.Declares.Clouds;
using static LanraVia.Declares.Map;
using static LanraVia.Declares.Search;
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Declares
{
    public class Constants
    {
        /// <summary>
        /// Each extension includes its leading dot. The list is a mutable static, so any change is
        /// seen by every reader.
        /// </summary>
        public static List<string> MAP_DOT_EXTENSIONS = new List<string> { ".qmz", ".cyterix", ".mbtiles" };
    }

    public class Clouds
    {
        public enum eClouds
        {
            Skydrive,
            /// <summary>
            /// The explicit values leave gaps: Skydrive is 0 and the others are 10 and 50.
            /// </summary>
            Dropbox_todo_ = 10,
            FTP_todo_ = 50
        }


        /// <summary>
        /// Each value is a single bit, so a destination and a format combine into one value, e.g.
        /// DestLocal | FormatGpx = 1 + 32 = 33.
        /// </summary>
        [Flags]
        public enum eExport
        {
            DestLocal = 1,
            DestOneDrive = 2,
            DestEmail = 4,
            DestICloud = 8,
            DestDropBox = 16,

            FormatGpx = 32,
            FormatQvmdb = 64
        }


        public enum eExportDest { LocalFolder, EMail, OneDrive, iCloudDrive, DropBox, iTunesAppFiles };
        public enum eExportFormat { Gpx, QvmDb };
        public enum eListFolder { Local, SD_Card, Cloud };
    }

    public class Search
    {
        public enum eSearchLocation { My_location, Map_cursor };
    }

    public class CompassControl
    {
        public enum eCompassMode { Gps, Magnetic, Auto };
    }

    public class Map
    {
        public enum eMapMode { None, Road, Sat, Hybrid, Terrain, MAP_MODE_3D };
    }
}
