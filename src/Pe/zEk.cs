namespace Pe
{
    /// <summary>
    /// Ellipse as the drawing code takes it: centre pp2, full axis lengths YpX, angle mpz in degrees.
    /// </summary>
    public struct zEk
    {
        public FloatPoint pp2;

        public mEB YpX;

        public float mpz;
    }
}
