using System.Runtime.InteropServices;
using OpenTK;

namespace SylaNor.Maps.OTK
{
    /// <summary>
    /// A vertex that carries only its position (three floats, read as "aPosition" at offset 0).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UniVertex
    {
        public static readonly int SizeInBytes = Marshal.SizeOf<UniVertex>();

        readonly Vector3 position;

        public UniVertex(Vector3 position)
        {
            this.position = position;
        }
    }
}
