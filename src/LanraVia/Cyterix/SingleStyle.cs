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
        /// <summary>Dash pattern of a line: lengths of dash and gap, pixels; null for a solid line.</summary>
        public int[] Dashes { get; set; }
        /// <summary>Vertical offset of a caption from its point, pixels.</summary>
        public int Dy { get; set; }
        public bool Bold { get; set; }
        /// <summary>The tag key whose value a caption or path text shows (e.g. "name").</summary>
        public string K { get; set; }
        /// <summary>Zoom levels between which the style is drawn.</summary>
        public byte MinZoom { get; set; }
        public byte MaxZoom { get; set; }
        /// <summary>True for the icon of a point of interest (Flagstyle 3).</summary>
        public bool IsPoi => Flagstyle == 3;
    }
}
