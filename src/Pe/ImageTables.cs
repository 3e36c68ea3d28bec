namespace Pe
{
    public static class ImageTables
    {
        /// <summary>
        /// Describes an image table for native code; the table keeps owning the memory.
        /// </summary>
        public static NativeImageTable ToNative(ImageTable table)
        {
            return new NativeImageTable
            {
                Data = table.ImageData,
                Width = table.Size.GetWidth(),
                Height = table.Size.GetHeight(),
                Stride = table.Stride,
                ColorInfo = table.ColorInfo.GetCode()
            };
        }
    }
}
