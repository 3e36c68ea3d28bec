using System;
using System.Linq;
using LanraVia.Db.Style;
using LanraVia.Geo;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A waypoint, a row of the table Waypoint (sqlite-net record named after its table). Read and written through the
    /// column list SqlSelectAll / SqlInsertInto (SQLiteConnectionEx's fast path).
    /// </summary>
    public class Waypoint : IMark, IMarkStyle, IMarkPoint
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
        public double Alt { get; set; }
        public DateTime Datetime { get; set; }
        public double Course { get; set; }
        public double Speed { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
        /// <summary>What a live feed last read for this waypoint (for its label); not stored.</summary>
        [Ignore]
        public object Tag { get; set; }
        public string Summary { get; set; }
        public bool Visible { get; set; } = true;
        public int Rating { get; set; }
        public int Layer { get; set; }
        public string LinksXml { get; set; }
        public int Color1 { get; set; }
        public int Color2 { get; set; }
        public int Size1 { get; set; } = 100;
        public int Size2 { get; set; } = 100;
        public string Symbol { get; set; }
        public int Flagstyle { get; set; }

        [Ignore]
        public MarkStyleEx MarkStyleEx { get; set; } = new MarkStyleEx();
        [Ignore]
        public bool Selected { get; set; }
        [Ignore]
        public Links Links
        {
            get { return Links.Create(LinksXml); }
            set { LinksXml = value?.ToXml(); }
        }
        [Ignore]
        public DateTime DatetimeLocal => Datetime.ToLocalTime();
        /// <summary>A waypoint is a point mark of its own (KML/GPX export read it as IMarkPoint): no parent, no place
        /// in a line, nothing travelled; not stored.</summary>
        [Ignore]
        public int IdParent { get; set; }
        [Ignore]
        public int Pos { get; set; }
        [Ignore]
        public double TotalMeters { get; set; }
        [Ignore]
        public double TotalSeconds { get; set; }

        [Ignore]
        public Coordinate Coordinate
        {
            get => new Coordinate(Lat, Lon, Alt) { Datetime = Datetime, Speed = Speed, Course = Course };
            set
            {
                Lat = value.Latitude;
                Lon = value.Longitude;
                Alt = value.Altitude;
            }
        }

        /// <summary>A position shared by a live tracker (the trackers mark them with flags 2 and 4).</summary>
        [Ignore]
        public bool IsSharedLocation => Flags.IsFlagSet(6);

        /// <summary>The waypoint as a station of a route.</summary>
        [Ignore]
        public RouteWaypoint ToRwp
        {
            get
            {
                var rwp = new RouteWaypoint { Name = Name, Info = Info, Coordinate = Coordinate, LinksXml = LinksXml, Flags = Flags };
                this.CopyStyleToStyle(rwp);
                return rwp;
            }
        }

        [Ignore]
        public IMark Clone
        {
            get
            {
                var c = (Waypoint)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }

        static readonly string[] _columns = { "Id", "IdCat", "Deleted", "Name", "Info", "Lat", "Lon", "Alt", "Datetime", "Course", "Speed",
            "Flags", "Modified", "Created", "Source", "Summary", "Visible", "Rating", "Layer", "LinksXml",
            "Color1", "Color2", "Size1", "Size2", "Symbol", "Flagstyle" };

        /// <summary>The column list that replaces "*" in a SELECT on Waypoint.</summary>
        public static string SqlSelectAll { get; } = string.Join(",", _columns);

        /// <summary>INSERT of one row; its values are SqlInsertIntoArgs (every column but Id).</summary>
        public static string SqlInsertInto { get; } = $"INSERT INTO Waypoint ({string.Join(",", _columns.Skip(1))}) VALUES ({string.Join(",", _columns.Skip(1).Select(c => "?"))})";

        [Ignore]
        public object[] SqlInsertIntoArgs => new object[] { IdCat, Deleted, Name, Info, Lat, Lon, Alt, Datetime, Course, Speed,
            Flags, Modified, Created, Source, Summary, Visible, Rating, Layer, LinksXml,
            Color1, Color2, Size1, Size2, Symbol, Flagstyle };

        /// <summary>Flagstyle bits of a waypoint's symbol: AppendedIcon, the symbol is the icon itself (base64 image) and keeps its colours.</summary>
        public enum WPSymbolStyle
        {
            AppendedIcon = 1
        }
    }
}
