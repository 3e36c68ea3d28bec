using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// The details of a track being drawn or edited: as DetailsControl, with the number of its points.
    /// </summary>
    public class TrackDetailsControl : DetailsControl
    {
        public override void Update(Selection selection)
        {
            base.Update(selection);
            if (selection?.MarkExFirstItem?.Track != null)
                _points.Text = selection.MarkExFirstItem.Track.CountPoints + " points";
        }
    }
}
