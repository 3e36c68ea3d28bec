namespace Pe
{
    /// <summary>
    /// Rectangle in float units: X, Y is the top-left corner, GetRight() the right and GetBottom() the bottom
    /// edge (X + width, Y + height), GetTop() the top edge.
    /// </summary>
    public struct FloatRect
    {
        public static readonly FloatRect Empty;

        public float X;

        public float Y;

        private float width;

        private float height;

        public FloatRect(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            this.width = width;
            this.height = height;
        }

        public float GetRight()
        {
            return X + width;
        }

        public float GetBottom()
        {
            return Y + height;
        }

        public float GetTop()
        {
            return Y;
        }
    }
}
