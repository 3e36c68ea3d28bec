namespace LanraVia.Maps
{
    /// <summary>What the mouse is doing on the map.</summary>
    public enum eMouseStatus
    {
        None,
        Moving,
        LeftDown,
    }
}
