namespace Pe
{
    /// <summary>
    /// Base of the raster sources that are read one image after another into an image table, like a
    /// stream that cannot seek: sGIQ opens the source, LGIO reads the next image, Position counts the
    /// reads and Close releases the source.
    /// </summary>
    public abstract class bEU
    {
        private bool canSeek;

        private bool canRead;

        protected void OGIK(bool value)
        {
            canSeek = value;
        }

        protected void OGIJ(bool value)
        {
            canRead = value;
        }

        public abstract void sGIQ();

        public abstract long Position { get; protected set; }

        public abstract long UGIy();

        protected abstract bool LGIO(GoZ table);

        public abstract void Close();
    }
}
