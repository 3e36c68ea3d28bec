// Replacement for the Itinero routing library (not served by any registry): a coordinate snapped onto an edge.
using System.Globalization;

namespace Itinero
{
    public class RouterPoint
    {
        internal RouterPoint(float latitude, float longitude, int edgeId, float offset)
        {
            Latitude = latitude;
            Longitude = longitude;
            EdgeId = edgeId;
            Offset = offset;
        }

        internal float Latitude { get; }
        internal float Longitude { get; }
        internal int EdgeId { get; }

        /// <summary>Part of the edge (0..1) between its first vertex and the point.</summary>
        internal float Offset { get; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000000}, {1:0.000000} on edge {2} at {3:0.00}", Latitude, Longitude, EdgeId, Offset);
        }
    }
}
