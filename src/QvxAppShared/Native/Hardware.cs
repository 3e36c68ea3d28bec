/*
 * Reports device facts: the model as the string from mQO.HI3u, the macOS version text, and a newly
 * created HUw.
 */
using Foundation;
using Pe;

namespace QvxAppShared.Native
{

    public class Hardware
    {
        public static string GetDeviceModel()
        {
            return mQO.HI3u(148340);
        }

        public static string GetOsVersion()
        {
            return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
        }

        internal static HUw GetDeviceInfo()
        {
            return new HUw();
        }
    }

}
