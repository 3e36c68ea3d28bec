using System;
using System.Linq;
using LanraVia.Geo;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A point of interest of a POI database, a row of the table PoiMark. Read and written through the column list
    /// SqlSelectAllPoi / SqlInsertIntoPoi (SQLiteConnectionEx's fast path).
    /// </summary>
    public class PoiMark : IMark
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
        public double Lat { get; set; }
        public double Lon { get; set; }
        public string Symbol { get; set; }
        /// <summary>Id of the POI in the source it came from.</summary>
        public long OriginalId { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
        public string Summary { get; set; }
        public bool Visible { get; set; } = true;
        public int Rating { get; set; }
        public int Layer { get; set; }
        public string LinksXml { get; set; }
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

        [Ignore]
        public Coordinate Coordinate
        {
            get => new Coordinate(Lat, Lon);
            set
            {
                Lat = value.Latitude;
                Lon = value.Longitude;
            }
        }

        /// <summary>The point of interest as a waypoint.</summary>
        [Ignore]
        public Waypoint ToWp => new Waypoint { Name = Name, Info = Info, Lat = Lat, Lon = Lon, Symbol = Symbol, Source = Source, LinksXml = LinksXml };

        [Ignore]
        public IMark Clone
        {
            get
            {
                var c = (PoiMark)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }

        static readonly string[] _columns = { "Id", "IdCat", "Deleted", "Name", "Info", "Lat", "Lon", "Symbol", "OriginalId",
            "Flags", "Modified", "Created", "Source", "Summary", "Visible", "Rating", "Layer", "LinksXml" };

        /// <summary>The column list that replaces "*" in a SELECT on PoiMark.</summary>
        public static string SqlSelectAllPoi { get; } = string.Join(",", _columns);

        /// <summary>INSERT of one row; its values are SqlInsertIntoArgsPoi (every column but Id).</summary>
        public static string SqlInsertIntoPoi { get; } = $"INSERT INTO PoiMark ({string.Join(",", _columns.Skip(1))}) VALUES ({string.Join(",", _columns.Skip(1).Select(c => "?"))})";

        [Ignore]
        public object[] SqlInsertIntoArgsPoi => new object[] { IdCat, Deleted, Name, Info, Lat, Lon, Symbol, OriginalId,
            Flags, Modified, Created, Source, Summary, Visible, Rating, Layer, LinksXml };
    }
}
