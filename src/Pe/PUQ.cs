// PUQ is the obfuscated name of AreaJob (one job per area of a map layer): ITilePreparer (Pe.cs) and LayerTilePreparer use PUQ
// where AreaJobRunner uses AreaJob, with the same members under other names.
global using PUQ = Pe.AreaJob;

using System.Threading;
using LanraVia.Geo;

namespace Pe
{
    /// <summary>
    /// AreaJob's accessors under the names LayerTilePreparer and TilePreparerLoop call them (PUQ).
    /// </summary>
    public static class PUQExtensions
    {
        public static CancellationTokenSource QU2(this AreaJob job) => job.GetCancellation();
        public static void CUX(this AreaJob job, CancellationTokenSource cancellation) => job.SetCancellation(cancellation);
        public static LocationArea uUv(this AreaJob job) => job.GetArea();
        public static void uUY(this AreaJob job, LocationArea area) => job.SetArea(area);
        public static bool eUE(this AreaJob job) => job.GetFinished();
        public static void UUd(this AreaJob job, bool finished) => job.SetFinished(finished);
    }
}
