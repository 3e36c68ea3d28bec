using System.Runtime.InteropServices;
using OpenTK;
using OpenTK.Graphics;

namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// A vertex with its own colour: the position (three floats) and then the colour as four floats
    /// at byte offset 12, as Polylines binds them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ColouredVertex
    {
        public static readonly int SizeInBytes = Marshal.SizeOf<ColouredVertex>();

        readonly Vector3 position;
        readonly Color4 color;

        public ColouredVertex(Vector3 position, Color4 color)
        {
            this.position = position;
            this.color = color;
        }
    }
}
