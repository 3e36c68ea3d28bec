namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the ActivitySubtype profile type.
    /// </summary>
    public enum ActivitySubtype : byte
    {
        /// <summary>
        /// Numbers run contiguously from 0 to 18. The trailing comments name the sport each belongs
        /// to. All (254) differs from Invalid.
        /// </summary>
        Generic = 0,
        Treadmill = 1, //Run
        Street = 2, //Run
        Trail = 3, //Run
        Track = 4, //Run
        Spin = 5, //Cycling
        IndoorCycling = 6, //Cycling
        Road = 7,  //Cycling
        Mountain = 8, //Cycling
        Downhill = 9, //Cycling
        Recumbent = 10, //Cycling
        Cyclocross = 11, //Cycling
        HandCycling = 12, //Cycling
        TrackCycling = 13, //Cycling
        IndoorRowing = 14, //Fitness Equipment
        Elliptical = 15, //Fitness Equipment
        StairClimbing = 16, //Fitness Equipment
        LapSwimming = 17, //Swimming
        OpenWater = 18, //Swimming
        All = 254,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
