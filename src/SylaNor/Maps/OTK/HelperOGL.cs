/*
 * Static helpers for the OpenTK map renderer. They project points between model space and window
 * pixels, rotate vectors and measure angles, and intersect lines, planes and triangles. They also
 * handle GL chores: clamped line width, texture creation, upload and release, framebuffer reads
 * for screenshots, picking and depth, and colour conversion. GL calls act on the current context
 * and on whatever texture is bound; LoadTexture binds the new texture before UpdateTexture uploads
 * into it, and the first EmptyTexture read also changes the Texture2D binding. Vector math follows
 * OpenTK's row-vector layout, with the point multiplied by the matrix from the left.
 */
using System;
using System.Linq;

using SylaNor.Maps.Geometries;

using Eto.Drawing;

using OpenTK.Graphics.OpenGL;
using OpenTK;
using System.Runtime.ExceptionServices;
using Vector2 = OpenTK.Vector2;
using PixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;

namespace SylaNor.Maps.OTK
{
    public static class HelperOGL
    {

        /// <summary>
        /// Метод для расчета проекции из 3D в 2D c учетом матрицы модели-вида
        /// </summary>
        public static Vector2 ToWindowCoord(Vector3 v, float ViewPortX, float ViewPortY, float ViewPortW, float ViewPortH, OpenTK.Matrix4 mvp)
        {
            // https://stackoverflow.com/questions/8491247/c-opengl-convert-world-coords-to-screen2d-coords

            //Transformation vectors
            Vector4 clip;
            // Row-vector product v·mvp with an implied w of 1, so M41..M44 act as the constant
            // terms.
            clip.X = v.X * mvp.M11 + v.Y * mvp.M21 + v.Z * mvp.M31 + mvp.M41;
	        clip.Y = v.X * mvp.M12 + v.Y * mvp.M22 + v.Z * mvp.M32 + mvp.M42;
	        clip.Z = v.X * mvp.M13 + v.Y * mvp.M23 + v.Z * mvp.M33 + mvp.M43;
	        clip.W = v.X * mvp.M14 + v.Y * mvp.M24 + v.Z * mvp.M34 + mvp.M44;

            // Normalisation to [-1;1]
            clip /= clip.W;

            // After the divide by W, visible points lie in [-1, 1]; this maps that range onto the
            // viewport, e.g. x = 0 with ViewPortX 0 and ViewPortW 800 gives 400. Z is dropped, and
            // a point with W = 0 gives non-finite values.
            clip.X = ViewPortX + ViewPortW * ((clip.X + 1f) / 2f);
            clip.Y = ViewPortY + ViewPortH * ((clip.Y + 1f) / 2f);

            return new Vector2(clip.X, clip.Y);
        }
        /// <summary>
        /// Runs the viewport step of ToWindowCoord backwards, turning pixels into [-1, 1] and
        /// scaling depth by the depth range, then multiplies by mvp and divides by W. The matrix is
        /// applied as given, so getting back a point projected with some matrix needs that matrix's
        /// inverse here.
        /// </summary>
        public static Vector3 ToModelCoord(Vector3 v, float ViewPortX, float ViewPortY, float ViewPortW, float ViewPortH, float MinDepth, float MaxDepth, OpenTK.Matrix4 mvp)
        {
            // https://stackoverflow.com/questions/8491247/c-opengl-convert-world-coords-to-screen2d-coords

            // то же, что и предыдущий метод только наоборот

            Vector4 clip;
            // E.g. v.X 400 in a viewport at 0 of width 800 gives 0, and v.Z 0.5 with depths 0..1
            // gives 0.
            clip.X = (v.X - ViewPortX) / (ViewPortW) * 2 - 1;
            clip.Y = (v.Y - ViewPortY) / (ViewPortH) * 2 - 1;
            clip.Z = (v.Z) / (MaxDepth-MinDepth) * 2 - 1;

	        // Transformation vectors
	        Vector4 oclip;
            oclip.X = clip.X * mvp.M11 + clip.Y * mvp.M21 + clip.Z * mvp.M31 + mvp.M41;
	        oclip.Y = clip.X * mvp.M12 + clip.Y * mvp.M22 + clip.Z * mvp.M32 + mvp.M42;
	        oclip.Z = clip.X * mvp.M13 + clip.Y * mvp.M23 + clip.Z * mvp.M33 + mvp.M43;
	        oclip.W = clip.X * mvp.M14 + clip.Y * mvp.M24 + clip.Z * mvp.M34 + mvp.M44;

            // Leaves homogeneous space; W = 0 gives non-finite values.
            oclip /= oclip.W;

            return new Vector3(oclip.X, oclip.Y, oclip.Z);
        }

