namespace Pe
{
    /// <summary>
    /// Base of the raster sources that are read one image after another into an image table, like a
    /// stream that cannot seek: Open opens the source, ReadNext reads the next image, Position counts the
    /// reads and Close releases the source.
    /// </summary>
    public abstract class SequentialRasterSource
    {
        private bool canSeek;

        private bool canRead;

        protected void SetCanSeek(bool value)
        {
            canSeek = value;
        }

        protected void SetCanRead(bool value)
        {
            canRead = value;
        }

        public abstract void Open();

        public abstract long Position { get; protected set; }

        public abstract long GetPosition();

        protected abstract bool ReadNext(ImageTable table);

        public abstract void Close();
    }
}
