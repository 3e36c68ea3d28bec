namespace QvXApi.Shared.Model
{
    /// <summary>What an export writes: its format.</summary>
    public class MarksExportParameter
    {
        public MarksExportFormat Format { get; set; }
    }
}
