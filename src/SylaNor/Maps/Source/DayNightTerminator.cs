namespace SylaNor.Maps.Source
{
    /// <summary>The day/night border over the map. Its content is not in the first commit: the layer draws nothing of its own yet.</summary>
    public class DayNightTerminator : DrawingLayer
    {
    }
}
