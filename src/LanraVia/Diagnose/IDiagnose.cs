/*
 * Declares a diagnostics collector that each part of the program feeds with events, then queries
 * by event type and source.
 */
namespace LanraVia.Diagnose
{
    /// <summary>Collects diagnostic events of the program's parts.</summary>
    public interface IDiagnose
    {
        string LogFile { get; }
        void AddEvent(string source, EventType whichtype, string message, bool showmessagebox = false);
        string GetAllMessages(EventType whichtype, string source);
        bool HasEvents(EventType whichtype, string source);
    }
}
