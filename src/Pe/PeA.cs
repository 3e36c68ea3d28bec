namespace Pe
{
    /// <summary>
    /// Pixel layout of an image table. byH() returns its code: 1 = colour (RGB), 2 = alpha, so 3 is
    /// RGBA (4 bytes a pixel), 1 is RGB (3 bytes), 0 is grey (1 byte) and 2 grey with alpha.
    /// </summary>
    public struct PeA
    {
        private int code;

        public PeA(int code)
        {
            this.code = code;
        }

        public int byH()
        {
            return code;
        }
    }
}
