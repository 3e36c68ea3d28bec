/*
 * Reads SQLite map files and describes a set of XML calibration documents as serializable classes.
 * The XML classes nest in the same order as the document: a root holds repeated OruxTracker
 * entries, each entry holds one MapCalibration, and that holds chunk, dimension, bound and
 * corner-point elements. SqliteMapManager opens a database, lists its tables once, and tries four
 * reader types in a fixed order, keeping the first whose IsConcrete accepts the tables. GetMapInfo
 * closes the connection before it returns. OpenFile leaves the connection open inside the reader
 * it returns. IsSqliteFile checks the file's 15-byte header text without opening a database.
 */
using LanraVia;
using LanraVia.Db;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// Root of the calibration document. Every class here uses the same XML namespace, so an
    /// element only binds to its member when it carries that namespace. Elements that do not match
    /// are not copied into any member.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    public class OruxTrackerMapCalibration
    {

        private string mapNameField;

        /// <summary>
        /// Backing array for OruxTracker. It stays null when the document has no such element.
        /// </summary>
        private OruxTrackerMapCalibrationOruxTracker[] oruxTrackerField;

        private bool layersField;

        private int layerLevelField;

        public string MapName
        {
            get
            {
                return this.mapNameField;
            }
            set
            {
                this.mapNameField = value;
            }
        }

        /// <summary>
        /// XmlElement without an array wrapper means each OruxTracker element sits directly under
        /// the root and adds one entry, so three sibling elements give a three-item array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OruxTracker")]
        public OruxTrackerMapCalibrationOruxTracker[] OruxTracker
        {
            get
            {
                return this.oruxTrackerField;
            }
            set
            {
                this.oruxTrackerField = value;
            }
        }

        /// <summary>
        /// XmlSerializer reads a bool attribute from "true", "false", "1" or "0". If the attribute
        /// is absent, the value stays false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool layers
        {
            get
            {
                return this.layersField;
            }
            set
            {
                this.layersField = value;
            }
        }

        /// <summary>
        /// If the layerLevel attribute is absent, the value stays at the int default of 0, so 0
        /// cannot be told apart from a missing attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int layerLevel
        {
            get
            {
                return this.layerLevelField;
            }
            set
            {
                this.layerLevelField = value;
            }
        }
    }

    /// <summary>
    /// One repeated OruxTracker entry, which pairs a version number with a single nested
    /// MapCalibration element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    public class OruxTrackerMapCalibrationOruxTracker
    {

        private OruxTrackerMapCalibrationOruxTrackerMapCalibration mapCalibrationField;

        private decimal versionCodeField;

        public OruxTrackerMapCalibrationOruxTrackerMapCalibration MapCalibration
        {
            get
            {
                return this.mapCalibrationField;
            }
            set
            {
                this.mapCalibrationField = value;
            }
        }

        /// <summary>
        /// The attribute is read as a decimal, so a value such as "2.81" is held exactly instead of
        /// being rounded to the nearest binary fraction.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal versionCode
        {
            get
            {
                return this.versionCodeField;
            }
            set
            {
                this.versionCodeField = value;
            }
        }
    }

    /// <summary>
    /// Calibration for one map. It repeats the root's MapName, layers and layerLevel and adds the
    /// chunk grid, pixel size, geographic bounds and corner points.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    public class OruxTrackerMapCalibrationOruxTrackerMapCalibration
    {

        private string mapNameField;

        private OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapChunks mapChunksField;

        private OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapDimensions mapDimensionsField;

        private OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapBounds mapBoundsField;

        private OruxTrackerMapCalibrationOruxTrackerMapCalibrationCalibrationPoint[] calibrationPointsField;

        private bool layersField;

        private int layerLevelField;

        public string MapName
        {
            get
            {
                return this.mapNameField;
            }
            set
            {
                this.mapNameField = value;
            }
        }

        public OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapChunks MapChunks
        {
            get
            {
                return this.mapChunksField;
            }
            set
            {
                this.mapChunksField = value;
            }
        }

        public OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapDimensions MapDimensions
        {
            get
            {
                return this.mapDimensionsField;
            }
            set
            {
                this.mapDimensionsField = value;
            }
        }

        public OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapBounds MapBounds
        {
            get
            {
                return this.mapBoundsField;
            }
            set
            {
                this.mapBoundsField = value;
            }
        }

        /// <summary>
        /// Unlike OruxTracker, this array has a wrapper: a CalibrationPoints element holds
        /// CalibrationPoint children, and each child becomes one array item. IsNullable=false means
        /// null items are left out when writing, not written as nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("CalibrationPoint", IsNullable = false)]
        public OruxTrackerMapCalibrationOruxTrackerMapCalibrationCalibrationPoint[] CalibrationPoints
        {
            get
            {
                return this.calibrationPointsField;
            }
            set
            {
                this.calibrationPointsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool layers
        {
            get
            {
                return this.layersField;
            }
            set
            {
                this.layersField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int layerLevel
        {
            get
            {
                return this.layerLevelField;
            }
            set
            {
                this.layerLevelField = value;
            }
        }
    }

    /// <summary>
    /// Every value on the MapChunks element is an attribute, and attribute names match the property
    /// names exactly, including the underscores in img_height, img_width and file_name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    public class OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapChunks
    {

        private int xMaxField;

        private int yMaxField;

        private string datumField;

        private string projectionField;

        private int img_heightField;

        private int img_widthField;

        private string file_nameField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int xMax
        {
            get
            {
                return this.xMaxField;
            }
            set
            {
                this.xMaxField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int yMax
        {
            get
            {
                return this.yMaxField;
            }
            set
            {
                this.yMaxField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string datum
        {
            get
            {
                return this.datumField;
            }
            set
            {
                this.datumField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string projection
        {
            get
            {
                return this.projectionField;
            }
            set
            {
                this.projectionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int img_height
        {
            get
            {
                return this.img_heightField;
            }
            set
            {
                this.img_heightField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int img_width
        {
            get
            {
                return this.img_widthField;
            }
            set
            {
                this.img_widthField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string file_name
        {
            get
            {
                return this.file_nameField;
            }
            set
            {
                this.file_nameField = value;
            }
        }
    }

    /// <summary>
    /// Pixel height and width of the map image, both read from attributes. If an attribute is
    /// missing, its value is 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    public class OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapDimensions
    {

        private int heightField;

        private int widthField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
    }

    /// <summary>
    /// The lat/lon box of the map as decimals, so coordinate text converts without binary rounding.
    /// The code does not check that a min value is not greater than its max.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    public class OruxTrackerMapCalibrationOruxTrackerMapCalibrationMapBounds
    {

        private decimal minLatField;

        private decimal maxLatField;

        private decimal minLonField;

        private decimal maxLonField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal minLat
        {
            get
            {
                return this.minLatField;
            }
            set
            {
                this.minLatField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal maxLat
        {
            get
            {
                return this.maxLatField;
            }
            set
            {
                this.maxLatField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal minLon
        {
            get
            {
                return this.minLonField;
            }
            set
            {
                this.minLonField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal maxLon
        {
            get
            {
                return this.maxLonField;
            }
            set
            {
                this.maxLonField = value;
            }
        }
    }

    /// <summary>
    /// One corner point. The corner attribute is kept as raw text and is not checked against a
    /// fixed set of names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    public class OruxTrackerMapCalibrationOruxTrackerMapCalibrationCalibrationPoint
    {

        private string cornerField;

        private decimal lonField;

        private decimal latField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string corner
        {
            get
            {
                return this.cornerField;
            }
            set
            {
                this.cornerField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal lon
        {
            get
            {
                return this.lonField;
            }
            set
            {
                this.lonField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal lat
        {
            get
            {
                return this.latField;
            }
            set
            {
                this.latField = value;
            }
        }
    }

    /// <summary>
    /// Static entry points that detect and open SQLite map files. No state is shared between calls,
    /// because each call creates its own connection.
    /// </summary>
    public class SqliteMapManager
    {

        /// <summary>
        /// The report callback is called exactly twice on a match, with Start before UpdateMapInfo
        /// and Complete after it, and never on a miss. If UpdateMapInfo throws, Complete is not
        /// sent and the exception reaches the caller.
        /// </summary>
        public static MapItem GetMapInfo(string url, ReportProgressDelegate report)
        {
            // The using block disposes the connection on every path, including the null return and
            // exceptions, so the returned MapInfo is read while the connection is still open.
            using (var conn = new SQLiteConnectionEx(url, true))
            {
                var maptype = GetMapType(conn);
                if (maptype != null)
                {
                    report("Analyzing " + Path.GetFileName(url), eReportStatus.Start, 0);
                    (maptype as ISqliteMapType).UpdateMapInfo();
                    report("", eReportStatus.Complete, 0);
                    // MapInfo is read after UpdateMapInfo has run, so the returned item reflects
                    // what was read from the tables.
                    return (maptype as ISqliteMapType).MapInfo;
                }
                // Null means none of the four reader types accepted the table list.
                return null;
            }
        }

        /// <summary>
        /// On success, the caller receives the reader, which also holds the open connection.
        /// Disposing or closing that connection then depends on the reader.
        /// </summary>
        public static ITiledMap OpenFile(MapItem mapItem)
        {
            // The connection is not in a using block, because on a match it has to stay open for
            // the returned reader.
            var conn = new SQLiteConnectionEx(mapItem.Url, true) { AutoClose = true };
            var maptype = GetMapType(conn);
            // On a match, the reader is returned as an ITiledMap. If that reader type does not
            // implement ITiledMap, the cast gives null while the connection stays attached to it.
            if (maptype != null)
                return maptype as ITiledMap;
            // Nothing else references the connection when no reader matched, so it is disposed
            // here before returning null.
            conn.Dispose();
            return null;
        }

        /// <summary>
        /// Returns the first matching reader as an object, with its Connection already set, or
        /// null. Callers cast the result to the interface they need.
        /// </summary>
        private static object GetMapType(SQLiteConnectionEx conn)
        {
            // The table list is built once with ToList, so every candidate checks the same list
            // without querying the database again.
            var tableItems = conn.GetTables().ToList();

            // The order decides ties: if a database's tables satisfy several readers, the one
            // added earlier wins. Inserting a new type changes which files it can claim.
            var mapTypeList = new List<Type>();
            mapTypeList.Add(typeof(OruxmapsTileReader));
            mapTypeList.Add(typeof(MapboxRasterTileReader));
            mapTypeList.Add(typeof(QvmdbCacheTileReader));
            mapTypeList.Add(typeof(MapsforgePoisVectorMapSource));
            foreach (var mapType in mapTypeList)
            {
                // A new instance is created for each candidate, so each type needs a public
                // parameterless constructor. Instances that do not match are dropped.
                var implementing = Activator.CreateInstance(mapType) as ISqliteMapType;
                if (implementing.IsConcrete(tableItems))
                {
                    // The connection is assigned only after a match, so rejected candidates never
                    // hold it.
                    implementing.Connection = conn;
                    return implementing;
                }
            }
            return null;
        }

        /// <summary>
        /// File.OpenRead throws if the path is missing or unreadable. The using block closes the
        /// file once the header has been checked.
        /// </summary>
        public static bool IsSqliteFile(string file)
        {
            using (var fs = File.OpenRead(file))
            {
                return IsSqliteFile(fs);
            }
        }

        /// <summary>
        /// Reads only the first 15 bytes from the stream's current position, so the stream must be
        /// at offset 0 for the check to mean anything.
        /// </summary>
        private static bool IsSqliteFile(Stream stream)
        {
            var header = new Byte[15];
            // A single Read can return fewer than 15 bytes. For a shorter file, the rest of the
            // new buffer stays zero and the text no longer matches.
            stream.Read(header, 0, 15);
            // The comparison is exact and case-sensitive, and it requires ByteArrayToString to
            // turn the 15 bytes into that text with no trailing characters.
            return header.ByteArrayToString() == "SQLite format 3";
        }
    }
}