		public static Vector3 NormalizeVector(Vector3 v)
        {
            // A zero vector comes back unchanged because normalising divides by its zero length
            // and would give NaN components.
            if (v == Vector3.Zero)
            {
                return v;
            }

            Vector3 n = v;

            n.Normalize();

            return n;
            
        }

        public static void SetLineWidth(float width)
        {
            // Clamps to the range held in GLDiagnose.LineWidthSupported, with Item1 as the lower
            // and Item2 as the upper bound; e.g. with (1, 10), a width of 0.5 sets 1 and 12 sets
            // 10.
            if (width < GLDiagnose.LineWidthSupported.Item1)
            {
                GL.LineWidth(GLDiagnose.LineWidthSupported.Item1);
                return;
            }

            if (width > GLDiagnose.LineWidthSupported.Item2)
            {
                GL.LineWidth(GLDiagnose.LineWidthSupported.Item2);
                return;
            }

            GL.LineWidth(width);
        }

        /// <summary>
        /// Id of the shared texture; null until EmptyTexture is first read, after which every read
        /// returns the same id.
        /// </summary>
        static int? _emptyTexture = null;
        public static int EmptyTexture
        {
            get
            {
                // The first read needs a current GL context; it creates a 1×1 opaque white RGBA
                // texture and leaves it bound, and sampling that texture yields white at full
                // alpha.
                if (!_emptyTexture.HasValue)
                {
                    _emptyTexture = GL.GenTexture();
                    GL.BindTexture(TextureTarget.Texture2D, _emptyTexture.Value);
                    byte[] data = new byte[] { 255, 255, 255, 255 };

                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba,
                        1, 1, 0, PixelFormat.Rgba, PixelType.UnsignedByte, data);
                    // GL's default minification filter expects mipmaps, which this texture lacks;
                    // Linear keeps the texture complete so that sampling returns the white texel.
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)OpenTK.Graphics.OpenGL.TextureMinFilter.Linear);
                }

