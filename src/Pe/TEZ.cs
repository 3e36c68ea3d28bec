namespace Pe
{
    /// <summary>
    /// Rectangle in float units: X, Y is the top-left corner, Fe9() the right and Aed() the bottom
    /// edge (X + width, Y + height), ReM() the top edge.
    /// </summary>
    public struct TEZ
    {
        public static readonly TEZ Jff;

        public float X;

        public float Y;

        private float width;

        private float height;

        public TEZ(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            this.width = width;
            this.height = height;
        }

        public float Fe9()
        {
            return X + width;
        }

        public float Aed()
        {
            return Y + height;
        }

        public float ReM()
        {
            return Y;
        }
    }
}
