using System.IO;
using Eto.Drawing;

namespace QvxAppShared.UI.Icons
{
    /// <summary>
    /// The program's icons by name: the image file Icons/&lt;name&gt;.png beside the program, null when there is none.
    /// </summary>
    public static class IconFactory
    {
        public static Image GetIcon(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            var file = Path.Combine(System.AppContext.BaseDirectory, "Icons", name + ".png");
            return File.Exists(file) ? new Bitmap(file) : null;
        }
    }
}
