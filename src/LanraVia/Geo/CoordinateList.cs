using System.Collections.Generic;

namespace LanraVia.Geo
{
    /// <summary>A list of coordinates.</summary>
    public class CoordinateList : List<Coordinate>
    {
    }
}