                return _emptyTexture.Value;

            }
        }

        public static Bitmap GetScreenShotOGL(int w, int h)
        {
            Bitmap ret = new Bitmap(w, h, Eto.Drawing.PixelFormat.Format32bppRgba);

            // ReadPixels copies w×h RGBA bytes from the framebuffer's lower-left corner straight
            // into the bitmap's locked memory; GL returns rows bottom-up, so the framebuffer's
            // lowest row lands first.
            using (var data = ret.Lock())
                OpenTK.Graphics.OpenGL.GL.ReadPixels(0, 0, w, h,
                PixelFormatFromBPP(32),
                PixelType.UnsignedByte, data.Data);

            return ret;
        }
        public static string SaveScreenShotOGL(Bitmap id)
        {
            long ticks = DateTime.Now.Ticks;
            // The current ticks sit between two fixed strings, so saves made at different moments
            // get distinct file names.
            string filepath = Pe.mQO.HI3u(100266) + ticks.ToString() + Pe.mQO.HI3u(3134);
            // сохраняем его
            id.Save(filepath, ImageFormat.Png);

            // The returned text is the path with a fixed prefix in front, not the bare path.
            return Pe.mQO.HI3u(100332) + filepath;
        }
        /// <summary>
        /// Creates a texture, sets its wrap and filter state, uploads level 0 through UpdateTexture
        /// and returns the id with the texture still bound. A bitmap under 24 bits per pixel is not
        /// uploaded, which leaves the texture with no image.
        /// </summary>
        public static int LoadTexture(Bitmap bitmap, bool mipmap = false, bool clamp=true)
        {
            int id = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, id);

            // ClampToEdge on S and T keeps edge texels from blending with the opposite edge under
            // linear filtering; with clamp false, GL's default Repeat stays.
            if (clamp)
            {
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)OpenTK.Graphics.OpenGL.TextureWrapMode.ClampToEdge);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)OpenTK.Graphics.OpenGL.TextureWrapMode.ClampToEdge);
            }


            // mipmap only picks the filter, Linear for true and Nearest for false, for both min
            // and mag. Neither needs mip levels, and none are generated here.
            int TextureMagFilter = mipmap ? (int)OpenTK.Graphics.OpenGL.TextureMinFilter.Linear : (int)OpenTK.Graphics.OpenGL.TextureMinFilter.Nearest;

            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, TextureMagFilter);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, TextureMagFilter);

            EnsureNoError();

            UpdateTexture(bitmap);

            return id;
        }
        /// <summary>
        /// Uploads into whichever texture is currently bound, so the caller must bind first, as
        /// LoadTexture does. A 24 bpp bitmap goes in as Rgb/Rgb and any wider one as Rgba/Rgba
        /// (e.g. 32 bpp); narrower bitmaps are skipped.
        /// </summary>
        static void UpdateTexture(Bitmap bitmap, int level = 0)
        {
            using (var data = bitmap.Lock())
            {
                if (data.BitsPerPixel >= 24)
                {
                /* 
                   *Internal format
                   *Data Format
                   * https://www.khronos.org/opengl/wiki/Common_Mistakes#Image_precision 
                   */
                GL.TexImage2D(TextureTarget.Texture2D, level,
                            PixelInternalFormatFromBPP(data.BitsPerPixel),
                            bitmap.Width, bitmap.Height, 
                            0,
                            PixelFormatFromBPP(data.BitsPerPixel),
                            PixelType.UnsignedByte, 
                            data.Data);

                }
            }

            EnsureNoError();
        }
        /// <summary>
        /// 24 bits per pixel maps to Rgb, and every other value, 16 or 32 included, maps to Rgba.
        /// </summary>
        public static PixelFormat PixelFormatFromBPP(int bbp)
        {
            switch (bbp)
            {
                case 24:
                    return PixelFormat.Rgb;

                default:
                    return PixelFormat.Rgba;
            }
        }
        /// <summary>
        /// Same split as PixelFormatFromBPP but in blue-first order: 24 gives Bgr, and anything
        /// else gives Bgra.
        /// </summary>
        public static PixelFormat PixelFormatFromBPPNoAlpha(int bbp)
        {
            switch (bbp)
            {
                case 24:
                    return PixelFormat.Bgr;

                default:
                    return PixelFormat.Bgra;
            }
        }
        /// <summary>
        /// Internal-format counterpart that UpdateTexture pairs with PixelFormatFromBPP, using the
        /// same 24-versus-other split so storage matches the source layout.
        /// </summary>
        public static PixelInternalFormat PixelInternalFormatFromBPP(int bbp)
        {
            switch (bbp)
            {
                case 24:
                    return PixelInternalFormat.Rgb;

                default:
                    return PixelInternalFormat.Rgba;
            }
        }
        /// <summary>
        /// Binds only when texture differs from the caller's record, then updates that record
        /// through ref, which skips redundant binds. The record must match the real binding:
        /// LoadTexture and the first EmptyTexture read bind without touching it, so a needed bind
        /// could then be skipped.
        /// </summary>
        internal static void SelectTexture(int texture, ref int curTexture)
        {
            if (curTexture != texture)
            {
                GL.BindTexture(TextureTarget.Texture2D, texture);
                curTexture = texture;
            }
        }

        public static Matrix2 AngleToMatrix(double angle)
        {
            
            // Degrees become radians; the matrix rows are (cos, sin) and (-sin, cos), so a row
            // vector times it turns (x, y) into (x cos − y sin, x sin + y cos). For 90° the matrix
            // is about (0, 1, −1, 0), and (1, 0) goes to (0, 1).
            double radAngle = angle * Math.PI / 180;
            float cosr = (float)Math.Cos(radAngle);
            float sinr = (float)Math.Sin(radAngle);

            // https://en.wikipedia.org/wiki/Rotation_matrix
            return new Matrix2(cosr, sinr, -sinr, cosr);

        }
        /// <summary>
        /// Zero marks no texture; resetting the caller's id to zero makes a second call a no-op.
        /// </summary>
        internal static void DeleteTexture(ref int texture)
        {
            if (texture != 0)
            {
				GL.DeleteTexture(texture);
                texture = 0;
            }
        }

        /// <summary>
        /// Disposes the array and nulls the caller's reference, so repeated calls do nothing; the
        /// overload below does the same for TextureVertexNormal arrays.
        /// </summary>
        internal static void DeleteVertexArray(ref VertexArray<TextureVertex> vertexArray)
        {
            if (vertexArray != null)
            {
                vertexArray.Dispose();
                vertexArray = null;
            }
        }
        internal static void DeleteVertexArray(ref VertexArray<TextureVertexNormal> vertexArray)
        {
            if (vertexArray != null)
            {
                vertexArray.Dispose();
                vertexArray = null;
            }
        }

        public static void EnsureNoError()
        {
        }

        /// <summary>
        /// Reads the GL error flag the last calls left and throws when one is set, e.g. INVALID_VALUE after
        /// EnableVertexAttribArray(-1) for an attribute the program does not declare.
        /// </summary>
        public static void CheckErrors()
        {
            // GetError returns and clears one recorded flag per call; any other recorded flags
            // remain for later calls.
            ErrorCode error = GL.GetError();
            if (error != ErrorCode.NoError)
                throw new InvalidOperationException("OpenGL error " + error);
        }

        /// <summary>
        /// Rotates vector by angle degrees about the axis direction through origin: it shifts
        /// origin to zero, applies the axis-angle matrix and shifts back.
        /// </summary>
        public static Vector3 RotateAxisAngle(Vector3 vector, Vector3 origin, Vector3 axis, float angle)
        {
            // https://stackoverflow.com/questions/21910961/trying-to-rotate-vector-using-angle-axis


            if (angle == 0)
                return vector;

            // Here axis is used as a point, so the product is also zero when vector equals origin
            // or axis, and the vector is then returned unrotated.
            if (Vector3.Cross(axis - vector, origin - vector) == Vector3.Zero)
            {
                // невозможно повернуть! три точки на одной линии
                return vector;
            }

            Matrix4 mat = new Matrix4();

            if (origin != Vector3.Zero)
                vector -= origin;
            float radians = angle * ((float)Math.PI / 180f);
            mat = Matrix4.CreateFromAxisAngle(axis, radians);
            // TransformVector ignores the matrix's translation row, which CreateFromAxisAngle
            // leaves empty; the shifts by origin supply the offset instead.
            vector = Vector3.TransformVector(vector, mat);
            if (origin != Vector3.Zero)
                vector += origin;

            return vector;
        }

		/// <summary>
		/// Works in the XZ plane. Each angle is measured at the point, between +X (a reference 10
		/// units along X) and the line to the centre or to the second point, and the result is
		/// after minus before, from −360 to 360 degrees. E.g. point (0,0), centre (0,5), second
		/// (5,0): before is +90, after is 0, and the result is −90.
		/// </summary>
		public static float AngleAlongWalls(float xPoint, float zPoint, float xCenter, float zCenter, float xSecond, float zSecond)
        {
            double angleBefore = DotAngle(new Vector3(xPoint + 10, 0, zPoint),
                    new Vector3(xPoint,  0,  zPoint),
                    new Vector3(xCenter, 0, zCenter)) * (zCenter < zPoint ? -1 : 1);

            double angleAfter = DotAngle(new Vector3(xPoint + 10, 0, zPoint),
                    new Vector3(xPoint, 0, zPoint),
                    new Vector3(xSecond, 0, zSecond)) * (zSecond < zPoint ? -1 : 1);

            // Acos gives only 0..180, so each angle takes its sign from whether its point lies at
            // a lower Z.
            return (float)(angleAfter - angleBefore);
        }
        /// <summary>
        /// Angle at A between the rays to B and to C, from the acos of the normalised dot product,
        /// in degrees 0..180; e.g. A at the origin, B (1,0,0) and C (0,0,1) give 90. B or C equal
        /// to A makes a length zero and the result NaN.
        /// </summary>
        public static float DotAngle(Vector3 B, Vector3 A, Vector3 C)
        {
            // https://stackoverflow.com/questions/19729831/angle-between-3-points-in-3d-space

            var AB = B - A;
            var AC = C - A;
            double dotProduct = Vector3.Dot(AB, AC);
            double lengthAB = AB.Length;
            double lengthAC = AC.Length;
            double angle = Math.Acos(dotProduct / (lengthAB * lengthAC));

            return (float)angle * 180 / (float)Math.PI;
        }

		/// <summary>
		/// The attributes let the catch below receive corrupted-state exceptions, such as an access
		/// violation from the native read, on runtimes that honour them.
		/// </summary>
		[HandleProcessCorruptedStateExceptions, System.Security.SecurityCritical]
		public static uint GetPickingIdAtPoint(int v1, int v2)
		{
            try
            {
                byte[] data = new byte[4];
                // Reads one RGBA pixel at window position (v1, v2), counted from the lower-left
                // corner, and packs its four bytes into a uint in machine byte order, so red is
                // the lowest byte on little-endian hardware. Any failure returns 0, the same value
                // as a pixel whose four bytes are zero.
                OpenTK.Graphics.OpenGL.GL.ReadPixels(v1, v2, 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, data);

                return BitConverter.ToUInt32(data, 0);
            }
            catch (Exception e)
            {

                return 0;
            }
        }

		[HandleProcessCorruptedStateExceptions, System.Security.SecurityCritical]
		public static float GetDepthAtPoint(int v1, int v2)
		{
            try
            {
                float[] depth = new float[1];

                // Reads one depth value as a float, normally within the 0..1 depth range; any
                // failure returns 0, the same value as the nearest depth.
                OpenTK.Graphics.OpenGL.GL.ReadPixels(v1, v2, 1, 1, PixelFormat.DepthComponent, PixelType.Float, depth);

                EnsureNoError();

                return depth[0];
            }
            catch (Exception e)
            {


                return 0;
            }
        }

        public static OpenTK.Graphics.Color4 FromArgb2Color4(int argb)
        {
            // Only an exact 0 is treated as transparent; any other value, even opaque black
            // 0xFF000000, goes through Color2Argb, whose elements 2, 1, 0 and 3 fill R, G, B and
            // A.
            if(argb == 0)
            {
                return OpenTK.Graphics.Color4.Transparent;
            }

            var b = LanraVia.HelperX.Color2Argb(argb);
            return new OpenTK.Graphics.Color4(b[2], b[1], b[0], b[3]);
        }

        /// <summary>A style's colour (0xAARRGGBB, 0 for none) as a GL colour.</summary>
        public static OpenTK.Graphics.Color4 StyleColorToColor4(this int color) => FromArgb2Color4(color);

        public static OpenTK.Vector4 ToVector4(this OpenTK.Graphics.Color4 color)
        {
            // ProceedParameter has a Vector4 branch but none for Color4, so a colour passes
            // through this copy to reach a shader uniform.
            return new OpenTK.Vector4(color.R, color.G,  color.B,  color.A);
        }

        /// <summary>
		/// Detects an intersection between a line and a plane.
		/// https://www.khronos.org/opengl/wiki/Calculating_a_Surface_Normal
		/// http://wiki.unity3d.com/index.php/PlanarLineIntersection
		/// </summary>
		public static Vector3 IntersectionOfPlaneAndLine(Vector3 p1, Vector3 normal, Vector3 planePoint)
        {
            // With a unit normal, a is p1's signed distance from the plane through planePoint, so
            // resup is p1 dropped straight onto the plane; resdown moves planePoint by the same
            // offset, and whichever is nearer to p1 is returned. E.g. normal (0,1,0), planePoint
            // at the origin and p1 (2,3,4) give a = 3 and resup (2,0,4) at distance 3, while
            // resdown (0,−3,0) is about 7.5 away, so resup is returned.
            float a = Vector3.Dot(normal, p1 - planePoint);
            Vector3 resup = p1 - normal * a;
            Vector3 resdown = planePoint - normal * a;

            double ds1 = (resup - p1).Length;
            double ds2 = (resdown - p1).Length;

            if (ds1 < ds2)
                return resup;
            else
                return resdown;

        }

        /// <summary>
        /// Finds where the line from planePoint along direction meets the plane through p0 with the
        /// given normal, using d = n·(p0 − planePoint) / n·direction. E.g. p0 (0,5,0), normal
        /// (0,1,0), planePoint (1,0,2) and direction (0,2,0) give d = 2.5 and the point (1,5,2). A
        /// direction parallel to the plane makes b zero, and planePoint itself is returned.
        /// </summary>
        public static Vector3 IntersectionOfPlaneAndPlane(Vector3 p0, Vector3 normal, Vector3 planePoint, Vector3 direction)
        {
            // https://stackoverflow.com/questions/23975555/how-to-do-ray-plane-intersection

            float a = Vector3.Dot(normal, p0 - planePoint);
            float b = Vector3.Dot(normal, direction);
            float d = 0;
            if (b != 0)
            {
                d = a / b;
            }    
            else
            {
                d = 0;
            }

            return planePoint + direction * d;

        }

        /// <summary>
        /// Runs 10,000 rounds of two ray–triangle tests on fixed points and measures the elapsed
        /// wall time with DateTime.
        /// </summary>
        public static void BenchMark()
        {
            Vector3 a = new Vector3(5, 5, 5);
            Vector3 b = new Vector3(10,15,4);
            Vector3 c = new Vector3(15, 5, 3);

            Vector3 d = new Vector3(9, 5, -5);
            Vector3 n = new Vector3(0.1f, 0.1f, 0.8f);

            DateTime dbefore = DateTime.Now;

            Vector3 rezult0 = Vector3.Zero;
            Vector3 rezult1 = Vector3.Zero;

            for(int i=0;i<10000;i++)
            {
                IntersectionOfPlaneAndLine(a, b, c, d, n, out rezult0);
                IntersectionOfPlaneAndLine(c, b, a, d, n, out rezult1);
            }


            double delta = (DateTime.Now - dbefore).TotalMilliseconds;
        }

        /// <summary>
        /// Möller–Trumbore test of the ray O + tD against triangle V1, V2, V3. It returns false
        /// when det is below EPSILON, which rejects rays parallel to the triangle and triangles
        /// wound away from D. It also returns false when the barycentric u and v, kept scaled by
        /// det until the end, break u ≥ 0, v ≥ 0 or u + v ≤ 1. t is not range-checked, so OUT may
        /// lie behind O.
        /// </summary>
        public static bool IntersectionOfPlaneAndLine(Vector3 V1, Vector3 V2, Vector3 V3, Vector3 O, Vector3 D, out Vector3 OUT)
        {
            const double EPSILON = 0.000001;
            OUT = Vector3.Zero;
            Vector3 edge1, edge2, tvec, pvec, qvec;
            float det, inv_det, t, u, v;
            //Find vectors for two edges sharing V1
            edge1 = V2 - V1;
            edge2 = V3 - V1;
            //Begin calculating determinant - also used to calculate u parameter
            pvec = Vector3.Cross(D, edge2);
            //Calculate distance from V1 to ray origin
            tvec = O - V1;

            //if determinant is near zero, ray lies in plane of triangle
            det = Vector3.Dot(edge1, pvec);
            if (det < EPSILON)
                return false;

            //Calculate u parameter and test bound
            u = Vector3.Dot(tvec, pvec);
            if (u < 0.0f || u > det)
                return false;
            //Prepare to test v parameter
            qvec = Vector3.Cross(tvec, edge1);
            //Calculate V parameter and test bound
            v = Vector3.Dot(D, qvec);
            if (v < 0.0f || u + v > det)
                return false;
            //Calculate t scaled parameter, ray intersects triangle
            t = Vector3.Dot(edge2, qvec);

            //Calculate Intersection Coordinates
            inv_det = 1.0f / det;
            // Dividing by det only after every test has passed keeps the rejections free of a
            // division.
            t *= inv_det;
            u *= inv_det;
            v *= inv_det;

            OUT = O + D * t;

            return true;
        }

        public static string ToText(this Vector3 v)
        {
            // Each component is formatted with the same format string, and the three results fill
            // one template.
            return string.Format(Pe.mQO.HI3u(100374), v.X.ToString(Pe.mQO.HI3u(6840)), v.Y.ToString(Pe.mQO.HI3u(6840)), v.Z.ToString(Pe.mQO.HI3u(6840)));
        }

    }

}
