namespace Pe
{
    public partial struct RotatedRect
    {
        /// <summary>
        /// The rectangle's centre and size, turned by angle degrees about that centre.
        /// </summary>
        public RotatedRect(TEZ rect, float angle)
        {
            this.Center = new MEa((rect.X + rect.Fe9()) / 2f, (rect.Y + rect.Aed()) / 2f);
            this.Size = default(mEB);
            this.Size.Cfx(rect.Fe9() - rect.X);
            this.Size.XfQ(rect.Aed() - rect.Y);
            this.Angle = angle;
        }
    }
}
