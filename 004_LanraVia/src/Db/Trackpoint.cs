using LanraVia.Geo;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A track point, a row of the table Trackpoint (sqlite-net record named after its table).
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
        public double Course { get; set; }
        public double TotalMeters { get; set; }
        public double TotalSeconds { get; set; }
        /// <summary>First point of a segment: a new segment of the track starts here.</summary>
        public bool Fp { get; set; }
        /// <summary>OSM surface value (asphalt, gravel ...) of the way from here, or null.</summary>
        public string Surface { get; set; }

        [Ignore]
        public Coordinate Coordinate
        {
            get => new Coordinate(Lat, Lon, Alt);
            set
            {
                Lat = value.Latitude;
                Lon = value.Longitude;
                Alt = value.Altitude;
            }
        }
    }
}
