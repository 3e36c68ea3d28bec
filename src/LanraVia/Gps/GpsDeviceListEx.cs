namespace LanraVia.Gps
{
    /// <summary>The list of connected GPS devices as a selectable item.</summary>
    public class GpsDeviceListEx
    {
    }
}
