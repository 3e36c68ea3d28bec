using System;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// The windows that show or edit one mark's details while the map's drawing tools make it.
    /// </summary>
    public class InfoDialogManager
    {
        /// <summary>
        /// A small window with a hint and the details of a new mark (shown in a DetailsControl of detailsType);
        /// onclose runs when it is closed.
        /// </summary>
        public DetailsControl NewObject_InfoBox(IMarkEx markex, Window owner, string hint, Type detailsType, string help, Action onclose)
        {
            return Show(markex, owner, markex?.Mark?.Name, hint, detailsType, help, onclose, false);
        }

        /// <summary>A resizable window that edits the mark's details (as NewObject_InfoBox).</summary>
        public DetailsControl Create_EditorWindow(IMarkEx markex, Window owner, string title, Type detailsType, string help, Action onclose)
        {
            return Show(markex, owner, title, null, detailsType, help, onclose, true);
        }

        static DetailsControl Show(IMarkEx markex, Window owner, string title, string hint, Type detailsType, string help, Action onclose, bool resizable)
        {
            var details = typeof(DetailsControl).IsAssignableFrom(detailsType) ? (DetailsControl)Activator.CreateInstance(detailsType) : new DetailsControl();
            details.Update(new Selection(markex));
            var form = new FormEx(title, hint, details, help, owner ?? QvxApp.MainWindow, resizable, true);
            form.Closed += (s, e) => onclose?.Invoke();
            form.Show();
            return details;
        }
    }
}
