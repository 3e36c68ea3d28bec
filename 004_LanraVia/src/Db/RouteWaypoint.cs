using LanraVia.Geo;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A station of a route, a row of the table RouteWaypoint (sqlite-net record named after its table).
    /// </summary>
    public class RouteWaypoint : IMarkPoint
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
