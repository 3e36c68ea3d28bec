namespace QvxAppShared
{
    /// <summary>
    /// Fixed addresses and paths of outside programs.
    /// </summary>
    public static class QvConst
    {
        /// <summary>
        /// Download page of GPSBabel.
        /// </summary>
        public const string gpsbabel = "https://www.gpsbabel.org/download.html";

        /// <summary>
        /// The gpsbabel program of this system.
        /// </summary>
        public const string gpsbabelos = "/usr/bin/gpsbabel";
    }
}
