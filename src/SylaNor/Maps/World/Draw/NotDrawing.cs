/*
 * Implements the map drawing interface as a mode that draws nothing: its Do step ignores all input
 * and reports false.
 */
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Maps;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SylaNor.Maps.World.Draw
{
    public class NotDrawing : IDrawInMap
    {
        /// <summary>
        /// No code in this class assigns it, so it stays null.
        /// </summary>
        public string CursorName { get; private set; }
        public bool IsActive { get; set; }
        public async Task Finalize(List<IMarkEx> wpts, Rubberband rb, Magnet magnet, Coordinate p)
        {
            throw new System.NotImplementedException();
        }
        public async Task<bool> Do(CurrentMouseKeysStatus buttonPressedOnTarget, Coordinate p, List<IMarkEx> wpts, Rubberband rb, Magnet magnet)
        {
            // Leaves the waypoints, rubberband and magnet untouched.
            return false;
        }
    }
}
