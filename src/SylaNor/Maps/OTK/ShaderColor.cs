/*
 * Gives ShaderProgram a vertex and fragment shader pair and two uniform names. The same two
 * numbers begin the uniform list of every shader set here, so a parameter sent under either name
 * can reach any of these programs.
 */
using System.Collections.Generic;

using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderColor : IShaders
    {

        public ShaderColor() : base()
        {
			Shaders = new List<Shader>
			{
				VS(),
				FS()
			};

			Uniforms = new List<string>
			{
				Pe.mQO.HI3u(5886),
				Pe.mQO.HI3u(5924)
			};
        }

        public List<Shader> Shaders { get; private set; }

		public List<string> Uniforms { get; private set;}

        private Shader VS()
        {
			string code = Pe.mQO.HI3u(91166);
			return new Shader(ShaderType.VertexShader, code);
        }
        private Shader FS()
        {
			string code = Pe.mQO.HI3u(92746);
			return new Shader(ShaderType.FragmentShader, code);
        }
    }
}
