namespace Pe
{
    /// <summary>
    /// Size in float units: GetWidth()/SetWidth() get and set the width, GetHeight()/SetHeight() the height.
    /// </summary>
    public struct FloatSize
    {
        private float width;

        private float height;

        public float GetWidth()
        {
            return width;
        }

        public void SetWidth(float value)
        {
            width = value;
        }

        public float GetHeight()
        {
            return height;
        }

        public void SetHeight(float value)
        {
            height = value;
        }
    }
}
