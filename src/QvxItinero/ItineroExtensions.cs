/*
 * Finds a router database's supported vehicle by exact, case-sensitive name, and returns null when
 * none matches.
 */
using Itinero;
using Itinero.LocalGeo;
using Itinero.Profiles;
using System.Linq;

namespace QvxItinero
{
    public static class ItineroExtensions
    {
        public static Vehicle GetVehicle(this RouterDb routerdb, string vehiclename)
        {
            return routerdb.GetSupportedVehicles().FirstOrDefault(x => x.Name == vehiclename);
        }
    }
}
