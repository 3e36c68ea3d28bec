using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using SylaNor.Maps.OTK;
using LanraVia.Diagnose;
using Xunit;

// J50: the map engine's shader sets compiled and linked on a real GL context (Mesa under Xvfb), drawn into an
// offscreen framebuffer and read back.
public class GlTests
{
    const int S = 32;

    // A hidden 3.3 core window for the context, and a 32x32 RGBA framebuffer to draw into.
    sealed class Gl : IDisposable
    {
        readonly GameWindow w = new GameWindow(S, S, GraphicsMode.Default, "gl", GameWindowFlags.Default,
            DisplayDevice.Default, 3, 3, GraphicsContextFlags.ForwardCompatible);

        public Gl()
        {
            w.MakeCurrent();
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, GL.GenFramebuffer());
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, GL.GenRenderbuffer());
            GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.Rgba8, S, S);
            GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, GL.GetInteger(GetPName.RenderbufferBinding));
            GL.Viewport(0, 0, S, S);
            GL.ClearColor(1f, 1f, 1f, 1f);
            GL.Clear(ClearBufferMask.ColorBufferBit);
            GL.BindVertexArray(GL.GenVertexArray());
        }

        // Links the set through the program's ShaderProgram; a program that failed to link cannot be used.
        public static ShaderProgram Link(IShaders set)
        {
            var p = new ShaderProgram(set);
            p.Use();
            var e = Record.Exception(HelperOGL.CheckErrors);
            Assert.True(e == null, set.GetType().Name + " does not link");
            return p;
        }

        // Uploads the positions and binds them as the named attribute through VertexAttribute, as the polyline builders do.
        public static void Positions(ShaderProgram program, string name, int size, float[] v)
        {
            GL.BindBuffer(BufferTarget.ArrayBuffer, GL.GenBuffer());
            GL.BufferData(BufferTarget.ArrayBuffer, v.Length * 4, v, BufferUsageHint.StaticDraw);
            new VertexAttribute(name, size, VertexAttribPointerType.Float, size * 4, 0).Assign(program);
        }

        public void Dispose() { w.Dispose(); }
    }

    [Fact]
    public void ShaderSimpleColorWorld_LinksSetsItsUniformsAndFillsTheFramebuffer()
    {
        using var gl = new Gl();
        var set = new ShaderSimpleColorWorld();
        var p = Gl.Link(set);

        // The listed uniforms are set by name; v_offset_dots is listed but not declared, so it is passed over.
        p.ProceedParameters(new List<Tuple<string, object>> { Tuple.Create<string, object>(set.Uniforms[0], Matrix4.Identity) },
            Tuple.Create<string, object>(set.Uniforms[1], new Vector4(1f, 0f, 0f, 1f)), Tuple.Create<string, object>(set.Uniforms[2], 1f));

        Gl.Positions(p, "v_position", 2, new float[] { -1, -1, 1, -1, -1, 1, 1, 1 });
        GL.DrawArrays(PrimitiveType.TriangleStrip, 0, 4);

        Assert.Equal(ErrorCode.NoError, GL.GetError());
        // Opaque red read back as a picking id: R in the lowest byte, A in the highest.
        Assert.Equal(0xFF0000FFu, HelperOGL.GetPickingIdAtPoint(S / 2, S / 2));
    }

    [Fact]
    public void ReadableShaderSets_Link()
    {
        using var gl = new Gl();
        foreach (var set in new IShaders[] { new ShaderPointsLinesPlain(), new ShaderPolylinesUni(), new ShaderPolylineArrows(), new ShaderPolylineDots() })
            Gl.Link(set);
    }

    [Fact]
    public void AngleAlongWalls_SignsEachDirectionByItsSide()
    {
        // seen from the point, the center lies 45° below +X and the second point 45° above
        Assert.Equal(90f, HelperOGL.AngleAlongWalls(0, 0, 10, -10, 10, 10), 3);
    }

    sealed class Events : IDiagnose
    {
        public readonly List<(EventType type, string text)> All = new();
        public string LogFile => null;
        public void AddEvent(string source, EventType whichtype, string message, bool showmessagebox) { All.Add((whichtype, message)); }
        public string GetAllMessages(EventType whichtype, string source) => null;
        public bool HasEvents(EventType whichtype, string source) => false;
    }

    [Fact]
    public void GLDiagnose_ReportsTheContextsVersionAndLineWidths()
    {
        using var gl = new Gl();
        var events = new Events();
        GLDiagnose.GetGlInformations(events);

        var info = Assert.Single(events.All);
        Assert.Equal(EventType.Info, info.type);
        Assert.Contains("Version: " + GL.GetString(StringName.Version) + Environment.NewLine, info.text);
        Assert.True(GLDiagnose.LineWidthSupported.Item1 >= 1f && GLDiagnose.LineWidthSupported.Item2 >= GLDiagnose.LineWidthSupported.Item1);
    }
}
