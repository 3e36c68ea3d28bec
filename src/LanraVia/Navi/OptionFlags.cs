using System;

namespace LanraVia.Navi
{
    /// <summary>
    /// A routing profile's engine (the Engine* bits, EngineMask) and vehicle with its optimisation (the Vehicle* bits,
    /// VehicleMask); Profile.Flags holds one engine and the vehicle bits.
    /// </summary>
    [Flags]
    public enum OptionFlags
    {
        NoFlags = 0,
        EngineNone = 0,
        EngineOffroad = 1 << 1,
        EngineOnroadGoogle = 1 << 2,
        EngineGraphhopper = 1 << 3,
        EngineOnroadBing = 1 << 4,
        EngineOSRM = 1 << 5,
        EngineOnroadQMR = 1 << 6,
        EngineOnroadMicrosoft = 1 << 7,
        EngineOnroadTelogis = 1 << 8,
        EngineRoadbook = 1 << 9,
        /// <summary>Engines the licence rules (Pe.uh7.Xri) name; OSRM is EngineOSRM, no profile here uses the others.</summary>
        Fast = 1 << 10,
        Backend = 1 << 11,
        OSRM = EngineOSRM,
        EngineMask = (1 << 12) - 1,
        VehicleShortest = 1 << 12,
        VehicleFastest = 1 << 13,
        VehicleCar = 1 << 14,
        VehicleWalking = 1 << 15,
        VehicleBicycle = 1 << 16,
        Vehicle4x4 = 1 << 17,
        VehicleCarTomTom = 1 << 18,
        VehicleScooter = 1 << 19,
        VehicleHiking = 1 << 20,
        VehicleMotorcycleCurvy = 1 << 21,
        VehicleSmallTruck = 1 << 22,
        VehicleTruck = 1 << 23,
        VehicleMoutainbike = 1 << 24,
        VehicleRacebike = 1 << 25,
        VehicleMask = ((1 << 26) - 1) & ~EngineMask,
    }
}
