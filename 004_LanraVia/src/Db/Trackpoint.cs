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
    public class Trackpoint : IMarkPoint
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
        [Indexed]
        public bool Deleted { get; set; }
        public DateTime Modified { get; set; }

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

        static readonly string[] _columns = { "Id", "IdParent", "Pos", "Lat", "Lon", "Alt", "Datetime", "Speed", "Course",
            "TotalMeters", "TotalSeconds", "Fp", "Surface", "Deleted", "Modified" };

        /// <summary>The column list that replaces "*" in a SELECT on Trackpoint.</summary>
        public static string SqlSelectAll { get; } = string.Join(",", _columns);

        /// <summary>INSERT of one row; its values are SqlInsertIntoArgs (every column but Id).</summary>
        public static string SqlInsertInto { get; } = $"INSERT INTO Trackpoint ({string.Join(",", _columns.Skip(1))}) VALUES ({string.Join(",", _columns.Skip(1).Select(c => "?"))})";

        [Ignore]
        public object[] SqlInsertIntoArgs => new object[] { IdParent, Pos, Lat, Lon, Alt, Datetime, Speed, Course,
            TotalMeters, TotalSeconds, Fp, Surface, Deleted, Modified };
    }
}
