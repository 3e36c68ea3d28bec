namespace Pe
{
    public static class noM
    {
        /// <summary>
        /// Describes an image table for native code; the table keeps owning the memory.
        /// </summary>
        public static goW lOC(GoZ table)
        {
            return new goW
            {
                Data = table.ImageData,
                Width = table.Size.GetWidth(),
                Height = table.Size.GetHeight(),
                Stride = table.Stride,
                ColorInfo = table.ColorInfo.byH()
            };
        }
    }
}
