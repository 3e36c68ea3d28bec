namespace SylaNor.Maps.Dashboard
{
    /// <summary>
    /// A colour of a dashboard panel (red, green, blue, alpha). The panels' standard colours: dark text on a half
    /// transparent light background.
    /// </summary>
    public class Rgba<T>
    {
        public T R, G, B, A;

        public Rgba(T r, T g, T b, T a)
        {
            R = r; G = g; B = b; A = a;
        }

        static Rgba<T> Make(byte r, byte g, byte b) =>
            new Rgba<T>((T)System.Convert.ChangeType(r, typeof(T)), (T)System.Convert.ChangeType(g, typeof(T)), (T)System.Convert.ChangeType(b, typeof(T)), (T)System.Convert.ChangeType(255, typeof(T)));

        /// <summary>Text colour: black.</summary>
        public static Rgba<T> Foreground() => Make(0, 0, 0);

        /// <summary>Panel background: white.</summary>
        public static Rgba<T> Background() => Make(255, 255, 255);

        /// <summary>Background of the cursor panel: light yellow, so it stands out from the other panels.</summary>
        public static Rgba<T> CursorBackground() => Make(255, 255, 200);
    }

    /// <summary>A byte colour made from red, green and blue (opaque).</summary>
    public class RGBA : Rgba<byte>
    {
        public RGBA(byte r, byte g, byte b) : base(r, g, b, 255)
        {
        }
    }

    /// <summary>Named byte colours.</summary>
    public static class QvXcRGBA
    {
        public static Rgba<byte> White => new RGBA(255, 255, 255);
    }
}
