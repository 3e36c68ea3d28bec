/*
 * Chooses a cloud service implementation by provider and filters file names by extension, ignoring
 * case.
 */
using LanraVia.Live.Cloud;
using System.Linq;
using QvLoc;

namespace QvxCloudShared.Cloud
{
    public static class CloudTools
    {
        public static ICloudServices CreateCloudServices(Providers whichone, string parameter)
        {
            if (whichone == Providers.DROPBOX)
                return new DropBoxProvider(parameter);

            if (whichone == Providers.ONEDRIVE)
                return new OneDriveProvider(parameter);

            if (whichone == Providers.FTP)
                return new FtpClient(parameter);
            // Providers other than the three handled yield null.
            return null;
        }

     
        public static bool Match(this string filename, params string[] extensions)
        {
            // No extensions means every name matches.
            if (extensions == null || extensions.Count() == 0)
                return true;

            var m = extensions.FirstOrDefault( e => filename.ToLower().EndsWith(e.ToLower())     );


            // "Report.TXT" with ".txt" gives true; an empty extension is found but counts as no
            // match.
            return !( string.IsNullOrEmpty(m)  );
        }


    }
}
