namespace QvXApi.Shared.Model
{
    /// <summary>The file formats marks are exported to (DbExportWorker picks the exporter).</summary>
    public enum MarksExportFormat
    {
        Gpx,
        GarminGpx,
        TomTomGpx,
        TomTomItn,
        Kml,
        OpenOcet,
        Csv,
    }
}
