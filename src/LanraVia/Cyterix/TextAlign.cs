/*
 * Lists horizontal text alignments; Center is zero, so it is the default.
 */
#nullable enable
namespace LanraVia.Cyterix
{
    public enum TextAlign : int
    {
        Center = 0,
        Left = 1,
        Right = 2
    }
}
