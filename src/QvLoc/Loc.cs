using System.Globalization;

namespace QvLoc
{
    /// <summary>
    /// The program's texts come from two groups of resources (LanraVia's AppResources and QvLoc's Resources7).
    /// </summary>
    public static class Loc
    {
        /// <summary>
        /// Makes both groups answer in one language: Resources7 follows the culture AppResources uses.
        /// </summary>
        public static void mergeGrouped()
        {
            QvLoc.Resources.Resources7.Culture = LanraVia.Localization.AppResources.Culture ?? CultureInfo.CurrentUICulture;
        }
    }
}
