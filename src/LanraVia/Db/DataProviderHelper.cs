/*
 * Extension methods on IExternalDataProvider that report whether a device can upload or download
 * data. Each one casts the device's Capabilities value to the Capabilities flags enum and tests
 * individual flags. The selection-based overload maps the selection's datatype to exactly one
 * upload flag, while the parameterless checks accept any single matching flag.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
    public static class DataProviderHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanUpload(this IExternalDataProvider device, Selection selection)
        {
            // A null device yields false instead of throwing.
            if (device == null)
                return false;

            // The case labels share one return, and each label matches only when its guard flag is
            // set. For example, a Route selection on a device with only UploadWP falls through to
            // false, as do datatypes with no case.
            switch (selection.Datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint when ((Capabilities) device.Capabilities).HasFlag(Capabilities.UploadWP):
                case EnumsConsts.eDatatypes.Route when ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadRoutes):
                case EnumsConsts.eDatatypes.Track when ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadTracks):
                case EnumsConsts.eDatatypes.Database when ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadDatabases):
                case EnumsConsts.eDatatypes.Map when ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadMaps):
                    return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanUpload(this IExternalDataProvider device)
        {
            // One set flag is enough, so a device offering only UploadMaps returns true.
            return ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadWP)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadRoutes)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadTracks)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadMaps)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.UploadDatabases)
                ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanDownload(this IExternalDataProvider device)
        {
            // This check includes DownloadTcx, which has no upload counterpart above.
            return ((Capabilities)device.Capabilities).HasFlag(Capabilities.DownloadWP)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.DownloadRoutes)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.DownloadTracks)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.DownloadTcx)
                   || ((Capabilities)device.Capabilities).HasFlag(Capabilities.DownloadDatabases)
                ;
        }

    }
}
