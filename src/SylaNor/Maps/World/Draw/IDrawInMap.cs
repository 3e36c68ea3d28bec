using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Maps;

namespace SylaNor.Maps.World.Draw
{
    /// <summary>
    /// A tool that draws into the map with the mouse (a new route, a new track ...): the map hands it each mouse or
    /// key event while it is active.
    /// </summary>
    public interface IDrawInMap
    {
        /// <summary>Name of the mouse cursor the map shows while the tool is active.</summary>
        string CursorName { get; }

        /// <summary>Switching on starts a new drawing, switching off ends it.</summary>
        bool IsActive { get; set; }

        /// <summary>Handles a mouse or key event at coo; true when the drawing changed.</summary>
        Task<bool> Do(CurrentMouseKeysStatus mouse, Coordinate coo, List<IMarkEx> objects, Rubberband rubberband, Magnet magnet);

        /// <summary>Cancels the step in work; true when there was one. A tool without steps has nothing to cancel.</summary>
        bool Cancel(List<IMarkEx> objects) => false;

        /// <summary>Ends the drawing at coo.</summary>
        Task Finalize(List<IMarkEx> objects, Rubberband rubberband, Magnet magnet, Coordinate coo);
    }
}
