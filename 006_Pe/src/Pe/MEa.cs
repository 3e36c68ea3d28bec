namespace Pe
{
    /// <summary>
    /// Point in float units, the corner and centre type of RotatedRect.
    /// </summary>
    public struct MEa
    {
        public float X;

        public float Y;

        public MEa(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}
