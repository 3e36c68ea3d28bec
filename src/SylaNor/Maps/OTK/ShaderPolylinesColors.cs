/*
 * Gives ShaderProgram vertex, geometry and fragment shaders plus seven uniform names, and it is
 * the only set here with a geometry stage. The list holds the shaders in pipeline order, vertex
 * then geometry then fragment. ShaderProgram attaches them all to one program, and after linking
 * it deletes every shader handle in the list.
 */
using System.Collections.Generic;

using OpenTK.Graphics.OpenGL;

using SkiaSharp;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderPolylinesColors : IShaders
    {

        public ShaderPolylinesColors() : base()
        {
			Shaders = new List<Shader>
			{
				VS(),
				GS(),
				FS()
			};

			// The first two names match every other set; the other five are looked up only for
			// this program.
			Uniforms = new List<string>
			{
				Pe.mQO.HI3u(5886),
				Pe.mQO.HI3u(5924),
				Pe.mQO.HI3u(5726),
				Pe.mQO.HI3u(5790),
				Pe.mQO.HI3u(7280),
				Pe.mQO.HI3u(5950),
				Pe.mQO.HI3u(5752)

			};
        }

        public List<Shader> Shaders { get; private set; }

		public List<string> Uniforms { get; private set;}

        private Shader VS()
        {
			string code = Pe.mQO.HI3u(58438);
            return new Shader(ShaderType.VertexShader, code);
        }
        private Shader FS()
        {
            string code = Pe.mQO.HI3u(60382);
			return new Shader(ShaderType.FragmentShader, code);
        }
        private Shader GS()
        {
            string code = Pe.mQO.HI3u(40614);
			return new Shader(ShaderType.GeometryShader, code);
        }
    }
}
