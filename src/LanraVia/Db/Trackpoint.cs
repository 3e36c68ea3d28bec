using System;
using System.Linq;
using LanraVia.Geo;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A track point, a row of the table Trackpoint (sqlite-net record named after its table). Read and written through
    /// the column list SqlSelectAll / SqlInsertInto (SQLiteConnectionEx's fast path).
    /// </summary>
    public class Trackpoint : IMark, IMarkPoint
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int IdParent { get; set; }
        public int Pos { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public double Alt { get; set; }
        public DateTime Datetime { get; set; }
        public double Speed { get; set; }
        public double Course { get; set; }
        public double TotalMeters { get; set; }
        public double TotalSeconds { get; set; }
        /// <summary>First point of a segment: a new segment of the track starts here.</summary>
        public bool Fp { get; set; }
        /// <summary>OSM surface value (asphalt, gravel ...) of the way from here, or null.</summary>
        public string Surface { get; set; }
        public byte HeartBeatsPerMinute { get; set; }
        public byte StepsPerMinute { get; set; }
        /// <summary>Degrees Celsius from the device's sensor (0: none).</summary>
        public sbyte Temperature { get; set; }
        /// <summary>Air pressure in Pa from the device's sensor (0: none).</summary>
        public float Pressure { get; set; }
        [Indexed]
        public bool Deleted { get; set; }
        public DateTime Modified { get; set; }

        // IMark: a track point has no columns of its own for these.
        [Ignore]
        public int IdCat { get; set; }
        [Ignore]
        public string Name { get; set; }
        [Ignore]
        public string Info { get; set; }
        [Ignore]
        public int Flags { get; set; }
        [Ignore]
        public DateTime Created { get; set; }
        [Ignore]
        public string Source { get; set; }
        [Ignore]
        public string Summary { get; set; }
        [Ignore]
        public bool Visible { get; set; } = true;
        [Ignore]
        public bool Selected { get; set; }
        [Ignore]
        public int Rating { get; set; }
        [Ignore]
        public int Layer { get; set; }
        [Ignore]
        public Links Links { get; set; }
        [Ignore]
        public DateTime DatetimeLocal => Datetime.ToLocalTime();
        /// <summary>Guidance has reached this point of the route line (DirectionsOnroad).</summary>
        [Ignore]
        public bool Passed { get; set; }

        [Ignore]
        public IMark Clone
        {
            get
            {
                var c = (Trackpoint)MemberwiseClone();
                c.Id = 0;
                c.IdParent = 0;
                return c;
            }
        }

        [Ignore]
        public Coordinate Coordinate
        {
            get => new Coordinate(Lat, Lon, Alt) { Datetime = Datetime, Speed = Speed, Course = Course };
            set
            {
                Lat = value.Latitude;
                Lon = value.Longitude;
                Alt = value.Altitude;
                Datetime = value.Datetime;
                Speed = value.Speed;
                Course = value.Course;
            }
        }

        static readonly string[] _columns = { "Id", "IdParent", "Pos", "Lat", "Lon", "Alt", "Datetime", "Speed", "Course",
            "TotalMeters", "TotalSeconds", "Fp", "Surface", "HeartBeatsPerMinute", "StepsPerMinute", "Temperature", "Pressure", "Deleted", "Modified" };

        /// <summary>The column list that replaces "*" in a SELECT on Trackpoint.</summary>
        public static string SqlSelectAll { get; } = string.Join(",", _columns);

        /// <summary>INSERT of one row; its values are SqlInsertIntoArgs (every column but Id).</summary>
        public static string SqlInsertInto { get; } = $"INSERT INTO Trackpoint ({string.Join(",", _columns.Skip(1))}) VALUES ({string.Join(",", _columns.Skip(1).Select(c => "?"))})";

        [Ignore]
        public object[] SqlInsertIntoArgs => new object[] { IdParent, Pos, Lat, Lon, Alt, Datetime, Speed, Course,
            TotalMeters, TotalSeconds, Fp, Surface, HeartBeatsPerMinute, StepsPerMinute, Temperature, Pressure, Deleted, Modified };
    }
}
