namespace LanraVia.Db
{
    /// <summary>A calibration point of a map as a selectable item.</summary>
    public class CalpointEx
    {
    }
}
