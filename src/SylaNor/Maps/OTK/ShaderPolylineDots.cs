/*
 * Builds a three-stage GL program for polylines carrying repeated marks. The vertex stage projects
 * positions and forwards colours. The geometry stage grows each segment into a triangle strip
 * sized from u_Tex[2] and u_Tex[3], with progress running from 0 to the segment length. The
 * fragment stage reads mark shapes from a buffer texture, subtracts them from alpha, and then
 * fades alpha by distance. The constructor creates the stages in pipeline order, and u_Tex must
 * supply six floats.
 */
using OpenTK.Graphics.OpenGL;
using System.Collections.Generic;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderPolylineDots : IShaders
    {
        #region Constructors

        public ShaderPolylineDots()
        {
            Shaders = new List<Shader>
            {
                Create_Vertex_Shader(),
                Create_Geometry_Shader(),
                Create_Fragment_Shader()
            };
            Uniforms = new List<string> { "projectionMatrix", "u_colors", "v_offset_dots", "v_width", "lineSegLength", "u_Tex", "v_antialias" };
        }

        #endregion Constructors

        #region Interface IShaders

        public List<Shader> Shaders { get; private set; }

        public List<string> Uniforms { get; private set; }

        #endregion Interface IShaders

        #region Private Methods

        /// <summary>
        /// Strip sizes come from u_Tex: extrHeight = u_Tex[3]*10+20 along the normal p2, and
        /// extrWidth = u_Tex[2]*7+7 along the segment direction. With u_Tex[2]=1 and u_Tex[3]=0,
        /// the start vertices lie at v0+20·p2−14·dir and v0−32·p2−14·dir. The end vertices lie at
        /// v1+14·dir and v1−52·p2. line12 uses the unshifted ends, so its length is the plain
        /// segment length.
        /// </summary>
        private Shader Create_Geometry_Shader()
        {
            // Turns each two-point segment into a four-vertex triangle strip. Both ends arrive
            // already multiplied by projectionMatrix in the vertex shader.
            // f_progress runs from 0 at the start to the segment length at the end, so the
            // fragment shader can place marks along the segment.
            return new Shader(ShaderType.GeometryShader, @"
#version 400 
 
layout (lines) in;
layout (triangle_strip) out;
layout (max_vertices = 4) out; 
 
uniform mat4 projectionMatrix; 
uniform vec4 u_colors[2]; 
uniform float u_Tex[6];
uniform float lineSegLength;
out vec4 f_color;
out float f_progress;
flat out vec2 f_progspeeds; 
out vec2 f_progpos;  
 
in vec4 toGeom[]; 
 
void main() 
{ 
    // only draw if  
    vec4 cF=toGeom[0]; 
    vec4 cT=toGeom[1]; 
           
    vec4 v0 = gl_in[0].gl_Position; 
    vec4 v1 = gl_in[1].gl_Position; 
 
    // final screen coordinates  
    vec4 v0s=v0;  
    vec4 v1s=v1; 
     
    // alignment of line
    vec2 mid = vec2(( v0s.x + v1s.x )/2,( v0s.y + v1s.y )/2);

    vec2 resultDir = mid - v0s.xy;

    vec2 p2=normalize(vec2(resultDir.y, -resultDir.x));

    float extrHeight = u_Tex[3] * 10 + 20;

    v0s = v0s + vec4(p2*extrHeight,0,0);
     
    // line training direction
    vec2 line12 = v1s.xy - v0.xy;
    float line12Length = length(line12);

    vec2 normline12 = normalize(line12);
    float extrWidth = u_Tex[2] * 7+ 7;
    vec2 extrStartLine = normline12*extrWidth;

    // extrude lines lengthwise, start    
    v0s = v0s - vec4(extrStartLine,0 ,0); 

    gl_Position = v0s; 
    f_color = cF; 
    f_progress = 0; // start progress at the begin vertice
    f_progspeeds = vec2( line12Length, lineSegLength );
    f_progpos=gl_Position.xy; 
    EmitVertex(); 
   
    gl_Position = v0s - vec4(p2*(u_Tex[2]*10 + 2 + extrHeight*2),0,0); 
    f_color = cF; 
    f_progress = 0; // start progress at the begin vertice
    f_progspeeds = vec2( line12Length, lineSegLength );
    f_progpos=gl_Position.xy; 
    EmitVertex(); 
 
    gl_Position = v1s + vec4(extrStartLine,0 ,0);
    f_color = cT; 
    f_progress = line12Length; // start progress at the end vertice
    f_progspeeds = vec2( line12Length, lineSegLength );
    f_progpos=gl_Position.xy; 
    EmitVertex(); 
   
    gl_Position = v1s - vec4(p2*(u_Tex[2]*10 + 2 + extrHeight*2),0,0);
    f_color = cT; 
    f_progress = line12Length; // start progress at the end vertice
    f_progspeeds = vec2( line12Length, lineSegLength );
    f_progpos=gl_Position.xy; 
    EmitVertex(); 
    
    EndPrimitive(); 
} 
");
        }

        /// <summary>
        /// Marks are cut out of alpha by subtracting texels fetched from u_texture. u_Tex[0] and
        /// u_Tex[1] are read as a size and u_Tex[2] as the line width. The loop runs at most
        /// u_texsize[1] times and stops early once progress passes its limit. The final fade scales
        /// f_progpos by 0.006*u_Tex[2]*10 plus the two progress values.
        /// </summary>
        private Shader Create_Fragment_Shader()
        {
            // Worked pass with u_Tex = [8,4,2,...] and f_progress 0: on the first pass f is 0,
            // markprogress is 1, m is 1 and y is 0.5. x is 0.25, so the fetch index is int(2 +
            // 4*8) = 34. Progress then steps by 2, and f becomes 1 while mod(progress,24) stays
            // below 12, so later passes fetch nothing. The loop stops after u_Tex[1]=4 passes.
            // Only the alpha component of the result reaches outcolor, so a fetched texel whose
            // alpha is 1 makes the fragment transparent.
            return new Shader(ShaderType.FragmentShader, @"
#version 430 core
 
#define M_PI 3.14159265358979323846

in vec4 f_color; 
in float f_progress;
flat in vec2 f_progspeeds; 
in vec2 f_progpos;
 
uniform float v_offset_dots; 
uniform float v_antialias; 
uniform float v_width; 
uniform float[6] u_Tex;
uniform samplerBuffer u_texture;
//layout(binding = 3, rgba32f) restrict readonly uniform imageBuffer u_Tex; 

layout(location = 0) out vec4 outcolor; 

void main()
{
    vec2 u_texsize = vec2(u_Tex[0],u_Tex[1]);
    float u_linewidth = u_Tex[2];
    float u_antialiasing = u_Tex[3];
    float u_gamma = u_Tex[4];
    float u_speed = u_Tex[5];

    // dashy line
    //float dashlength = dashstyle[0];
    //float dashoffset = dashstyle[1];
    //float stroke = (1+fract(dashoffset))/dashlength;
    //float dash = 2*abs(fract(f_progress/dashlength+dashoffset)-.5);
    //float phase = (dash-(1-stroke))/(2*stroke);
    //float alpha = 1.0;
    //float alpha = smoothstep(-a,0.0,phase)*smoothstep(-a,0.0,1.0-phase);
      
    //f=float(mod(f_progress,u_width*3)>(u_width*1.5));

    // draw really pretty little arrows
    
    float f=0;
    vec2 stepprogress=vec2(f_progress,u_texsize[0]); // progress to progress + tex
    vec4 alpha=vec4(1,1,1,1);
    for (int i = 0; i < u_texsize[1]; ++i) {
       // progress is to do
       if (stepprogress[0]>stepprogress[1]) { break;  };

       // draw the arrows
       if (f==0) { 
             float markprogress=stepprogress[0]+u_linewidth/2;
             float m=mod(markprogress,u_texsize[0]);
             if (m<u_linewidth) {
                vec2 arrowpos=vec2(0,m/u_linewidth);
                arrowpos.x=0.25+stepprogress.x/u_texsize[0]/3.0*2.0;
                vec4 tex=texelFetch(u_texture, int(arrowpos.x*u_texsize[0]+int(arrowpos.y*u_texsize[0])*u_texsize[0]));
                alpha-=tex;
             };
       }
       else { f=0;};
       stepprogress[0]+=u_linewidth;   
       f=float(mod(stepprogress[0],u_texsize[0]*3)<(u_texsize[0]*1.5));
    };
  
    float dist=length((f_progpos*2.0)/ (0.006*u_Tex[2]*10 + f_progspeeds[0] + f_progspeeds[1])-1.0);
    alpha*=smoothstep(1.00,0.96,dist); 
    outcolor = vec4(f_color.rgb,f_color.a*alpha.a); 
} 
");
        }

        /// <summary>
        /// The colour is passed on as toGeom, so the geometry stage gets both end colours of each
        /// segment.
        /// </summary>
        private Shader Create_Vertex_Shader()
        {
            return new Shader(ShaderType.VertexShader, @"
#version 400 
 
in vec2 aPosition; 
in vec4 u_colors; 
 
uniform mat4 projectionMatrix; 
 
out vec4 toGeom; 
void main() 
{ 
       
    gl_Position = projectionMatrix*vec4(aPosition, 0.0, 1.0); 
    toGeom = u_colors; 
} 
");
        }

        #endregion Private Methods
    }
}
