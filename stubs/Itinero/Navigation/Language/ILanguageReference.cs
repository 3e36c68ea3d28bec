// Replacement for the Itinero routing library (not served by any registry): translates the English keys of the
// instruction generator (RouteExtensions.GenerateInstructions lists them).
namespace Itinero.Navigation.Language
{
    public interface ILanguageReference
    {
        string this[string value] { get; }
    }
}
