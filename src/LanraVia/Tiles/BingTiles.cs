/*
 * Converts between tile X/Y coordinates at a level of detail and a quadkey string holding one
 * digit from 0 to 3 per level. TileXYToQuadKey writes digits from the highest bit down, and
 * QuadKeyToTileXY reads them back in the same order.
 */
using System;
using System.Text;


namespace LanraVia.Tiles
{
    public class BingTiles
    {
        public static string TileXYToQuadKey(int tileX, int tileY, int levelOfDetail)
        {
            var quadKey = new StringBuilder();
            for (int i = levelOfDetail; i > 0; i--)
            {
                char digit = '0';
                // Bit i-1 of each coordinate sets this level's digit, with X adding 1 and Y adding
                // 2. For tileX=3, tileY=5 at level 3, masks 4, 2 and 1 give digits '2', '1' and
                // '3', so the result is "213".
                int mask = 1 << (i - 1);
                if ((tileX & mask) != 0)
                {
                    digit++;
                }
                if ((tileY & mask) != 0)
                {
                    digit++;
                    digit++;
                }
                quadKey.Append(digit);
            }
            return quadKey.ToString();
        }

        public static void QuadKeyToTileXY(string quadKey, out int tileX, out int tileY, out int levelOfDetail)
        {
            tileX = tileY = 0;
            // The key length is the level, so an empty key yields tile 0,0 at level 0.
            levelOfDetail = quadKey.Length;
            for (int i = levelOfDetail; i > 0; i--)
            {
                int mask = 1 << (i - 1);
                // The first character maps to the highest bit, which matches the order in which
                // TileXYToQuadKey appends digits.
                switch (quadKey[levelOfDetail - i])
                {
                    case '0':
                        break;

                    case '1':
                        tileX |= mask;
                        break;

                    case '2':
                        tileY |= mask;
                        break;

                    case '3':
                        tileX |= mask;
                        tileY |= mask;
                        break;

                    default:
                        throw new ArgumentException("Invalid QuadKey digit sequence.");
                }
            }
        }
    }
}
