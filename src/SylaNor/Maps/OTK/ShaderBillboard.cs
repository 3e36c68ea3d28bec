/*
 * Gives ShaderProgram a vertex and fragment shader pair and six uniform names to link and look up.
 * Its fragment code comes from the same Pe.mQO.HI3u(89968) call as ShaderTexture's, so the two
 * sets share one fragment stage. ShaderProgram skips any listed name that the linked program does
 * not have.
 */
using System.Collections.Generic;

using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderBillboard : IShaders
    {
        public ShaderBillboard() : base()
        {
			Shaders = new List<Shader>
			{
				VS(),
				FS()
			};

			Uniforms = new List<string>
			{
				Pe.mQO.HI3u(5886),
				Pe.mQO.HI3u(5924),
				Pe.mQO.HI3u(5580),
				Pe.mQO.HI3u(5608),
				Pe.mQO.HI3u(5638),
				Pe.mQO.HI3u(5672)

			};
        }
        public List<Shader> Shaders { get; private set; }

		public List<string> Uniforms { get; private set;}

        private Shader VS()
        {
			string code = Pe.mQO.HI3u(83902);
            return new Shader(ShaderType.VertexShader, code);
        }
        private Shader FS()
        {
			string code = Pe.mQO.HI3u(89968);
			return new Shader(ShaderType.FragmentShader, code);
        }
    }
}
