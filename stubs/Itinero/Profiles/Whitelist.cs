// Replacement for the Itinero routing library (not served by any registry): the tag keys a vehicle read on a way,
// which are kept on the road graph so the vehicle can be asked again later.
using System.Collections.Generic;

namespace Itinero.Profiles
{
    public class Whitelist : HashSet<string>
    {
    }
}
