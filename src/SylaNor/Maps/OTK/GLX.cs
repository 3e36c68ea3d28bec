using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// GL calls that ShaderProgram makes beside OpenTK's GL class.
    /// </summary>
    public static class GLX
    {
        public static void UniformMatrix2(int location, bool transpose, ref Matrix2 matrix)
        {
            GL.UniformMatrix2(location, transpose, ref matrix);
        }
    }
}
