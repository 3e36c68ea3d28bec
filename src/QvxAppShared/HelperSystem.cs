using System.Threading.Tasks;
using LanraVia.Diagnose;

namespace QvxAppShared
{
    public static class HelperSystem
    {
        /// <summary>
        /// Observes how a background task ended: a fault is reported as an error of the named source, so it is not lost.
        /// </summary>
        public static void ReportFault(Task task, string source)
        {
            if (task.IsFaulted)
                new ConsoleDiagnose().AddEvent(source, EventType.Error, task.Exception.ToString(), false);
        }
    }
}
