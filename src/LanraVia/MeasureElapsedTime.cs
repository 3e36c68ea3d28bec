using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LanraVia
{
    /// <summary>Measures the time since it was made, e.g. of a route calculation.</summary>
    public class MeasureElapsedTime
    {
        readonly Stopwatch _watch = Stopwatch.StartNew();

        /// <summary>Elapsed time as text, e.g. "1.234s".</summary>
        public string ElapsedTimeToString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (_watch.ElapsedMilliseconds / 1000.0).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "s";
        }

        /// <summary>Writes what and the elapsed time to the debug output.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrintElapsed(string what)
        {
            Debug.WriteLine(what + " " + ElapsedTimeToString);
        }
    }
}
