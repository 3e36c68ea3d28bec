namespace LanraVia
{
    /// <summary>State of a job reported through ReportProgressDelegate.</summary>
    public enum eReportStatus
    {
        Start,
        Busy,
        Working,
        Executing,
        Processing,
        Loadend,
        Values,
        Info,
        Ready,
        Done,
        /// <summary>Done, and the progress text is cleared.</summary>
        DoneClear,
        /// <summary>Done, and the progress display closes after 10 seconds.</summary>
        AutoClose10,
        Finished,
        Complete,
        Success,
        Error,
        Failed,
    }
}
