/*
 * A tree grid that lists marks as rows, turns the rows the user picks into a Selection, publishes
 * that Selection through the application's command manager and passes it to an optional extra
 * handler. When the row selection changes, the Selection is rebuilt from scratch. A mouse-up
 * republishes it only when it is a different instance from the one the manager already holds.
 * Lookups by UID search the subtree under each top-level row in turn. Expanding and collapsing
 * both go through SetExpanded, which raises the matching grid event itself.
 */
using LanraVia.Db;
using QvX.DragDrop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Eto.Drawing;
using Eto.Forms;

namespace QvxAppShared.UI.Xplorer
{
	public partial class ListPresenter : TreeGridView
	{
		/// <summary>
		/// Set only by HandleSelectionChanged, so it stays null until the row selection first
		/// changes.
		/// </summary>
		public Selection Selection
		{
			get;
			private set;
		}

		public SelectionCreator _control;

		private IPresenterExtra _extra;

		/// <summary>
		/// Called with the clicked column right after its sort state is toggled.
		/// </summary>
		private Action<PresenterExtensions.PresenterGridColumn> _refillGridAction;

		/// <summary>
		/// Delegates with no extra handler, no drag-drop, all flags false and no refill or
		/// cell-format callbacks.
		/// </summary>
		public ListPresenter(SelectionCreator selectionCreator) : this(selectionCreator, (IPresenterExtra)null, (IDragDrop)null, false, false, false, (Action<PresenterExtensions.PresenterGridColumn>)null, (EventHandler<GridCellFormatEventArgs>)null)
		{
			Pe.mQk.HuenTz();
		}

		/// <summary>
		/// Only second-level rows are collapsed. Top-level rows and deeper rows keep their own
		/// Expanded state.
		/// </summary>
		public void CollapseExpandedChildren()
		{
			foreach (ListPresenterItem item in (base.DataStore as TreeGridItemCollection))
			{
				foreach (ITreeGridItem child in item.Children)
				{
					if (child.Expanded)
					{
						ToggleExpanded(child as TreeGridItem);
					}
				}
			}
		}

		public void ClearItems()
		{
			// Swapping in an empty collection and reloading empties the view.
			base.DataStore = (ITreeGridStore<ITreeGridItem>)new TreeGridItemCollection();
			base.ReloadData();
		}

		/// <summary>
		/// Each mark is matched only against rows in expanded nodes, and only matched rows get the
		/// new MarkEx. Marks with no visible row are skipped.
		/// </summary>
		public async Task UpdateItemsAsync(Selection selection)
		{
			foreach (IMarkEx markex in selection)
			{
				ListPresenterItem listPresenterItem = await FindItemAsync(markex, true);
				if (listPresenterItem != null)
				{
					listPresenterItem.MarkEx = markex;
					EtoHelper.NQE(this, listPresenterItem, false);
				}
			}
		}

		public async Task<ListPresenterItem> FindItemAsync(IMarkEx markex, bool onlyExpandedNodes = true)
		{
			return await FindItemByUidAsync(UID.Create(markex), onlyExpandedNodes, false);
		}

