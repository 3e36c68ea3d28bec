namespace LanraVia.Xy
{
    /// <summary>What a diagram's X axis shows: point number, distance from the start, clock time or elapsed time.</summary>
    public enum XAxisMode
    {
        Point,
        Distance,
        Time,
        Duratation
    }
}
