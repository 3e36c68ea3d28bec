/*
 * Builds a three-stage GL program that draws each polyline segment as a plain two-vertex line from
 * adjacency input. The vertex stage projects positions and forwards colours. The geometry stage
 * keeps only the two middle vertices of each four-vertex primitive and gives them colours and
 * progress values. The fragment stage sets alpha from a distance measure built from those values.
 * The constructor creates the stages in pipeline order.
 */
using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderPolylinesUni : IShaders
    {
        #region Constructors

        public ShaderPolylinesUni()
        {
            Shaders = new System.Collections.Generic.List<Shader>
            {
                Create_Vertex_Shader(),
                Create_Geometry_Shader(),
                Create_Fragment_Shader()
            };
            Uniforms = new System.Collections.Generic.List<string> { "projectionMatrix", "u_colors", "v_offset_dots", "v_width", "lineSegLength", "u_Tex", "u_texsize", "v_antialias" };
        }

        #endregion Constructors

        #region Interface IShaders

        public System.Collections.Generic.List<Shader> Shaders { get; private set; }

        public System.Collections.Generic.List<string> Uniforms { get; private set; }

        #endregion Interface IShaders

        #region Private Methods

        /// <summary>
        /// The lines_adjacency input means the draw call must use an adjacency primitive mode. Of
        /// the four vertices, indices 1 and 2 form the segment, and 0 and 3 are read by nothing.
        /// One line_strip of two vertices is emitted per primitive.
        /// </summary>
        private Shader Create_Geometry_Shader()
        {
            return new Shader(ShaderType.GeometryShader, @"
#version 330

layout (lines_adjacency) in;
layout (line_strip) out;
layout (max_vertices = 2) out;

uniform float v_width;
uniform float v_antialias;
uniform float lineSegLength;

out vec4 f_color;
out vec2 f_texcoord;
out float f_progress;

uniform mat4 projectionMatrix;
uniform vec4 u_colors[2];

out vec2 f_progspeeds;
out vec2 f_progpos;

const float PI=3.14159265358979323846;

in vec4 toGeom[];

void main()
{
    vec4 cF = toGeom[1];
    vec4 cT = toGeom[2];

    vec4 v0 = gl_in[1].gl_Position;
    vec4 v1 = gl_in[2].gl_Position;

    vec4 v0s = v0;
    vec4 v1s = v1;

    gl_Position = v0s;
    f_color = cF;
    f_progress = 0; // start progress at the begin vertice
    f_progspeeds.y = lineSegLength;
    f_progspeeds.x = length(v1s.xy-v0s.xy);
    f_progpos=gl_Position.xy;
    EmitVertex();

    gl_Position = v1s;
    f_color = cT;
    f_progress = length(v1s.xy-v0s.xy); // start progress at the end vertice
    f_progspeeds.y = lineSegLength;
    f_progpos=gl_Position.xy;
    f_progspeeds.x = length(v1s.xy-v0s.xy);
    EmitVertex();

    EndPrimitive();
}
");
        }

        /// <summary>
        /// No width term is added to the divisor here. For example, a segment length of 0.5 plus a
        /// lineSegLength of 1.5 gives a divisor of 2, so dist = length(f_progpos-1). Alpha is full
        /// up to 0.98 and 0 from 1 on.
        /// </summary>
        private Shader Create_Fragment_Shader()
        {
            return new Shader(ShaderType.FragmentShader, @"
#version 330

in vec4 f_color;
in vec2 f_texcoord;
in float f_progress;

in vec2 f_progspeeds;
in vec2 f_progpos;

uniform float v_offset_dots;
uniform float v_antialias;
uniform float v_width;
uniform vec2 u_texsize;
//uniform sampler2DRect u_texture;
out vec4 outcolor;

const float PI=3.14159265358979323846;

void main()
{
    float f=float(mod(f_progress,(v_offset_dots+float(v_width)))>v_offset_dots);
    f+=f_texcoord.x;

    float dist=length((f_progpos*2.0)/ ( f_progspeeds[0]+f_progspeeds[1])-1.0);
    float alpha=smoothstep(1.00,0.98,dist) ;
    outcolor = vec4(f_color.rgb, f_color.a*alpha);
}
");
        }

        /// <summary>
        /// toGeom carries each vertex colour to the geometry stage, which reads entries 1 and 2.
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
