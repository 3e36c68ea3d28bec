namespace QvxAppShared.UI
{
    /// <summary>
    /// Data class to store window setting between sessions
    /// </summary>
    public class WindowLayout
    {
        /// <summary>
        /// Whether the window is visible at application exit
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Left position of the window
        /// </summary>
        public int Left { get; set; }

        /// <summary>
        /// Top position of the window
        /// </summary>
        public int Top { get; set; }

        /// <summary>
        /// Width of the window
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Height of the window
        /// </summary>
        public int Height { get; set; }
    }
}
