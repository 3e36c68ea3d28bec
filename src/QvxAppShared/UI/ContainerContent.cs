using System;

namespace QvxAppShared.UI
{
    /// <summary>
    /// Gets serialized to layout file on exit (App window)
    /// </summary>
    public class ContainerContent
    {
        /// <summary>
        /// Stored as a string so the layout file can be read without knowing the concrete type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Where to maximize the browser
        /// </summary>
        public MainWindowLayoutPosition Position { get; set; }
    }
}
