using Eto.Forms;

namespace QvxAppShared.UI.Controls
{
    public static class CommandExtensions
    {
        /// <summary>
        /// A status button for a check command: its image, tool tip and state, with the given text.
        /// </summary>
        public static StatusButton ToToolButtonEx(this CheckCommand command, string text)
        {
            return new StatusButton
            {
                Text = text,
                Image = command.Image,
                ToolTip = command.ToolTip,
                Checked = command.Checked,
            };
        }
    }
}
