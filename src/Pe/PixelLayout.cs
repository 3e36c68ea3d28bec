namespace Pe
{
    /// <summary>
    /// Pixel layout of an image table. GetCode() returns its code: 1 = colour (RGB), 2 = alpha, so 3 is
    /// RGBA (4 bytes a pixel), 1 is RGB (3 bytes), 0 is grey (1 byte) and 2 grey with alpha.
    /// </summary>
    public struct PixelLayout
    {
        private int code;

        public PixelLayout(int code)
        {
            this.code = code;
        }

        public int GetCode()
        {
            return code;
        }
    }
}
