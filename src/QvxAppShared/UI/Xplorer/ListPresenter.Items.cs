using System;
using System.Linq;
using Eto.Forms;
using LanraVia.Db;
using QvX.DragDrop;

namespace QvxAppShared.UI.Xplorer
{
    public partial class ListPresenter
    {
        IDragDrop _dragDrop;

        /// <summary>
        /// A tree list of marks. extra gets the context menu, double clicks and selection changes; refillGridAction
        /// sorts the list again by the column whose header was clicked; cellFormatting formats the cells.
        /// </summary>
        public ListPresenter(SelectionCreator selectionCreator, IPresenterExtra extra, IDragDrop dragDrop, bool allowMultipleSelection, bool showHeader, bool setCursorOnDoubleClick, Action<PresenterExtensions.PresenterGridColumn> refillGridAction, EventHandler<GridCellFormatEventArgs> cellFormatting)
        {
            _control = selectionCreator;
            _extra = extra;
            _dragDrop = dragDrop;
            _refillGridAction = refillGridAction ?? (column => { });
            AllowMultipleSelection = allowMultipleSelection;
            ShowHeader = showHeader;
            SetCursorOnDoubleClick = setCursorOnDoubleClick;
            FillColumn = 0;
            Columns.Add(new PresenterExtensions.PresenterGridColumn { HeaderText = "Name", DataCell = new TextBoxCell(0) });
            DataStore = new TreeGridItemCollection();
            if (cellFormatting != null)
                CellFormatting += cellFormatting;
            SelectionChanged += HandleSelectionChanged;
            MouseUp += HandleMouseUp;
            CellDoubleClick += HandleCellDoubleClick;
            KeyDown += HandleKeyDown;
            ColumnHeaderClick += HandleColumnHeaderClick;
            SizeChanged += AdjustFillColumn;
            GotFocus += (s, e) => _extra?.GotFocus();
            // Rows that hold others read them when they are first opened.
            Expanding += (s, e) => (e.Item as ListPresenterTreeItem)?.LoadChildren();
            if (Touchscreenmode.Active)
            {
                MouseUp += ShowContextMenu;
            }
            else
            {
                ContextMenu = new ContextMenuEx();
                ContextMenu.Opening += HandleContextMenuOpening;
            }
        }

        /// <summary>Shows these marks as the list's top rows (those that hold others can be opened).</summary>
        public void SetItems(System.Collections.Generic.IEnumerable<IMarkEx> marks)
        {
            var items = new TreeGridItemCollection();
            foreach (var markex in marks)
                items.Add(markex is FileEx || markex is CatEx ? new ListPresenterTreeItem(markex) : new ListPresenterItem(markex));
            DataStore = items;
        }
    }
}
