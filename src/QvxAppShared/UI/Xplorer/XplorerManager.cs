/*
 * Manages a set of explorer controls with toolbars. On construction it sets up localization, info
 * dialogs and list columns from settings. New controls are numbered and placed in the shared
 * container. On save it stores the active tree's current selection.
 */
using LanraVia.Db;
using QvxAppShared;
using Eto.Forms;

namespace QvxAppShared.UI.Xplorer
{
	using Eto;
	using Eto.Drawing;
	using QvLoc;
	public class XplorerManager : AllControls<XplorerControlWithToolbar>
	{
		public InfoDialogManager InfoDialogs { get; }

		public XplorerManager()
		{
			Loc.mergeGrouped();
			InfoDialogs = new InfoDialogManager();
			ListColumns.CreateFromStrings(QvxApp.Settings.XPlorer.ListDatatypeColumns);
		}

		override public XplorerControlWithToolbar CreateNew(UID uid = null)
		{
			var c = base.CreateNew(uid);
			// The title number is the control's index plus one, so the control at index 0 is
			// titled "Xplorer 1".
			c.Title = "Xplorer "+ (1 + IndexOf(c));
			ControlContainer.Add(c, int.MaxValue);
			return c;
		}

		override public void LoadSettings(int idx, XplorerControlWithToolbar _) { }
		override public void SaveSettings()
        {
            if (!IsEmpty)
            {
                // Only the active control's tree selection is saved, and nothing is saved when no
                // controls exist.
                LanraVia.Db.Selection selection = Active.TreeControl.Selection;
                // Cloud, FTP and file selections are never saved. Other selections are saved only
                // for folders, databases or a proper viewmodel, as the first item's path relative
                // to the database factory.
                if (!selection.IsCloudOrFtpOrFile)
                    if (selection.IsFolders || selection.IsDbs || selection.HasProperViewmodel)
                        QvxApp.Settings.XPlorer.TreeCurrentUid = selection.UidFirstItem.ToStringRelativePath(QvxApp.DatabaseFactory);
            }
        }
    } // class
} // ns
