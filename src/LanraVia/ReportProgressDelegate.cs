namespace LanraVia
{
    /// <summary>Reports progress of a longer job (text, state, percent); the answer false asks the job to stop.</summary>
    public delegate bool ReportProgressDelegate(string text, eReportStatus status, int percent = 0);
}
