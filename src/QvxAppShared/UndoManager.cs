using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanraVia.Db;

namespace QvxAppShared
{
    /// <summary>
    /// Undo of edits made in the map (drawing a route or a track): before a change the edited mark's state is
    /// kept; Undo puts the last kept state back and hands the mark to the hook of that step.
    /// </summary>
    public class UndoManager
    {
        readonly Stack<(IMarkEx markex, IMarkEx state, WhatsChanging what, Action<Selection> hook)> _steps = new Stack<(IMarkEx, IMarkEx, WhatsChanging, Action<Selection>)>();

        /// <summary>Keeps the mark's state before a change; hook gets the restored mark on undo.</summary>
        public void MakeStart(IMarkEx markex, WhatsChanging what, Action<Selection> hook)
        {
            _steps.Push((markex, markex.Clone, what, hook));
        }

        public bool CanUndo => _steps.Count > 0;

        /// <summary>Puts the last kept state back: it is saved over the mark (a route calculated first, as the drawing
        /// tool does after a click), takes the mark's place in the active map and in the steps left, and is handed to
        /// the step's hook.</summary>
        public async Task Undo()
        {
            if (!CanUndo)
                return;
            var step = _steps.Pop();
            var restored = step.state;
            restored.Viewmodel = step.markex.Viewmodel;
            restored.Mark.Id = step.markex.Mark.Id;
            restored.Mark.IdCat = step.markex.Mark.IdCat;
            if (restored is RouteEx routex)
                await QvxApp.CommandManager.RecalculateRoute(routex, null, true);
            else
                restored.Save(true);
            var map = QvxApp.MapsManager?.Active._mapControlQvm3;
            int i = map?.Marks.IndexOf(step.markex) ?? -1;
            if (i >= 0)
            {
                map.Marks[i] = restored;
                map.Globe.RequestRender(SylaNor.Maps.World.eRenderLoopFlags.LayerDirty);
            }
            var steps = _steps.Reverse().Select(s => s.markex == step.markex ? (restored, s.state, s.what, s.hook) : s).ToList();
            _steps.Clear();
            steps.ForEach(_steps.Push);
            step.hook?.Invoke(new Selection(restored));
        }
    }
}
