/*
 * Gives ShaderProgram a vertex and fragment shader pair and five uniform names. Four of the names
 * match ShaderTextureLight's, and the fifth is used only here. A parameter list built for this set
 * also works with ShaderTextureLight, since its ShaderProgram ignores the name it lacks.
 */
using System.Collections.Generic;

using OpenTK.Graphics.OpenGL;
using SkiaSharp;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderTextureLightFog : IShaders
    {
        public ShaderTextureLightFog() : base()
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
				Pe.mQO.HI3u(5970),
				Pe.mQO.HI3u(61696),
			};
        }
        public List<Shader> Shaders { get; private set; }
        public List<string> Uniforms { get; private set; }
      
        private Shader VS()
        {
            string code = Pe.mQO.HI3u(61720);
            return new Shader(ShaderType.VertexShader, code);

        }
        private Shader FS()
        {
            string code = Pe.mQO.HI3u(64192);
            return new Shader(ShaderType.FragmentShader, code);

        }
        private Shader FSFog()
        {
            string code = Pe.mQO.HI3u(73388);


            return new Shader(ShaderType.FragmentShader, code);
        }
    }
}
