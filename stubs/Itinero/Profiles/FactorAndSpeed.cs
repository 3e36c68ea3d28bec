// Replacement for the Itinero routing library (not served by any registry): what a vehicle makes of one edge.
namespace Itinero.Profiles
{
    public struct FactorAndSpeed
    {
        /// <summary>Cost per meter in the profile's metric (seconds for the fastest, 1 for the shortest); 0: not usable.</summary>
        public float Value { get; set; }

        /// <summary>Seconds per meter.</summary>
        public float SpeedFactor { get; set; }

        /// <summary>0 both ways, 1 only along the way, 2 only against it.</summary>
        public short Direction { get; set; }

        public static readonly FactorAndSpeed NoFactor = new FactorAndSpeed();

        internal bool CanGo(bool forward)
        {
            return Value > 0 && Direction != (forward ? 2 : 1);
        }
    }
}
