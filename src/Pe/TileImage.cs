namespace Pe
{
    /// <summary>
    /// A rendered tile image: Width x Height pixels, 32 bit ARGB, row by row.
    /// </summary>
    public class TileImage
    {
        public TileImage(int width, int height)
        {
            Width = width;
            Height = height;
            Pixels = new uint[width * height];
        }

        public int Width { get; }
        public int Height { get; }
        public uint[] Pixels { get; }

        /// <summary>Nothing was drawn: every pixel is still fully transparent.</summary>
        public bool IsEmpty()
        {
            foreach (var p in Pixels)
                if ((p & 0xFF000000) != 0)
                    return false;
            return true;
        }
    }
}
