using Eto.Forms;
using LanraVia.Db;
using LanraVia.Localization;
using QvxAppShared.UI.Controls;
using SylaNor.Maps.World.Draw;

namespace QvxAppShared
{
    /// <summary>The map views' joins to the main window: the drawing tools' commands, Show in map and the lat/lon grid.</summary>
    public partial class QvxApp
    {
        /// <summary>The active map shows the lat/lon grid; the menu Map starts the drawing tools on the active map.</summary>
        void HostMap()
        {
            // Show in map: the map shows the selection's area.
            CommandManager.ShowInMap += area => MapsManager.Active._mapControlQvm3.Globe.CurrentMapDetail = area;
            MapsManager.Active._mapControlQvm3.AddMark(new DrawingEx(new Drawing { Name = nameof(SylaNor.Maps.Source.LatLonGrid), Flags = int.MinValue | (int)EnumsConsts.InternalLayer.LatLonGrid }, null));
            // The tools' buttons of the map's tool bar (not rebuilt): they keep the tools' status.
            StatusButton track = new StatusButton(), route = new StatusButton();
            MainWindow.Menu.Items.Add(new SubMenuItem { Text = "&Map", Items =
            {
                new ButtonMenuItem((s, e) => MapsManager.Active._mapControlQvm3.StartDrawing(new DrawTrack(track, MapsManager.Active._mapControlQvm3.DrawManager))) { Text = AppResources.DrawNewTrack },
                new ButtonMenuItem((s, e) => MapsManager.Active._mapControlQvm3.StartDrawing(new DrawRoute(route, MapsManager.Active._mapControlQvm3.DrawManager))) { Text = AppResources.DrawNewRoute },
            } });
        }
    }
}
