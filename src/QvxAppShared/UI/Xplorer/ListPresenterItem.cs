using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// A row of the explorer's list: one mark (or database, category), shown by its name.
    /// </summary>
    public class ListPresenterItem : TreeGridItem
    {
        IMarkEx _markex;

        public ListPresenterItem(IMarkEx markex)
        {
            MarkEx = markex;
        }

        public IMarkEx MarkEx
        {
            get => _markex;
            set
            {
                _markex = value;
                Values = new object[] { value?.Mark?.Name };
            }
        }

        public IMark Mark => MarkEx?.Mark;
    }
}
