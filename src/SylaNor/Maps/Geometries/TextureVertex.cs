namespace SylaNor.Maps.Geometries
{
    /// <summary>
    /// The vertex type of textured geometry; the code names it only as the type argument of the vertex arrays
    /// HelperOGL deletes.
    /// </summary>
    public struct TextureVertex
    {
    }
}
