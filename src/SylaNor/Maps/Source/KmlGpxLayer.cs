namespace SylaNor.Maps.Source
{
    /// <summary>A KML or GPX file from the web shown over the map. Its content is not in the first commit: the layer draws nothing of its own yet.</summary>
    public class KmlGpxLayer : DrawingLayer
    {
    }
}
