// Replacement for the Itinero routing library (not served by any registry): a list of tags kept in key order.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Itinero.Attributes
{
    public class AttributeCollection : IAttributeCollection
    {
        private readonly SortedDictionary<string, string> _tags = new SortedDictionary<string, string>(System.StringComparer.Ordinal);

        public int Count { get { return _tags.Count; } }

        public void AddOrReplace(string key, string value)
        {
            _tags[key] = value;
        }

        public bool TryGetValue(string key, out string value)
        {
            return _tags.TryGetValue(key, out value);
        }

        public IEnumerator<Attribute> GetEnumerator()
        {
            return _tags.Select(t => new Attribute(t.Key, t.Value)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The tags as one text ("k=v;k=v"), used to share equal collections.</summary>
        public override string ToString()
        {
            return string.Join(";", this);
        }
    }
}
