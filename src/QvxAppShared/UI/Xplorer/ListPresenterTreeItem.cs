using System.Linq;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// A row that holds others (a database holds its categories, a category its marks); they are read from the
    /// database when the row is first expanded.
    /// </summary>
    public class ListPresenterTreeItem : ListPresenterItem
    {
        bool _loaded;

        public ListPresenterTreeItem(IMarkEx markex) : base(markex)
        {
            // A placeholder child makes the row expandable before its children are read.
            Children.Add(new ListPresenterItem(null));
        }

        public bool CanHaveTreeChildren => MarkEx is FileEx || MarkEx is CatEx;

        /// <summary>Reads the children from the database (once; again after Reload).</summary>
        public void LoadChildren()
        {
            if (_loaded)
                return;
            _loaded = true;
            Children.Clear();
            var db = MarkEx?.Viewmodel;
            if (db == null || db.IsDisposed)
                return;
            if (MarkEx is FileEx)
            {
                foreach (var cat in db.GetCategories(false).OrderBy(c => c.Name))
                    Children.Add(new ListPresenterTreeItem(new CatEx(cat, db)));
            }
            else if (MarkEx is CatEx)
            {
                foreach (var mark in db.GetMarks((Categorie)MarkEx.Mark).OrderBy(m => m.Name))
                    Children.Add(new ListPresenterItem(DbHelper.NewMarkEx(mark, db, QvxApp.DatabaseFactory, MarkEx)));
            }
        }

        /// <summary>Forgets the children, so the next expansion reads them again.</summary>
        public void Reload()
        {
            _loaded = false;
            if (Expanded)
                LoadChildren();
            else
            {
                Children.Clear();
                Children.Add(new ListPresenterItem(null));
            }
        }
    }
}
