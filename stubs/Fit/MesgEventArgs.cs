// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: carries one decoded message.
namespace Dynastream.Fit
{
    public class MesgEventArgs : System.EventArgs
    {
        public Mesg mesg;

        public MesgEventArgs(Mesg mesg)
        {
            this.mesg = mesg;
        }
    }
}
