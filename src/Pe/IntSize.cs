namespace Pe
{
    /// <summary>
    /// Size in whole pixels: GetWidth() is the width, GetHeight() the height.
    /// </summary>
    public struct IntSize
    {
        private int width;

        private int height;

        public IntSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int GetWidth()
        {
            return width;
        }

        public int GetHeight()
        {
            return height;
        }
    }
}
