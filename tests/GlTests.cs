using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using SylaNor.Maps.OTK;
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

        public static int Link(IShaders set)
        {
            int p = GL.CreateProgram();
            foreach (var s in set.Shaders) GL.AttachShader(p, s.Handle);
            GL.LinkProgram(p);
            GL.GetProgram(p, GetProgramParameterName.LinkStatus, out int ok);
            Assert.True(ok == 1, set.GetType().Name + ": " + GL.GetProgramInfoLog(p));
            return p;
        }

        // Uploads the positions and binds them as the named attribute, as the polyline builders do.
        public static void Positions(int program, string name, int size, float[] v)
        {
            GL.BindBuffer(BufferTarget.ArrayBuffer, GL.GenBuffer());
            GL.BufferData(BufferTarget.ArrayBuffer, v.Length * 4, v, BufferUsageHint.StaticDraw);
            int a = GL.GetAttribLocation(program, name);
            Assert.True(a >= 0, name);
            GL.EnableVertexAttribArray(a);
            GL.VertexAttribPointer(a, size, VertexAttribPointerType.Float, false, size * 4, 0);
        }

        public static byte[] Pixel(int x, int y)
        {
            var px = new byte[4];
            GL.ReadPixels(x, y, 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, px);
            return px;
        }

        public void Dispose() { w.Dispose(); }
    }

    [Fact]
    public void ShaderSimpleColorWorld_LinksSetsItsUniformsAndFillsTheFramebuffer()
    {
        using var gl = new Gl();
        var set = new ShaderSimpleColorWorld();
        int p = Gl.Link(set);
        GL.UseProgram(p);

        // Every listed uniform the GLSL declares is found (v_offset_dots is listed but not declared).
        int proj = GL.GetUniformLocation(p, set.Uniforms[0]), color = GL.GetUniformLocation(p, set.Uniforms[1]);
        Assert.True(proj >= 0 && color >= 0);
        var m = Matrix4.Identity;
        GL.UniformMatrix4(proj, false, ref m);
        GL.Uniform4(color, new Vector4(1f, 0f, 0f, 1f));

        Gl.Positions(p, "v_position", 2, new float[] { -1, -1, 1, -1, -1, 1, 1, 1 });
        GL.DrawArrays(PrimitiveType.TriangleStrip, 0, 4);

        Assert.Equal(ErrorCode.NoError, GL.GetError());
        Assert.Equal(new byte[] { 255, 0, 0, 255 }, Gl.Pixel(S / 2, S / 2));
    }

    [Fact]
    public void ReadableShaderSets_Link()
    {
        using var gl = new Gl();
        foreach (var set in new IShaders[] { new ShaderPointsLinesPlain(), new ShaderPolylinesUni(), new ShaderPolylineArrows(), new ShaderPolylineDots() })
            Gl.Link(set);
    }

    [Fact]
    public void ShaderPolylinesUni_DrawsTheLinesAdjacencyIndicesOfAThickLine()
    {
        using var gl = new Gl();
        int p = Gl.Link(new ShaderPolylinesUni());
        GL.UseProgram(p);
        var m = Matrix4.Identity;
        GL.UniformMatrix4(GL.GetUniformLocation(p, "projectionMatrix"), false, ref m);

        // A two-point line as Polylines.PolylinesThick indexes it: 1,0,1,0 (next, start, end, previous).
        Gl.Positions(p, "aPosition", 3, new float[] { -0.8f, 0.03125f, 0, 0.8f, 0.03125f, 0 });
        GL.BindBuffer(BufferTarget.ElementArrayBuffer, GL.GenBuffer());
        GL.BufferData(BufferTarget.ElementArrayBuffer, 16, new uint[] { 1, 0, 1, 0 }, BufferUsageHint.StaticDraw);
        GL.DrawElements(PrimitiveType.LinesAdjacency, 4, DrawElementsType.UnsignedInt, 0);

        Assert.Equal(ErrorCode.NoError, GL.GetError());
        Assert.True(Gl.Pixel(S / 2, S / 2)[0] < 128);
        Assert.Equal(255, Gl.Pixel(S / 2, S / 4)[0]);
    }
}
