using Pe;

namespace SylaNor.Maps.Scene
{
    /// <summary>
    /// STAND-IN for the program's image renderer (drawing with OpenCV into a 32 bit image), which is not rebuilt:
    /// it holds the image (Image) of the given size that a layer draws into, and draws nothing by itself.
    /// </summary>
    public class GraphicsRendererImg32OpenCv : IGraphicsRendererImg32
    {
        public GraphicsRendererImg32OpenCv(int width, int height, int segments, bool antialias)
        {
            Image = new TileImage(width, height);
        }

        public bool NeedBackground { get; set; }

        public TileImage Image { get; }
    }
}
