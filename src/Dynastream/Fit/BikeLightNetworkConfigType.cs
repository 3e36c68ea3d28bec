namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the BikeLightNetworkConfigType profile type.
    /// </summary>
    public enum BikeLightNetworkConfigType : byte
    {
        /// <summary>
        /// Values 1 to 3 are unassigned and match no name.
        /// </summary>
        Auto = 0,
        Individual = 4,
        HighVisibility = 5,
        Trail = 6,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
