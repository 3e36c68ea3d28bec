namespace LanraVia.Gps
{
    /// <summary>
    /// A GPS device that gives or takes data (the device list delegates in Pe.cs hand them on). The code calls no member
    /// of it.
    /// </summary>
    public interface IGpsDataProvider
    {
    }
}
