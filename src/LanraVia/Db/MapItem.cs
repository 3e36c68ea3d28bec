using System;
using LanraVia.Maps.Projection;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A map of a database, a row of the table MapItem (sqlite-net record named after its table).
    /// </summary>
    public class MapItem : IMark
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int IdCat { get; set; }
        [Indexed]
        public bool Deleted { get; set; }
        [Indexed]
        public string Name { get; set; }
        public string Info { get; set; }
        /// <summary>Path or URL of the map file.</summary>
        public string Url { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
        public string Summary { get; set; }
        public bool Visible { get; set; } = true;
        public int Rating { get; set; }
        public int Layer { get; set; }
        /// <summary>Scale of the map (1:Scale).</summary>
        public int Scale { get; set; }
        public string LinksXml { get; set; }
        /// <summary>The area the map covers, in degrees.</summary>
        public double AreaNorth { get; set; }
        public double AreaWest { get; set; }
        public double AreaSouth { get; set; }
        public double AreaEast { get; set; }
        /// <summary>The map server changes the map's content by itself (a live map), so its layer is drawn anew now and then.</summary>
        public bool UseServerAuto { get; set; }

        /// <summary>An image taken as a map without calibration, named after its file.</summary>
        public static MapItem NewMapNotCalibrated(string filename)
        {
            return new MapItem { Name = System.IO.Path.GetFileNameWithoutExtension(filename), Url = filename, Created = DateTime.Now, Modified = DateTime.Now };
        }

        [Ignore]
        public CalibrationInfo Calibration { get; set; } = new CalibrationInfo();
        /// <summary>The column that keeps Calibration (XML).</summary>
        public string CalibrationXml
        {
            get { return HelperX.SerialiseXmlString(Calibration, out _); }
            set { Calibration = (string.IsNullOrEmpty(value) ? null : HelperX.DeserialiseXmlString<CalibrationInfo>(value, out _)) ?? new CalibrationInfo(); }
        }

        [Ignore]
        public bool Selected { get; set; }
        [Ignore]
        public Links Links
        {
            get { return Links.Create(LinksXml); }
            set { LinksXml = value?.ToXml(); }
        }
        [Ignore]
        public DateTime DatetimeLocal => Created.ToLocalTime();

        /// <summary>Tiles of this map are kept in a cache database (DbManager.GetTileCache).</summary>
        [Ignore]
        public bool UseCache { get; set; }
        /// <summary>The map is a layer of POIs (its cache keeps POIs).</summary>
        [Ignore]
        public bool IsPoiLayer { get; set; }
        /// <summary>Ends the name of the map's cache file; a new suffix starts a fresh cache.</summary>
        [Ignore]
        public string CacheFileVersionSuffix { get; set; } = "_cache";

        [Ignore]
        public IMark Clone
        {
            get
            {
                var c = (MapItem)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                c.Calibration = HelperX.DeserialiseXmlString<CalibrationInfo>(CalibrationXml, out _);
                return c;
            }
        }
    }
}
