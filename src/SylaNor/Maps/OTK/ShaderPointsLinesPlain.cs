/*
 * Builds a two-stage GL program, vertex then fragment with no geometry stage, for plain points or
 * lines, along with the uniform names a caller resolves. The vertex stage projects each 2D
 * position, passes the per-vertex colour, and sets progress to zero with lineSegLength as the
 * second progress value. The fragment stage walks a loop that subtracts texture samples from
 * alpha. It then fades alpha toward the edge of a region scaled from the progress values. Both
 * shaders are created once, in the constructor.
 */
using OpenTK.Graphics.OpenGL;
using System.Collections.Generic;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderPointsLinesPlain : IShaders
    {
        #region Constructors

        public ShaderPointsLinesPlain()
        {
            // Order matters to whoever compiles the list: vertex stage first, fragment stage
            // second.
            Shaders = new List<Shader>
            {
                Create_Vertex_Shader(),
                Create_Fragment_Shader()
            };
            Uniforms = new List<string> { "projectionMatrix", "u_colors", "v_offset_dots", "v_width", "lineSegLength", "v_antialias" };
        }

        #endregion Constructors

        #region Interface IShaders

        public List<Shader> Shaders { get; private set; }

        public List<string> Uniforms { get; private set; }

        #endregion Interface IShaders

        #region Private Methods

        private Shader Create_Fragment_Shader()
        {
            // Because the vertex stage always sets f_progress to 0, the loop starts at 0. Each
            // pass adds u_Tex[1]/2 and samples u_texture while f is 0, then adds another half
            // width and recomputes f. For example, with u_Tex[1]=2 the first pass moves progress
            // to 1, gives m=1, and samples at (0.5,0.5)/u_texsize. If the loop reaches iteration
            // u_texsize[0]-1, alpha is reset to fully opaque. smoothstep(1.00,0.96,dist) keeps
            // alpha at full for dist up to 0.96 and drops it to 0 at 1.
            return new Shader(ShaderType.FragmentShader, @"
#version 430 core

in vec4 f_color; 
in float f_progress;
flat in  vec2 f_progspeeds; 
in vec2 f_progpos;
 
uniform float v_width; 
uniform float u_Tex[4];
uniform vec2 u_texsize;
uniform sampler2D u_texture;
//layout(binding = 3, rgba32f) restrict readonly uniform imageBuffer u_Tex; 

layout(location = 0) out vec4 outcolor; 


void main() 
{ 
    float u_linewidth = u_Tex[1];
    float u_antialiasing = u_Tex[2];
    float u_gamma = u_Tex[3];

    // draw really pretty little arrows 
    float f=0;
    vec2 stepprogress=vec2(f_progress,u_texsize[1]); // progress to progress + tex
    vec4 alpha=vec4(1,1,1,1);
    for (int i = 0; i < u_texsize[0]; ++i) {
       // progress is to do
       if (stepprogress[0]>stepprogress[1]) { break; }; 
       // draw the arrows
       stepprogress[0]+=u_linewidth/2; // 
       float m=mod(stepprogress[0],u_linewidth);
       if (f==0 && m<u_linewidth) { 
                vec2 arrowpos=vec2(m/u_linewidth,stepprogress[0]/u_linewidth)/u_texsize;
                vec4 tex=texture(u_texture, arrowpos);
                alpha-=tex;
       };
       stepprogress[0]+=u_linewidth/2 ;   
       f=float(mod(stepprogress[0],u_linewidth*3)>(u_linewidth*1.5));

       if (i==u_texsize[0]-1) { alpha=vec4(1,1,1,1); break;}
    }; 
    
    float dist=length((f_progpos*2.0)/ (0.006*u_linewidth+f_progspeeds[0]+f_progspeeds[1])-1.0);
    alpha*=smoothstep(1.00,0.96,dist); 
    outcolor = vec4(f_color.rgb,f_color.a*alpha.a); 
} 
");
        }

        /// <summary>
        /// Projects the position and hands the per-vertex colour and the progress values straight to the fragment stage.
        /// </summary>
        private Shader Create_Vertex_Shader()
        {
            // f_progspeeds is (0, lineSegLength), so the fragment divisor becomes
            // 0.006*u_linewidth plus lineSegLength.
            return new Shader(ShaderType.VertexShader, @"
#version 400 
 
in vec2 aPosition; 
in vec4 u_colors; 
 
uniform mat4 projectionMatrix; 
uniform float lineSegLength;
 
out vec4 f_color;
out float f_progress;
flat out vec2 f_progspeeds;
out vec2 f_progpos;
void main() 
{ 
       
    gl_Position = projectionMatrix*vec4(aPosition, 0.0, 1.0); 
    f_color = u_colors;
    f_progress = 0;
    f_progspeeds = vec2(0, lineSegLength);
    f_progpos = gl_Position.xy;
} 
");
        }

        #endregion Private Methods
    }
}
