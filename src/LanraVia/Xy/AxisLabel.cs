/*
 * Holds one label for a diagram axis: its pixel position along the axis, its text, and whether it
 * is the axis caption.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Xy
{
    public class AxisLabel
    {
        public double UIPos { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]internal set; }
        public string Label { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]internal set; }
        /// <summary>
        /// Set true only for the first entry of each label list, whose UIPos stays 0.
        /// </summary>
        public bool IsDescription { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]internal set; }
    }
}
