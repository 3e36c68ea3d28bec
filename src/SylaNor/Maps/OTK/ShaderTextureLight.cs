/*
 * Gives ShaderProgram a vertex and fragment shader pair and four uniform names. Two of them are
 * the ones every set here shares, and the other two also appear in ShaderTextureLightFog. The same
 * parameter tuples therefore reach either program under those names.
 */
using System.Collections.Generic;

using OpenTK.Graphics.OpenGL;
using SkiaSharp;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderTextureLight : IShaders
    {
        public ShaderTextureLight() : base()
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
				Pe.mQO.HI3u(6018),
				Pe.mQO.HI3u(61696)
			};
        }
        public List<Shader> Shaders { get; private set; }
        public List<string> Uniforms { get; private set; }
      
        private Shader VS()
        {
            string code = Pe.mQO.HI3u(95342);
            return new Shader(ShaderType.VertexShader, code);

        }
        private Shader FS()
        {
            string code = Pe.mQO.HI3u(97346);
            return new Shader(ShaderType.FragmentShader, code);

        }
    }
}
