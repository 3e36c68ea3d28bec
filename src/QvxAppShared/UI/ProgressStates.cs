using LanraVia;

namespace QvxAppShared.UI
{
    /// <summary>
    /// How the progress controls read a reported status: still running, or ended (well or with an error).
    /// </summary>
    static class ProgressStates
    {
        public static bool IsRunning(eReportStatus status)
        {
            switch (status)
            {
                case eReportStatus.Start:
                case eReportStatus.Busy:
                case eReportStatus.Working:
                case eReportStatus.Executing:
                case eReportStatus.Processing:
                case eReportStatus.Values:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsError(eReportStatus status) => status == eReportStatus.Error || status == eReportStatus.Failed;
    }
}
