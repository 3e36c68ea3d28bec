using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// One shader stage, compiled as soon as it is made so that ShaderProgram can attach the handle
    /// right away. A stage that does not compile keeps its handle; the program link then fails and
    /// its link log tells why.
    /// </summary>
    public sealed class Shader
    {
        public Shader(ShaderType type, string code)
        {
            Handle = GL.CreateShader(type);
            GL.ShaderSource(Handle, code);
            GL.CompileShader(Handle);
        }

        public int Handle { get; private set; }
    }
}
