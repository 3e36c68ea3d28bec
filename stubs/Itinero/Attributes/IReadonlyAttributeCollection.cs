// Replacement for the Itinero routing library (not served by any registry): tags that can be read only.
using System.Collections.Generic;

namespace Itinero.Attributes
{
    public interface IReadonlyAttributeCollection : IEnumerable<Attribute>
    {
        int Count { get; }

        bool TryGetValue(string key, out string value);
    }
}
