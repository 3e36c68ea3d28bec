namespace QvxAppShared.UI.Xplorer
{
    /// <summary>The details of a route being drawn in the map (its name and info, as the explorer's details pane shows them).</summary>
    public class RouteControl : DetailsControl
    {
    }
}
