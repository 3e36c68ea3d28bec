// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: carries one definition message.
namespace Dynastream.Fit
{
    public class MesgDefinitionEventArgs : System.EventArgs
    {
        public MesgDefinition mesgDef;

        public MesgDefinitionEventArgs(MesgDefinition mesgDef)
        {
            this.mesgDef = mesgDef;
        }
    }
}
