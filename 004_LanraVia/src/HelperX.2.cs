using System;

namespace LanraVia
{
    public static partial class HelperX
    {
        /// <summary>
        /// The bytes of a colour int (0xAARRGGBB) in memory order: blue, green, red, alpha.
        /// </summary>
        public static byte[] Color2Argb(int color)
        {
            return BitConverter.GetBytes(color);
        }
    }
}
