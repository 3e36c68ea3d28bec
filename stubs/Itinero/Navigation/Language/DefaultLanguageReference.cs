// Replacement for the Itinero routing library (not served by any registry): English directions, the generator's
// keys as they are ("Turn slightlyleft on Main Street."), which the callers look for in the text.
namespace Itinero.Navigation.Language
{
    public class DefaultLanguageReference : ILanguageReference
    {
        public string this[string value]
        {
            get { return value; }
        }
    }
}
