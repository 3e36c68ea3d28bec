using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// The vertices and element indices of one piece of geometry, gathered in memory; VertexArray uploads them
    /// when it is first assigned (so building needs no GL context).
    /// </summary>
    public sealed class VertexBuffer<T> where T : struct
    {
        internal readonly List<T> Vertices;
        internal readonly int VertexSizeBytes;
        internal readonly int IndexSizeBytes;
        internal System.Array Indices;
        internal BeginMode Mode;

        public VertexBuffer(int vertexSizeBytes, int vertexCount, int indexSizeBytes)
        {
            VertexSizeBytes = vertexSizeBytes;
            IndexSizeBytes = indexSizeBytes;
            Vertices = new List<T>(vertexCount);
        }

        public void Add(T vertex)
        {
            Vertices.Add(vertex);
        }

        public void SetDrawElements(uint[] indices, BeginMode mode)
        {
            Indices = indices;
            Mode = mode;
        }

        public void SetDrawElements(ushort[] indices, BeginMode mode)
        {
            Indices = indices;
            Mode = mode;
        }
    }
}
