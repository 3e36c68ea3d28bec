namespace LanraVia.Cyterix
{
    /// <summary>
    /// One drawing instruction for the renderer: a line, outline, label or icon with its colours (0xAARRGGBB), sizes in
    /// pixels, style flags and draw order.
    /// </summary>
    public class SingleStyle
    {
        public int Color { get; set; }
        public int Color2 { get; set; }
        /// <summary>Line width, font size or icon size, pixels.</summary>
        public float Size { get; set; }
        /// <summary>Outline width of a label, pixels.</summary>
        public float Size2 { get; set; }
        public int Flagstyle { get; set; }
        /// <summary>Higher is drawn later (on top).</summary>
        public int Draworder { get; set; }
        /// <summary>The icon as PNG bytes.</summary>
        public byte[] Image { get; set; }
        /// <summary>The icon as the renderer's own bitmap.</summary>
        public object ImageData { get; set; }
        /// <summary>The style string the icon was made from (its cache key).</summary>
        public string ImageSrc { get; set; }
    }
}
