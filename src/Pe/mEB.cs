namespace Pe
{
    /// <summary>
    /// Size in float units: JfB()/Cfx() get and set the width, hfJ()/XfQ() the height.
    /// </summary>
    public struct mEB
    {
        private float width;

        private float height;

        public float JfB()
        {
            return width;
        }

        public void Cfx(float value)
        {
            width = value;
        }

        public float hfJ()
        {
            return height;
        }

        public void XfQ(float value)
        {
            height = value;
        }
    }
}
