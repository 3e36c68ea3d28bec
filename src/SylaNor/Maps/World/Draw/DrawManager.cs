using LanraVia;

namespace SylaNor.Maps.World.Draw
{
    /// <summary>
    /// Holds the map's drawing tools and shows their progress. Part of the map control stand-in (the map control is
    /// not rebuilt): the progress is kept for the map's busy panel, nothing is drawn.
    /// </summary>
    public class DrawManager
    {
        public string ProgressText { get; private set; }
        public eReportStatus ProgressStatus { get; private set; }

        /// <summary>A ReportProgressDelegate for the tools' long jobs (route calculation); always lets them go on.</summary>
        public bool ReportProgress(string text, eReportStatus status, int percent = 0)
        {
            ProgressText = text;
            ProgressStatus = status;
            return true;
        }
    }
}
