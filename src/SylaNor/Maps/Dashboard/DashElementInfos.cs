using System;

namespace SylaNor.Maps.Dashboard
{
    /// <summary>
    /// What a dashboard panel shows; a panel's ElementInfos combines the infos switched on, its AvailableInfos lists
    /// the ones it can show.
    /// </summary>
    [Flags]
    public enum DashElementInfos
    {
        Level = 1 << 0,
        Fps = 1 << 1,
        ViewAngles = 1 << 2,
        CamZ = 1 << 3,
        Coordinates = 1 << 4,
        Elevation = 1 << 5,
        DistMouseCursor = 1 << 6,
        MagneticVariation = 1 << 7,
        AddresseOnline = 1 << 8,
        RoadsurfaceOnline = 1 << 9,
        TimeZoneOnline = 1 << 10,
        ElevationOnline = 1 << 11,
        InstructionText = 1 << 12,
        InstructionIcon = 1 << 13,
        InstructionSpeech = 1 << 14,
        DistTimeToDest = 1 << 15,
        Info123 = 1 << 16,
        GpsSpeed = 1 << 17,
        GpsCourse = 1 << 18,
        GpsAlt = 1 << 19,
        GpsTime = 1 << 20,
        GpsHorizontalAccuracy = 1 << 21,
        GpsVerticalAccuracy = 1 << 22,
        GpsSatellites = 1 << 23,
    }
}
