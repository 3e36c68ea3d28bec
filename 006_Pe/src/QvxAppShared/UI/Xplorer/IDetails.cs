// Carries the declarations IDetails and IPresenterExtra of 006_Pe/src/Pe/Pe.cs while Pe.cs is out of the build;
// when Pe.cs joins, this file leaves (file and Compile line).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QvxAppShared.UI.Xplorer
{
public interface IDetails
{
List< Eto.Forms.Command >ToolbarCommands
{get;
}
void Refresh( );
/// <summary>
/// changing is passed by ref so the details view can add the kinds of change it saved.
/// </summary>
void SaveChanges( ref LanraVia.Db.WhatsChanging changing );
}
public interface IPresenterExtra
{
void GotFocus( );
void ContextmenuOpening( Eto.Forms.MenuItemCollection items, ListPresenterItem item );
bool ProcessDoubleClick( );
Task< bool >ProcessSelectionChanged( LanraVia.Db.Selection selection );
}
}
