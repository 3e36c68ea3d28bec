namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the Bool profile type.
    /// </summary>
    public enum Bool : byte
    {
        /// <summary>
        /// There are three states: Invalid means unset, not False.
        /// </summary>
        False = 0,
        True = 1,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
