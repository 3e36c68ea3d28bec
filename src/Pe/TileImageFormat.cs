namespace Pe
{
    /// <summary>
    /// Image encoding of the tiles of a tile set, the ones a GeoPackage tile table may hold. The
    /// value is handed to the native raster reader as an int.
    /// </summary>
    public enum TileImageFormat
    {
        Png,
        Jpeg,
        Webp
    }
}
