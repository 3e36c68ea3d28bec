/*
 * Diagnostics sink that writes each event as one console line. Only AddEvent works: LogFile,
 * GetAllMessages and HasEvents throw NotSupportedException, so nothing is kept for later queries.
 */
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Diagnose
{
    public class ConsoleDiagnose : IDiagnose
    {
        public ConsoleDiagnose()
        {
        }

        public string LogFile => throw new NotSupportedException();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEvent(string source, EventType whichtype, string message, bool showmessagebox)
        {
            // Source, type and message are joined by spaces and then trimmed, so an empty source
            // drops the leading space.
            Console.Write(string.Format("{0} {1} {2}", source, whichtype.ToString(), message).Trim() + Environment.NewLine);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAllMessages(EventType whichtype, string source)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasEvents(EventType whichtype, string source)
        {
            throw new NotSupportedException();
        }
    }
}
