// Replacement for the Itinero routing library (not served by any registry): a vehicle with a metric, "name" for the
// fastest and "name.shortest" for the shortest paths.
using Itinero.Attributes;

namespace Itinero.Profiles
{
    public class Profile
    {
        internal Profile(Vehicle vehicle, bool shortest)
        {
            Vehicle = vehicle;
            Shortest = shortest;
        }

        internal Vehicle Vehicle { get; }
        internal bool Shortest { get; }

        public string FullName { get { return Shortest ? Vehicle.Name + ".shortest" : Vehicle.Name; } }

        /// <summary>The vehicle's answer, with the cost turned into meters for the shortest profile.</summary>
        internal FactorAndSpeed FactorAndSpeed(IAttributeCollection attributes)
        {
            FactorAndSpeed f = Vehicle.FactorAndSpeed(attributes, new Whitelist());
            if (Shortest && f.Value > 0) { f.Value = 1; }
            return f;
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
