/*
 * Draws geometry in one flat colour. The vertex stage projects 2D positions through
 * projectionMatrix, and the fragment stage writes u_color unchanged. Shaders and Uniforms are
 * filled once, in the constructor.
 */
using OpenTK.Graphics.OpenGL;
using System.Collections.Generic;

namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// Fills areas with one colour taken from a uniform.
    /// </summary>
    public sealed class ShaderSimpleColorWorld : IShaders
    {
        #region Constructors

        public ShaderSimpleColorWorld()
        {
            Shaders = new List<Shader>
            {
                Create_Vertex_Shader(),
                Create_Fragment_Shader()
            };
            Uniforms = new List<string> { "projectionMatrix", "u_color", "v_offset_dots" };
        }

        #endregion Constructors

        #region Interface IShaders

        public List<Shader> Shaders { get; private set; }

        public List<string> Uniforms { get; private set; }

        #endregion Interface IShaders

        #region Private Methods

        /// <summary>
        /// Every fragment gets the same u_color, alpha included, so there is no per-vertex colour
        /// and no edge fade as in the line shaders.
        /// </summary>
        private Shader Create_Fragment_Shader()
        {
            return new Shader(ShaderType.FragmentShader, @"
#version 330

uniform vec4 u_color;
out vec4 outcolor;
void main()
{
    outcolor = u_color;
}
");
        }

        /// <summary>
        /// The position input here is named v_position, not aPosition as in the other vertex
        /// shaders.
        /// </summary>
        private Shader Create_Vertex_Shader()
        {
            // z is set to 1.0 before projection, so the resulting depth depends only on
            // projectionMatrix.
            return new Shader(ShaderType.VertexShader, @"
#version 330

in vec2 v_position;
uniform mat4 projectionMatrix;

void main()
{
    gl_Position = projectionMatrix*vec4(v_position, 1.0, 1.0);
}
");
        }

        #endregion Private Methods
    }
}
