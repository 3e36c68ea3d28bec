/*
 * An immutable rectangle describing one region of a Diagram. Curve reads only Width and Height
 * from it, to scale values and space axis labels.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Xy
{
    public class DiagramPart
    {
        public double Left { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public double Top { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public double Width { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public double Height { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

        /// <summary>
        /// Values are stored as given without checks. The setters are private, so a part never
        /// changes after construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DiagramPart(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }
}
