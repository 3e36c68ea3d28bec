namespace Pe
{
    /// <summary>
    /// Rectangle in whole pixels: X, Y is the top-left corner, GetRight() the right and GetBottom() the bottom
    /// edge (X + width, Y + height), GetTop() the top edge.
    /// </summary>
    public struct IntRect
    {
        public static readonly IntRect Empty;

        public int X;

        public int Y;

        private int width;

        private int height;

        public IntRect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            this.width = width;
            this.height = height;
        }

        public int GetRight()
        {
            return X + width;
        }

        public int GetBottom()
        {
            return Y + height;
        }

        public int GetTop()
        {
            return Y;
        }

        public static explicit operator FloatRect(IntRect rect)
        {
            return new FloatRect(rect.X, rect.Y, rect.width, rect.height);
        }
    }
}
