namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// A map source that serves its map as tiles (zoom level, column, row in the XYZ scheme: row 0 is the north edge).
    /// </summary>
    public interface ITiledMap
    {
        /// <summary>The encoded image of the tile (PNG, JPEG ...), or null when the source holds no such tile.</summary>
        byte[] GetTile(int z, int x, int y);
    }
}
