using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A point of a track or route (Trackpoint, RouteWaypoint): its record ids, position in the parent and place.
    /// </summary>
    public interface IMarkPoint
    {
        int Id { get; set; }
        int IdParent { get; set; }
        int Pos { get; set; }
        double Lat { get; set; }
        double Lon { get; set; }
        double Alt { get; set; }
        /// <summary>The place as a Coordinate; setting it sets Lat, Lon and Alt.</summary>
        Coordinate Coordinate { get; set; }
        DateTime Datetime { get; set; }
        double Speed { get; set; }
        double Course { get; set; }
        /// <summary>Distance from the first point of the track or route, metres.</summary>
        double TotalMeters { get; set; }
        /// <summary>Time from the first point of the track or route, seconds.</summary>
        double TotalSeconds { get; set; }
    }
}
