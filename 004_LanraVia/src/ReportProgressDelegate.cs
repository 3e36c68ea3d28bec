namespace LanraVia
{
    /// <summary>Reports the progress of a long job: a message, its status and a percentage.</summary>
    public delegate void ReportProgressDelegate(string message, eReportStatus status, int percent = 0);
}
