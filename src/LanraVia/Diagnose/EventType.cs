namespace LanraVia.Diagnose
{
    /// <summary>Kind of a diagnostic event.</summary>
    public enum EventType
    {
        Info,
        Error,
    }
}
