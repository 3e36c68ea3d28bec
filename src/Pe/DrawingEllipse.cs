namespace Pe
{
    /// <summary>
    /// Ellipse as the drawing code takes it: centre Center, full axis lengths Axes, angle Angle in degrees.
    /// </summary>
    public struct DrawingEllipse
    {
        public FloatPoint Center;

        public FloatSize Axes;

        public float Angle;
    }
}
