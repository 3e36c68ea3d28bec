// Replacement for the Itinero routing library (not served by any registry): the built-in OSM vehicles, Lua
// profiles (DynamicVehicle) shipped as resources of this assembly.
using System.IO;
using System.Reflection;
using Itinero.Profiles;

namespace Itinero.Osm.Vehicles
{
    public static class Vehicle
    {
        private static DynamicVehicle _pedestrian, _bicycle;

        public static DynamicVehicle Pedestrian { get { return _pedestrian ?? (_pedestrian = Load("pedestrian.lua")); } }

        public static DynamicVehicle Bicycle { get { return _bicycle ?? (_bicycle = Load("bicycle.lua")); } }

        private static DynamicVehicle Load(string file)
        {
            using (Stream s = typeof(Vehicle).GetTypeInfo().Assembly.GetManifestResourceStream("Itinero.Osm.Vehicles." + file))
            using (StreamReader r = new StreamReader(s))
            {
                return new DynamicVehicle(r.ReadToEnd());
            }
        }
    }
}
