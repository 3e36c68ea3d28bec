/*
 * Holds the map engine's tunable values as plain properties with defaults. QvxSettings writes it
 * as its Maps section into Settings.json.
 */
namespace QvxAppShared.Settings
{
    /// <summary>
    /// The map engine's settings (QvxApp.Settings.Maps): tiles, textures, shaders and rendering scale.
    /// </summary>
    public class MapSettings
    {
        /// <summary>
        /// Both nested sections are created with the object, so TestDebug and Dem are not null on a
        /// new instance.
        /// </summary>
        public MapTestDebugSettings TestDebug { get; set; } = new MapTestDebugSettings();
        public int MaxConcurrentTileJobs { get; set; } = 4;
        public float UserScaleFactor { get; set; } = 1;
        public float RenderScaleFactor { get; set; } = 1;
        public bool UseShader150 { get; set; }
        public int TextureSizeOld { get; set; } = 256;
        public bool TextureQualityLinear { get; set; } = true;
        public bool TextureLightShader { get; set; }
        public int MultipassSamples { get; set; }
        public int TileSegmentCount { get; set; } = 8;
        public DemSettings Dem { get; set; } = new DemSettings();
    }
}
