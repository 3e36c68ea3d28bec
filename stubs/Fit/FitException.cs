// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the error Decode throws on bad data.
namespace Dynastream.Fit
{
    public class FitException : System.Exception
    {
        public FitException(string message) : base(message) { }
    }
}
