// Replacement for the Itinero routing library (not served by any registry): tags that can be changed.
namespace Itinero.Attributes
{
    public interface IAttributeCollection : IReadonlyAttributeCollection
    {
        void AddOrReplace(string key, string value);
    }
}
