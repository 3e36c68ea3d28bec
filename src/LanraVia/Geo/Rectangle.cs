namespace LanraVia.Geo
{
    /// <summary>
    /// A rectangle in screen units: X, Y is the top-left corner and Y grows downwards, so North() is the top
    /// edge and South() the bottom edge.
    /// </summary>
    public struct Rectangle
    {
        readonly float x, y, width, height;

        public Rectangle(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float West() { return x; }
        public float East() { return x + width; }
        public float North() { return y; }
        public float South() { return y + height; }
    }
}
