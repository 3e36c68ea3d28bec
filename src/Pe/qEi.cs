namespace Pe
{
    /// <summary>
    /// Size in whole pixels: rf5() is the width, tfU() the height.
    /// </summary>
    public struct qEi
    {
        private int width;

        private int height;

        public qEi(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int rf5()
        {
            return width;
        }

        public int tfU()
        {
            return height;
        }
    }
}
