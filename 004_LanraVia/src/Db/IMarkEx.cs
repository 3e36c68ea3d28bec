using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A mark (waypoint, track, route, map ...) together with the database it lives in.
    /// </summary>
    public interface IMarkEx
    {
        /// <summary>The record itself.</summary>
        IMark Mark { get; set; }
        /// <summary>The area the mark covers.</summary>
        LocationArea BoundingBox { get; }
    }
}
