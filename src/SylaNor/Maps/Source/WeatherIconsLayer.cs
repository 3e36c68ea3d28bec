namespace SylaNor.Maps.Source
{
    /// <summary>Weather symbols over the map. Its content is not in the first commit: the layer draws nothing of its own yet.</summary>
    public class WeatherIconsLayer : DrawingLayer
    {
    }
}
