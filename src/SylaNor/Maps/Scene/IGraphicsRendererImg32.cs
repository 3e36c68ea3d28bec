namespace SylaNor.Maps.Scene
{
    /// <summary>
    /// A renderer that draws a layer's content into a 32 bit image. The program's renderer is not rebuilt here and
    /// no code in the build draws through it, so the interface declares no members.
    /// </summary>
    public interface IGraphicsRendererImg32
    {
    }
}
