namespace LanraVia.Portal
{
    /// <summary>An online search portal (geocoder) the program can ask.</summary>
    public interface IOnlinePortal
    {
    }
}
