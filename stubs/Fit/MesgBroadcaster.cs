// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: hands each decoded message on, as the
// typed message class for the types read here, to MesgEvent and to the event of its type.
using System;

namespace Dynastream.Fit
{
    public class MesgBroadcaster
    {
        public event EventHandler<MesgEventArgs> MesgEvent;
        public event EventHandler<MesgDefinitionEventArgs> MesgDefinitionEvent;
        public event EventHandler<MesgEventArgs> FileIdMesgEvent;
        public event EventHandler<MesgEventArgs> UserProfileMesgEvent;
        public event EventHandler<MesgEventArgs> DeviceInfoMesgEvent;
        public event EventHandler<MesgEventArgs> MonitoringMesgEvent;
        public event EventHandler<MesgEventArgs> RecordMesgEvent;

        public void OnMesg(object sender, MesgEventArgs e)
        {
            Mesg mesg = e.mesg;
            EventHandler<MesgEventArgs> typed = null;
            switch (mesg.Num)
            {
                case MesgNum.FileId: mesg = new FileIdMesg(mesg); typed = FileIdMesgEvent; break;
                case MesgNum.UserProfile: mesg = new UserProfileMesg(mesg); typed = UserProfileMesgEvent; break;
                case MesgNum.DeviceInfo: mesg = new DeviceInfoMesg(mesg); typed = DeviceInfoMesgEvent; break;
                case MesgNum.Monitoring: mesg = new MonitoringMesg(mesg); typed = MonitoringMesgEvent; break;
                case MesgNum.Record: mesg = new RecordMesg(mesg); typed = RecordMesgEvent; break;
            }
            var args = new MesgEventArgs(mesg);
            MesgEvent?.Invoke(this, args);
            typed?.Invoke(this, args);
        }

        public void OnMesgDefinition(object sender, MesgDefinitionEventArgs e)
        {
            MesgDefinitionEvent?.Invoke(this, e);
        }
    }
}
