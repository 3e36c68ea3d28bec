namespace LanraVia.Live.Cloud
{
    /// <summary>The cloud stores marks and files can be exchanged with (CloudTools.CreateCloudServices).</summary>
    public enum Providers
    {
        DROPBOX,
        ONEDRIVE,
        FTP,
    }
}
