namespace LanraVia.Db.Style
{
    /// <summary>The colour of each point of a track that is drawn in colours by altitude, speed or surface.</summary>
    public interface ISegmentColors
    {
        /// <summary>The colour (0xAARRGGBB) of the point at pos, counting through all segments.</summary>
        int GetColor1(int pos);
    }
}
