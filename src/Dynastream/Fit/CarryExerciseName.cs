/*
 * Carry exercise codes 0 to 4 held as ushort constants, so raw field values compare against them
 * without casts. Invalid reuses Fit's 16-bit marker.
 */
namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the CarryExerciseName profile type.
    /// </summary>
    public static class CarryExerciseName
    {
        public const ushort BarHolds = 0;
        public const ushort FarmersWalk = 1;
        public const ushort FarmersWalkOnToes = 2;
        public const ushort HexDumbbellHold = 3;
        public const ushort OverheadCarry = 4;
        public const ushort Invalid = Fit.UInt16Invalid;
    }
} // namespace
