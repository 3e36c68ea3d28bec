using System;

namespace LanraVia.Db
{
    /// <summary>
    /// What a change of a mark touches (saved details, undo steps), so views redo only that.
    /// </summary>
    [Flags]
    public enum WhatsChanging
    {
        Nothing = 0,
        Position = 1,
        Redraw = 2,
        Panorama = 4,
    }
}
