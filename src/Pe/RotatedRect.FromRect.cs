namespace Pe
{
    public partial struct RotatedRect
    {
        /// <summary>
        /// The rectangle's centre and size, turned by angle degrees about that centre.
        /// </summary>
        public RotatedRect(FloatRect rect, float angle)
        {
            this.Center = new FloatPoint((rect.X + rect.GetRight()) / 2f, (rect.Y + rect.GetBottom()) / 2f);
            this.Size = default(FloatSize);
            this.Size.SetWidth(rect.GetRight() - rect.X);
            this.Size.SetHeight(rect.GetBottom() - rect.Y);
            this.Angle = angle;
        }
    }
}
