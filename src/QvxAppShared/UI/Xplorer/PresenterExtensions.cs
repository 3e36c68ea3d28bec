using System.Threading.Tasks;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// Helpers of the explorer's list: finding a row by the UID of its mark, and sortable columns.
    /// </summary>
    public static class PresenterExtensions
    {
        /// <summary>A column whose header click switches the list's sort by it.</summary>
        public class PresenterGridColumn : GridColumn
        {
            /// <summary>Not sorted (null), ascending (true) or descending (false).</summary>
            public bool? SortAscending { get; private set; }

            /// <summary>The header was clicked: unsorted and descending go to ascending, ascending to descending.</summary>
            public void ToggleSort()
            {
                SortAscending = SortAscending != true;
            }

            /// <summary>Another column was clicked: this one no longer sorts.</summary>
            public void ClearSort()
            {
                SortAscending = null;
            }
        }

        /// <summary>
        /// The row under item (item itself included) whose mark has the UID; below collapsed rows only when
        /// onlyExpandedNodes is false (their children are read then). Null when there is none.
        /// </summary>
        public static async Task<ListPresenterItem> FindInSubtreeAsync(ListPresenterItem item, UID uid, bool onlyExpandedNodes, ListPresenter presenter)
        {
            if (item?.MarkEx == null)
                return null;
            if (UID.Create(item.MarkEx).IsEqual(uid))
                return item;
            if (onlyExpandedNodes && !item.Expanded)
                return null;
            (item as ListPresenterTreeItem)?.LoadChildren();
            foreach (var child in item.Children)
            {
                var found = await FindInSubtreeAsync(child as ListPresenterItem, uid, onlyExpandedNodes, presenter);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
