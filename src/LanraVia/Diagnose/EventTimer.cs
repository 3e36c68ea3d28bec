using System.Diagnostics;

namespace LanraVia.Diagnose
{
    /// <summary>Measures how long the work behind a diagnostic event takes.</summary>
    public class EventTimer
    {
        readonly Stopwatch watch = new Stopwatch();

        public void StartTimer()
        {
            watch.Restart();
        }
    }
}
