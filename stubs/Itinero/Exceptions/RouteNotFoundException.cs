// Replacement for the Itinero routing library (not served by any registry): no path joins two stops.
namespace Itinero.Exceptions
{
    public class RouteNotFoundException : System.Exception
    {
        public RouteNotFoundException(string message) : base(message)
        {
        }
    }
}
