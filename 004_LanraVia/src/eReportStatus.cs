namespace LanraVia
{
    /// <summary>The status a progress report gives.</summary>
    public enum eReportStatus
    {
        Error,
        Done,
        /// <summary>Show the message and close it after 10 seconds.</summary>
        AutoClose10,
    }
}
