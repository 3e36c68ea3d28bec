namespace LanraVia.Db
{
    /// <summary>The shape of a drawing entity.</summary>
    public enum DrawingEntityType
    {
        Polygon,
    }
}
