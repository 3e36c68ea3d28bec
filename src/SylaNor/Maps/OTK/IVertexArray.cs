namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// Geometry ready to draw: Assign binds it with its program, Draw issues its elements, UnAssign unbinds it.
    /// </summary>
    public interface IVertexArray
    {
        void Assign();
        void Draw();
        void UnAssign();
    }
}
