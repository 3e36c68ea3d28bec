namespace LanraVia.Geo
{
    /// <summary>The way from one place to another: its length.</summary>
    public class LocationVector
    {
        public LocationVector(Coordinate from, Coordinate to)
        {
            Distance = Calculations.CalcDistanceMeter(from, to);
        }

        /// <summary>Length in metres.</summary>
        public double Distance { get; }
    }
}
