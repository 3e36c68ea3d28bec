// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: carries one developer field description.
namespace Dynastream.Fit
{
    public class DeveloperFieldDescriptionEventArgs : System.EventArgs
    {
        public DeveloperFieldDescription Description { get; }

        public DeveloperFieldDescriptionEventArgs(DeveloperFieldDescription description)
        {
            Description = description;
        }
    }
}
