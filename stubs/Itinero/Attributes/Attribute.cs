// Replacement for the Itinero routing library (not served by any registry): one tag (key and value) of an edge.
namespace Itinero.Attributes
{
    public struct Attribute
    {
        public Attribute(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public string Value { get; }

        public override string ToString()
        {
            return Key + "=" + Value;
        }
    }
}
