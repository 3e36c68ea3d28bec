namespace SylaNor.Maps.World
{
    /// <summary>
    /// Something the map's renderer draws (a layer's screen and world parts, IMapLayer in Pe.cs). The code calls no
    /// member of it.
    /// </summary>
    public interface IRenderObject
    {
    }
}
