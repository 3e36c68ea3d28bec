using System;
using LanraVia.Geo;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A station of a route, a row of the table RouteWaypoint (sqlite-net record named after its table).
    /// </summary>
    public class RouteWaypoint : IMark, IMarkPoint, IMarkStyle
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int IdParent { get; set; }
        public int IdCat { get; set; }
        public int Pos { get; set; }
        [Indexed]
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public string Info { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public double Alt { get; set; }
        public DateTime Datetime { get; set; }
        public double Speed { get; set; }
        public double Course { get; set; }
        public double TotalMeters { get; set; }
        public double TotalSeconds { get; set; }
        /// <summary>The turn at this station (an eManeuver value).</summary>
        public int Maneuver { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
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

        /// <summary>A point the route passes through without stopping (set by DbHelper.SetIntermediatePoint).</summary>
        public bool IsIntermediatePoint { get; set; }

        /// <summary>A station the user placed (no flags), not a turn or track point added by a route calculation.</summary>
        [Ignore]
        public bool IsRelevant => Flags == 0;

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
        public DateTime DatetimeLocal => Created.ToLocalTime();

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

        [Ignore]
        public IMark Clone
        {
            get
            {
                var c = (RouteWaypoint)MemberwiseClone();
                c.Id = 0;
                c.IdParent = 0;
                return c;
            }
        }
    }
}
