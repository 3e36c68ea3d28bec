namespace Pe
{
    /// <summary>
    /// Rectangle in whole pixels: X, Y is the top-left corner, qHP() the right and uHY() the bottom
    /// edge (X + width, Y + height), VHL() the top edge.
    /// </summary>
    public struct vET
    {
        public static readonly vET Ue0;

        public int X;

        public int Y;

        private int width;

        private int height;

        public vET(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            this.width = width;
            this.height = height;
        }

        public int qHP()
        {
            return X + width;
        }

        public int uHY()
        {
            return Y + height;
        }

        public int VHL()
        {
            return Y;
        }

        public static explicit operator TEZ(vET rect)
        {
            return new TEZ(rect.X, rect.Y, rect.width, rect.height);
        }
    }
}
