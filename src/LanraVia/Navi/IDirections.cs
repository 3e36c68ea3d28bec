using LanraVia.Geo;

namespace LanraVia.Navi
{
    /// <summary>
    /// Guidance along a calculated route: each new position updates the navigation status (next maneuver, distances,
    /// times, speech).
    /// </summary>
    public interface IDirections
    {
        void NewLocation(Coordinate newlocation);
    }
}
