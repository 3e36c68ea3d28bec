namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the BpStatus profile type.
    /// </summary>
    public enum BpStatus : byte
    {
        /// <summary>
        /// NoError is 0; every nonzero named value identifies a failure.
        /// </summary>
        NoError = 0,
        ErrorIncompleteData = 1,
        ErrorNoMeasurement = 2,
        ErrorDataOutOfRange = 3,
        ErrorIrregularHeartRate = 4,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
