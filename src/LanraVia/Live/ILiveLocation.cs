using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Db;

namespace LanraVia.Live
{
    /// <summary>A live position feed (SPOT, inReach, tracking gateway): reads the shared positions behind a key and
    /// keeps a live waypoint up to date.</summary>
    public interface ILiveLocation
    {
        /// <summary>Brings the waypoint (its Source holds the feed key) to the feed's newest position; true when it moved on.</summary>
        Task<bool> UpdateWaypoint(WaypointEx wp, ReportProgressDelegate reportprogress);

        /// <summary>All positions the feed shares under the key, one waypoint each.</summary>
        Task<List<Waypoint>> GetAllShared(string key, ReportProgressDelegate reportprogress);

        /// <summary>The text shown at a live waypoint on the map.</summary>
        string GetLabel(Waypoint wp);
    }
}
