/*
 * Describes one attribute of an interleaved vertex buffer and binds it to a shader program. Also
 * tracks the extent of vertex positions to test whether their projected box misses a rectangle.
 * VertexAttribute only stores its settings until Assign, which looks the attribute up by name in
 * the given program on every call.
 */
using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    sealed class VertexAttribute
    {
        
        private string name;
        private int size;
        readonly VertexAttribPointerType type;
            readonly bool normalize;
        readonly int stride;
        readonly int offset;

        public VertexAttribute(string name, int size, VertexAttribPointerType type, int stride, int offset, bool normalize = false)
        {

this.name = name;
            this.size = size;
                this.type = type;
                this.stride = stride;
                this.offset = offset;
                    this.normalize = normalize;
                }

        /// <summary>
        /// Needs the program the attribute belongs to, since the location is looked up by name.
        /// HelperOGL.CheckErrors runs right after the GL calls.
        /// </summary>
        public void Assign(ShaderProgram program)
        {
int index = program.GetAttribLocation(name);
            GL.EnableVertexAttribArray(index);
                GL.VertexAttribPointer(index, size, type, normalize, stride, offset);
                HelperOGL.CheckErrors();
            }
    }


    public class VertexesBoundingBox
    {
        /// <summary>
        /// Mins start at float.MaxValue and maxes at float.MinValue, so the first Add sets both
        /// ends. A box with no Add keeps these extremes.
        /// </summary>
        public float MinX = float.MaxValue;
        public float MinY = float.MaxValue ;
        public float MinZ = float.MaxValue ;
        public float MaxX = float.MinValue ;
        private float MaxY = float.MinValue ;
        private float MaxZ = float.MinValue ;
        private bool _hasZ;

        public void Add(OpenTK.Vector3 v)
        {
            if (v.X < MinX) MinX = v.X;
            if (v.X > MaxX) MaxX = v.X;

            if (v.Y < MinY) MinY = v.Y;
            if (v.Y > MaxY) MaxY = v.Y;

            if (v.Z < MinZ) MinZ = v.Z;
            if (v.Z > MaxZ) MaxZ = v.Z;

            // Z counts as used only once a non-zero Z arrives; Vector2 points never set it.
            if (v.Z != 0)
                _hasZ = true;
        }
        /// <summary>
        /// Leaves the Z bounds and _hasZ untouched.
        /// </summary>
        public void Add(OpenTK.Vector2 v)
        {
            if (v.X < MinX) MinX = v.X;
            if (v.X > MaxX) MaxX = v.X;

            if (v.Y < MinY) MinY = v.Y;
            if (v.Y > MaxY) MaxY = v.Y;
        }

        /// <summary>
        /// Returns the four corners at MinZ, plus the four at MaxZ when any added point had a
        /// non-zero Z.
        /// </summary>
        public System.Collections.Generic.List<OpenTK.Vector3> Corners
        {
            get
            {
                var en = new System.Collections.Generic.List<OpenTK.Vector3>();

                en.Add(new OpenTK.Vector3(MinX, MinY, MinZ));
                en.Add(new OpenTK.Vector3(MaxX, MinY, MinZ));
                en.Add(new OpenTK.Vector3(MinX, MaxY, MinZ));
                en.Add(new OpenTK.Vector3(MaxX, MaxY, MinZ));

                if (_hasZ)
                {
                    en.Add(new OpenTK.Vector3(MinX, MinY, MaxZ));
                    en.Add(new OpenTK.Vector3(MaxX, MinY, MaxZ));
                    en.Add(new OpenTK.Vector3(MinX, MaxY, MaxZ));
                    en.Add(new OpenTK.Vector3(MaxX, MaxY, MaxZ));
                }

                return en;
            }
        }

        /// <summary>
        /// Subtracts the world offset from each corner, passes it through the map's
        /// WorldToVertexVector and boxes the results. The box counts as outside when it lies wholly
        /// beyond one edge of rect. The Y tests treat North as the lower bound and South as the
        /// upper.
        /// </summary>
        public bool IsOutside(IMapControlQvx1 map, LanraVia.Geo.Rectangle rect)
        {
            var offset = map.WorldShape.Offset;
            var bb = new VertexesBoundingBox();

            foreach (var v in Corners)
            {
                bb.Add(map.WorldToVertexVector(v - offset));
            }

            if (bb.MaxX < rect.West()) return true;
            if (bb.MinX > rect.East()) return true;

            if (bb.MaxY < rect.North()) return true;
            if (bb.MinY > rect.South()) return true;

            return false;
        }
    }
}
