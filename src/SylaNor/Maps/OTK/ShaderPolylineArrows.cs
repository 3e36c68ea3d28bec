/*
 * Builds a three-stage GL program that widens each line segment into a four-vertex triangle strip
 * shifted to one side and widened at its end, for drawing arrows along polylines. The vertex stage
 * projects positions and forwards each colour as toGeom. The geometry stage reads both projected
 * ends and both colours, builds the strip from v_width, and attaches progress values. The fragment
 * stage fades alpha by a distance measure derived from those values. The constructor lists the
 * stages in pipeline order.
 */
using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderPolylineArrows : IShaders
    {
        #region Constructors

        public ShaderPolylineArrows()
        {
            Shaders = new System.Collections.Generic.List<Shader>
            {
                Create_Vertex_Shader(),
                Create_Geometry_Shader(),
                Create_Fragment_Shader()
            };
            Uniforms = new System.Collections.Generic.List<string> { "projectionMatrix", "u_colors", "v_offset_dots", "v_width", "lineSegLength", "u_Tex", "v_antialias" };
        }

        #endregion Constructors

        #region Interface IShaders

        public System.Collections.Generic.List<Shader> Shaders { get; private set; }

        public System.Collections.Generic.List<string> Uniforms { get; private set; }

        #endregion Interface IShaders

        #region Private Methods

        /// <summary>
        /// p2 is the unit normal (d.y,-d.x) of the segment direction d=v1-v0, since mid-v0 is d/2.
        /// Both ends move extrHeight=4w+2 along p2, where w is v_width. line01 then has length
        /// extrHeight, and Ndir reduces to max(2w+2, 2). ext2 equals p2*(3w+4). With w=1, the strip
        /// vertices land at v0+10·p2, v0−2·p2, v1+13·p2 and v1−6·p2, in projected units. Progress
        /// runs from 0 at the start vertices to the segment length at the end vertices.
        /// </summary>
        private Shader Create_Geometry_Shader()
        {
            return new Shader(ShaderType.GeometryShader, @"
#version 330

layout (lines) in;
layout (triangle_strip) out;
layout (max_vertices = 4) out;

uniform float v_width;
uniform float lineSegLength;

out vec4 f_color;
out float f_progress;

uniform mat4 projectionMatrix;
uniform vec4 u_colors[2];

flat out vec2 f_progspeeds;
out vec2 f_progpos;

const float PI=3.14159265358979323846;

in vec4 toGeom[];

void main()
{
    vec4 cF = toGeom[0];
    vec4 cT = toGeom[1];

    vec4 v0 = gl_in[0].gl_Position;
    vec4 v1 = gl_in[1].gl_Position;

    // final screen coordinates 
    vec4 v0s = v0;
    vec4 v1s = v1;

    // alignment of the line
    vec2 mid = vec2((v0s.x + v1s.x)/2,(v0s.y + v1s.y)/2);

    vec2 resultDir = mid - v0s.xy;
    vec2 p2 = normalize(vec2(resultDir.y,-resultDir.x));


    float extrHeight = v_width*4 + 2;
    v0s = v0s + vec4(p2 * extrHeight,0,0);
    v1s = v1s + vec4(p2 * extrHeight,0,0);

    // line-curve direction
    vec2 line01 = v0s.xy-v0.xy;
    float line01Length = length(line01);

    vec4 v01j = vec4(0,0,0,0);
    if (line01Length>v_width*2) {
    float Ndir = max((length(line01) - (v_width * 2) + (v_width*4 + 2) * (1-(v_width*4 + 2) / line01Length) ),2.0f);
    v01j=vec4(normalize(line01) * Ndir,0,0);
    }

    // line training direction
    vec2 line12 = v1s.xy-v0s.xy;
    float line12Length = length(line12);

    vec2 arrowhead = normalize(line12) * (v_width*3 + 4);


    // Arrowhead alignment of
    vec4 ext1 = vec4(-arrowhead.y,arrowhead.x,0,0);
    vec4 ext2 = vec4(arrowhead.y,-arrowhead.x,0,0);

    // extrude lines lengthwise, start    
    v0s = v0s + v01j;

    gl_Position = v0s;
    f_color = cF;
    f_progress = 0; // start progress at the begin vertice
    f_progspeeds.y = lineSegLength;
    f_progspeeds.x = line12Length;
    f_progpos=gl_Position.xy;
    EmitVertex();

    gl_Position = v0s - vec4(p2*extrHeight*2,0,0);
    f_color = cF;
    f_progress = 0; // start progress at the begin vertice
    f_progspeeds.y = lineSegLength;
    f_progspeeds.x = line12Length;
    f_progpos=gl_Position.xy;
    EmitVertex();

    gl_Position = v1s + ext2;
    f_color = cT;
    f_progress = line12Length; // start progress at the end vertice
    f_progspeeds.y = lineSegLength;
    f_progpos=gl_Position.xy;
    f_progspeeds.x = line12Length;
    EmitVertex();

    gl_Position = v1s - vec4(normalize(p2)*extrHeight*2,0,0);
    f_color = cT;
    f_progress = line12Length; // start progress at the end vertice
    f_progspeeds.y = lineSegLength;
    f_progpos=gl_Position.xy;
    f_progspeeds.x = line12Length;
    EmitVertex();


    EndPrimitive();
}
");
        }

        /// <summary>
        /// The divisor is 0.0032*v_width plus segment length plus lineSegLength. With
        /// smoothstep(1.00,.98,dist), alpha is full for dist up to 0.98 and 0 from 1 on. No texture
        /// or u_tex value changes the output colour.
        /// </summary>
        private Shader Create_Fragment_Shader()
        {
            return new Shader(ShaderType.FragmentShader, @"
#version 430 core

in vec4 f_color;
in float f_progress;
flat in vec2 f_progspeeds;
in vec2 f_progpos;

uniform float v_width;
uniform float u_tex[4];

#define M_PI 3.14159265358979323846


layout(location = 0) out vec4 outcolor;

void main()
{
    vec2 u_texsize = vec2(u_tex[0],u_tex[1]);
    float u_linewidth = v_width;
    float u_antialiasing = u_tex[2];
    float u_gamma = u_tex[3];

    float f=float(mod(f_progress,u_linewidth*3)>(u_linewidth*1.5));

    float dist=length((f_progpos*2.0) / (0.0008 * v_width*4 + f_progspeeds[0] + f_progspeeds[1])-1.0);
    float alpha= smoothstep(1.00,.98,dist) * 1;

    outcolor = vec4(f_color.rgb,f_color.a*alpha);
} 
");
        }

        /// <summary>
        /// Colour is forwarded as toGeom so the geometry stage can give start vertices toGeom[0]
        /// and end vertices toGeom[1].
        /// </summary>
        private Shader Create_Vertex_Shader()
        {
            return new Shader(ShaderType.VertexShader, @"
#version 330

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
