namespace LanraVia.Packages
{
    /// <summary>The shop of commercial map packages: the status a catalogue entry (QvFiles.File.Status) has while it
    /// is ordered and not yet delivered.</summary>
    public static class QvShopCommercialMaps
    {
        public const string STATUSORDERED = "ordered";
    }
}
