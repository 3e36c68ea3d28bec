namespace LanraVia.Db
{
    /// <summary>A GPS device or cloud storage that marks can be uploaded to or downloaded from.</summary>
    public interface IExternalDataProvider : DataProviderBase
    {
        /// <summary>What the provider can take and give (Capabilities flags).</summary>
        Capabilities Capabilities { get; }

        /// <summary>The provider's name (e.g. the other device's host name).</summary>
        string Name { get; set; }
    }
}
