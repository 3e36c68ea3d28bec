/*
 * Gives ShaderProgram a vertex and fragment shader pair and the two uniform names every set here
 * shares. Its fragment code is the same Pe.mQO.HI3u(89968) string that ShaderBillboard uses. The
 * two sets therefore differ only in their vertex code and their uniform lists.
 */
using System.Collections.Generic;

using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderTexture : IShaders
    {

        public ShaderTexture() : base()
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
			string code = Pe.mQO.HI3u(93732);
			return new Shader(ShaderType.VertexShader, code);
        }
        private Shader FS()
        {
			string code = Pe.mQO.HI3u(89968);
			return new Shader(ShaderType.FragmentShader, code);
        }
    }
}
