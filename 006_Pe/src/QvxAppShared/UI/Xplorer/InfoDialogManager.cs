using System;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// The windows that show or edit one mark's details (opened by the map's drawing tools).
    /// </summary>
    public class InfoDialogManager
    {
        /// <summary>The info box of a new mark (hint: what to do), with the details of the kind in detailsType; onclose when it closes.</summary>
        public DetailsControl NewObject_InfoBox(IMarkEx markex, Control owner, string hint, Type detailsType, object parameter, Action onclose)
        {
            return Create_EditorWindow(markex, owner, hint, detailsType, parameter, onclose);
        }

        /// <summary>A window with the mark's details (a detailsType control) under the hint; onclose when it closes.</summary>
        public DetailsControl Create_EditorWindow(IMarkEx markex, Control owner, string hint, Type detailsType, object parameter, Action onclose)
        {
            var details = (DetailsControl)Activator.CreateInstance(detailsType);
            details.Update(new Selection(markex));
            var form = new Form { Title = markex.Mark?.Name, Content = new TableLayout(new Label { Text = hint }, details) };
            form.Closed += (s, e) => onclose?.Invoke();
            form.Show();
            return details;
        }
    }
}
