using System;

namespace LanraVia.Db
{
    /// <summary>
    /// Enums shared by the data model: record types, style flags and the statistics a label shows.
    /// </summary>
    public class EnumsConsts
    {
        /// <summary>
        /// Kind of a record or container. Bit values, so a set of kinds is one value (Waypoint | RouteWP, All);
        /// stored as int in the Datatype column of Categorie.
        /// </summary>
        [Flags]
        public enum eDatatypes
        {
            None = 0,
            Waypoint = 1,
            Route = 2,
            Track = 4,
            Map = 8,
            Project = 16,
            Drawing = 32,
            Poi = 64,
            RouteWP = 128,
            Trackpoint = 256,
            DrawingEntity = 512,
            ProjectItem = 1024,
            Categorie = 2048,
            Database = 4096,
            Folder = 8192,
            GpsDevice = 16384,
            Connection = 32768,
            ProjParams = 65536,
            Record = 131072,
            SharedLocation = 262144,
            Package = 524288,
            MapTile = 1048576,
            Files = 2097152,
            CloudFile = 4194304,
            /// <summary>Every kind a user database holds in its tables.</summary>
            All = Waypoint | Route | Track | Map | Project | Drawing,
        }

        /// <summary>Bits of IMarkStyle.Flagstyle: how a track's segments are coloured.</summary>
        [Flags]
        public enum eFlagsStyle
        {
            None = 0,
            SegmentcolorsAltitude = 64,
            SegmentcolorsSpeed = 128,
            SegmentcolorsSurface = 256,
        }

        /// <summary>Which statistic a track or route label shows (MarkStyleEx.LabelStatsFlags).</summary>
        [Flags]
        public enum eStatisticFlags
        {
            None = 0,
            Length = 1,
            CountPoints = 2,
            Duration = 4,
            Area = 8,
        }

        /// <summary>
        /// The map's built-in layers. An internal layer's mark has the top bit of Flags set (DbHelper.IsInternalLayer)
        /// and the layer's bit beside it; 16 and 32 are the cursor and my location (DbHelper).
        /// </summary>
        public enum InternalLayer
        {
            LatLonGrid = 1,
            DayNightTerminator = 2,
            WeatherIcons = 4,
            ScaleRuler = 8,
            DebugInfo = 64,
        }
    }
}
