namespace WeatherOnline
{
    /// <summary>How the online weather is shown.</summary>
    public enum eMode
    {
        unknown
    }
}
