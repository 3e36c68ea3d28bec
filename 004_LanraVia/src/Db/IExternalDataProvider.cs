namespace LanraVia.Db
{
    /// <summary>A GPS device or cloud storage that marks can be uploaded to or downloaded from.</summary>
    public interface IExternalDataProvider
    {
        /// <summary>What the provider can take and give (Capabilities flags).</summary>
        Capabilities Capabilities { get; }
    }
}
