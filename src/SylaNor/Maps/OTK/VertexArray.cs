using System;
using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// A GL vertex array over one VertexBuffer, drawn with the shader set named by IShaderType. The first Assign
    /// (on the thread with the GL context) links that set, uploads vertices and indices and binds the attributes
    /// by name; later Assigns only bind the array and use the program.
    /// </summary>
    public sealed class VertexArray<T> : IVertexArray, IDisposable where T : struct
    {
        readonly VertexBuffer<T> buffer;
        readonly VertexAttribute[] attributes;
        ShaderProgram program;
        int vao, vbo, ebo;

        internal VertexArray(VertexBuffer<T> buffer, params VertexAttribute[] attributes)
        {
            this.buffer = buffer;
            this.attributes = attributes;
        }

        public Type IShaderType { private get; set; }

        public void Assign()
        {
            if (vao == 0)
            {
                program = new ShaderProgram((IShaders)Activator.CreateInstance(IShaderType));

                vao = GL.GenVertexArray();
                GL.BindVertexArray(vao);

                vbo = GL.GenBuffer();
                GL.BindBuffer(BufferTarget.ArrayBuffer, vbo);
                GL.BufferData(BufferTarget.ArrayBuffer, buffer.Vertices.Count * buffer.VertexSizeBytes, buffer.Vertices.ToArray(), BufferUsageHint.StaticDraw);

                ebo = GL.GenBuffer();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, ebo);
                if (buffer.Indices is ushort[] us)
                    GL.BufferData(BufferTarget.ElementArrayBuffer, us.Length * sizeof(ushort), us, BufferUsageHint.StaticDraw);
                else
                    GL.BufferData(BufferTarget.ElementArrayBuffer, buffer.Indices.Length * sizeof(uint), (uint[])buffer.Indices, BufferUsageHint.StaticDraw);

                foreach (var a in attributes)
                    a.Assign(program);
            }
            else
            {
                GL.BindVertexArray(vao);
            }

            program.Use();
        }

        public void Draw()
        {
            GL.DrawElements(buffer.Mode, buffer.Indices.Length,
                buffer.IndexSizeBytes == sizeof(ushort) ? DrawElementsType.UnsignedShort : DrawElementsType.UnsignedInt, IntPtr.Zero);
        }

        public void UnAssign()
        {
            GL.BindVertexArray(0);
        }

        public void Dispose()
        {
            if (vao != 0)
            {
                GL.DeleteBuffer(vbo);
                GL.DeleteBuffer(ebo);
                GL.DeleteVertexArray(vao);
                vao = vbo = ebo = 0;
            }
        }
    }
}
