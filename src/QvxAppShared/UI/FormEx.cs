using Eto.Forms;
using LanraVia.Localization;

namespace QvxAppShared.UI
{
    /// <summary>
    /// The program's window without modality: the same header, content and close row as DialogEx, optionally owned
    /// by another window, resizable, and centred over the main window.
    /// </summary>
    public class FormEx : Form
    {
        public FormEx(string title, string header, Control content, string help, Window owner = null, bool resizable = false, bool takeLocation = false)
        {
            Title = title;
            Owner = owner;
            Resizable = resizable;
            var close = new Button { Text = AppResources.CloseButton };
            close.Click += (s, e) => Close();
            Content = DialogEx.Frame(header, help, content, new Panel(), close);
            if (takeLocation)
            {
                DialogEx.TakeLocation(this);
            }
        }
    }
}
