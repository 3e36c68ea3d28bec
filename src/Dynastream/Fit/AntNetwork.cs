namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the AntNetwork profile type.
    /// </summary>
    public enum AntNetwork : byte
    {
        /// <summary>
        /// Four networks numbered 0 to 3; Invalid marks a missing value.
        /// </summary>
        Public = 0,
        Antplus = 1,
        Antfs = 2,
        Private = 3,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
