// Replacement for the Itinero routing library (not served by any registry): how a road graph is read from a file.
namespace Itinero
{
    public class RouterDbProfile
    {
        /// <summary>Read without keeping a cache; this replacement reads the whole graph either way.</summary>
        public static readonly RouterDbProfile NoCache = new RouterDbProfile();
    }
}