		/// <summary>
		/// The first match wins. With selectedNodeFirst, the selected row's subtree is searched
		/// before the top-level rows, so it may be searched twice.
		/// </summary>
		public async Task<ListPresenterItem> FindItemByUidAsync(UID uid, bool onlyExpandedNodes, bool selectedNodeFirst = false)
		{
			if (!uid.IsValid)
			{
				return null;
			}
			List<ListPresenterItem> list = new List<ListPresenterItem>();
			if (selectedNodeFirst && SelectedItem != null)
			{
				list.Add(SelectedItem as ListPresenterItem);
			}
			if (DataStore != null)
			{
				for (int i = 0; i < ((IDataStore<ITreeGridItem>)DataStore).Count; i++)
				{
					list.Add(((IDataStore<ITreeGridItem>)DataStore)[i] as ListPresenterItem);
				}
			}
			foreach (ListPresenterItem listPresenterItem in list)
			{
				ListPresenterItem found = await PresenterExtensions.FindInSubtreeAsync(listPresenterItem, uid, onlyExpandedNodes, this);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public int FillColumn
		{
			get;
			set;
		}

		public bool SetCursorOnDoubleClick
		{
			get;
			set;
		}

		private void AdjustFillColumn(object sender, EventArgs e)
		{
			// A FillColumn of -1 turns the fill behaviour off.
			if (FillColumn == -1)
			{
				return;
			}
			int num = 0;
			for (int i = 0; i < ((Collection<GridColumn>)base.Columns).Count; i++)
			{
				if (i == FillColumn)
				{
					((Collection<GridColumn>)base.Columns)[i].AutoSize = false;
				}
				else if (!((Collection<GridColumn>)base.Columns)[i].AutoSize)
				{
					num += ((Collection<GridColumn>)base.Columns)[i].Width;
				}
				else
				{
					num += 50;
				}
			}
			// Example: FillColumn 1, column 0 fixed at 100 and column 2 auto-sized gives 100 + 50
			// + 20 = 170, so column 1 gets Width - 170.
			num += 20;
			((Collection<GridColumn>)base.Columns)[FillColumn].Width = Width - num;
		}

		private void HandleMouseEvent(object sender, MouseEventArgs e)
		{
		}

		private void HandleColumnHeaderClick(object sender, GridColumnEventArgs e)
		{
			// Only the clicked column keeps a sort; clicking one column clears the sort on every
			// other column.
			foreach (PresenterExtensions.PresenterGridColumn item in ((Collection<GridColumn>)base.Columns))
			{
				if (item.Equals((object)e.Column))
				{
					item.ToggleSort();
					_refillGridAction(item);
				}
				else
				{
					item.ClearSort();
				}
			}
		}

		private void HandleKeyDown(object sender, KeyEventArgs e)
		{
			// Rows are toggled only when no cell is being edited, and Handled stops further
			// processing of the key.
			if (e.KeyData == (Keys)66 && !base.IsEditing)
			{
				ToggleExpanded(base.SelectedItem as TreeGridItem);
				e.Handled = true;
			}
		}

		private void HandleEvent(object sender, EventArgs e)
		{
		}

		private void HandleCellClick(object sender, GridCellMouseEventArgs e)
		{
		}

		private void HandleMouseUp(object sender, MouseEventArgs e)
		{
			// Right-clicking a row outside the current Selection only selects that row.
			// Right-clicking empty space does nothing. Any other mouse-up republishes the
			// Selection.
			if (e.Buttons == MouseButtons.Alternate)
			{
				ListPresenterItem listPresenterItem = base.GetCellAt(e.Location)?.Item as ListPresenterItem;
				if (listPresenterItem == null)
				{
					return;
				}
				if (Selection == null || !Selection.Contains(listPresenterItem.MarkEx))
				{
					base.SelectedItem = listPresenterItem;
					return;
				}
			}
			PublishSelection();
		}

		private void ShowContextMenu(object sender, MouseEventArgs e)
		{
			if (e.Buttons == MouseButtons.Alternate)
			{
				// A fresh menu is built each time, and it is shown only if the extra handler adds
				// at least one item.
				ContextMenuEx contextMenuEx = new ContextMenuEx();
				_extra?.ContextmenuOpening(contextMenuEx.Items, base.SelectedItem as ListPresenterItem);
				if (((Collection<MenuItem>)contextMenuEx.Items).Count > 0)
				{
					contextMenuEx.ShowEx(this);
				}
			}
		}

		private void HandleCellDoubleClick(object sender, GridCellMouseEventArgs e)
		{
			// Rows that can hold tree children only toggle. For other rows, the extra handler may
			// consume the double-click; otherwise the show-in-map command runs and, if enabled,
			// the map cursor moves to the point's coordinate.
			if (e.Item is ListPresenterTreeItem listPresenterTreeItem && listPresenterTreeItem.CanHaveTreeChildren)
			{
				ToggleExpanded(listPresenterTreeItem);
			}
			else
			{
				if (_extra != null && _extra.ProcessDoubleClick())
				{
					return;
				}
				QvxApp.CommandManager.ExecuteIfEnabled(QvxApp.CommandManager.ShowInMapCommand);
				if (SetCursorOnDoubleClick)
				{
					IMarkPoint markPoint = (e.Item as ListPresenterItem)?.Mark as IMarkPoint;
					if (markPoint != null)
					{
						QvxApp.MapsManager.Active._mapControlQvm3.CursorLocation = markPoint.Coordinate;
					}
				}
			}
		}

		private void HandleSelectionChanged(object sender, EventArgs e)
		{
			Selection empty = Selection.Empty;
			if (base.AllowMultipleSelection)
			{
				// With multiple selection, leaf rows contribute their own mark and rows with
				// children contribute their children's marks.
				foreach (ListPresenterItem item in (IEnumerable<object>)base.SelectedItems)
				{
					if (((Collection<ITreeGridItem>)item.Children).Count == 0)
					{
						AddToSelection(item, ref empty);
					}
					else
					{
						AddChildrenToSelection(item, ref empty);
					}
				}
			}
			else
			{
				AddToSelection(base.SelectedItem as ListPresenterItem, ref empty);
			}
			// The Selection is replaced first, then published, and only then passed to the extra
			// handler.
			Selection = empty;
			QvxApp.CommandManager.PublishSelection(Selection, this, _control);
			_extra?.ProcessSelectionChanged(Selection);
		}

		private void PublishSelection()
		{
			// Comparing references skips republishing the same instance the manager already holds.
			if ((object)Selection != (object)QvxApp.CommandManager.Selection && Selection != null)
			{
				QvxApp.CommandManager.PublishSelection(Selection, this, _control);
			}
		}

		private void AddToSelection(ListPresenterItem item, ref Selection selection)
		{
			IMarkEx markExItem = item?.MarkEx;
			if (markExItem != null)
			{
				selection.Add(markExItem);
			}
		}

		private void AddChildrenToSelection(ListPresenterItem item, ref Selection selection)
		{
			// A point-of-interest map layer row adds its own mark instead of its children's marks.
			// Children are added one level deep, without recursion.
			if (item.MarkEx is MapEx && (item.MarkEx.Mark as MapItem).IsPoiLayer)
			{
				AddToSelection(item, ref selection);
			}
			else if (((Collection<ITreeGridItem>)item.Children)?.Count > 0)
			{
				foreach (ListPresenterItem child in ((Collection<ITreeGridItem>)item.Children))
				{
					AddToSelection(child, ref selection);
				}
			}
		}

		private void HandleContextMenuOpening(object sender, EventArgs e)
		{
			try
			{
				// Commands are enabled for the current Selection before the menu items are
				// rebuilt.
				QvxApp.CommandManager.EnableCommands(Selection);
				MenuItemCollection items = base.ContextMenu.Items;
				((Collection<MenuItem>)items).Clear();
				ListPresenterItem selectedItem = base.SelectedItem as ListPresenterItem;
				_extra?.ProcessSelectionChanged(Selection);
				_extra?.ContextmenuOpening(items, selectedItem);
			}
			catch (Exception)
			{
			}
		}

		private void ToggleExpanded(TreeGridItem item)
		{
			if (item == null)
			{
				return;
			}
			SetExpanded(item, !item.Expanded);
		}

		public void SetExpanded(TreeGridItem item, bool expanded)
		{
			// When the state changes, the Expanded flag is set and the expanding or collapsing
			// event is raised before the row is passed on with true. When the state is unchanged,
			// the row is still passed on, with the requested state.
			if (item.Expanded != expanded)
			{
				item.Expanded = expanded;
				if (item.Expanded)
				{
					OnExpanding(new TreeGridViewItemCancelEventArgs((ITreeGridItem)item));
				}
				else
				{
					OnCollapsing(new TreeGridViewItemCancelEventArgs((ITreeGridItem)item));
				}
				EtoHelper.NQE(this, item, true);
			}
			else
			{
				EtoHelper.NQE(this, item, expanded);
			}
		}
	}
}
