namespace LanraVia.Live.Cloud
{
    /// <summary>A cloud store client (Dropbox, OneDrive, FTP) as CloudTools.CreateCloudServices hands it out; the
    /// clients add the members their callers use.</summary>
    public interface ICloudServices
    {
    }
}
