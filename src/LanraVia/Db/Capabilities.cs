using System;

namespace LanraVia.Db
{
    /// <summary>What a device or cloud storage can take (upload) and give (download).</summary>
    [Flags]
    public enum Capabilities
    {
        None = 0,
        UploadWP = 1,
        UploadRoutes = 2,
        UploadTracks = 4,
        UploadDatabases = 8,
        UploadMaps = 16,
        AllUpload = UploadWP | UploadRoutes | UploadTracks | UploadDatabases | UploadMaps,
        DownloadWP = 32,
        DownloadRoutes = 64,
        DownloadTracks = 128,
        DownloadDatabases = 256,
        DownloadTcx = 512,
    }
}
