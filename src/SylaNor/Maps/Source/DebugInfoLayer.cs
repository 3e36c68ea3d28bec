namespace SylaNor.Maps.Source
{
    /// <summary>The map's debug information (tile borders and levels). Its content is not in the first commit: the layer draws nothing of its own yet.</summary>
    public class DebugInfoLayer : DrawingLayer
    {
    }
}
