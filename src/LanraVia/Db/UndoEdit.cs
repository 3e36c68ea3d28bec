/*
 * Keeps up to five earlier clones of a mark, newest first, and restores from the newest one.
 * SaveState must be called before an edit. UndoLast acts only when the mark given to the
 * constructor is a route, and then puts back only its route waypoints.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
  public class UndoEdit
  {
    /// <summary>
    /// Index 0 holds the most recently saved clone; the oldest clone drops off the end past five.
    /// </summary>
    List<IMarkEx> _lastStates;
    IMarkEx _markex;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal UndoEdit(IMarkEx markex)
    {
      _lastStates = new List<IMarkEx>();
      this._markex = markex;
    }

    internal bool CanUndo {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _lastStates.Count > 0;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SaveState(IMarkEx markex)
    {
      // am anfang einsetzen
      this._lastStates.Insert(0, markex.Clone);
      // max 5 paar werte
      if (_lastStates.Count > 5)
        _lastStates.RemoveAt(_lastStates.Count - 1);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal bool UndoLast()
    {
      // keine änderung?
      if (this.CanUndo == false)
        return false;

      // wenn objekttyp route, dann teilstrecken-änderung rückgängig machen
      if (_markex.Datatype == EnumsConsts.eDatatypes.Route)
      {
        // rwps vom letzten state
        (this._markex as RouteEx).RWPs = (this._lastStates[0] as RouteEx).RWPs;
        // und aus liste entfernen
        this._lastStates.RemoveAt(0);
        // The newest state is consumed after its waypoints are restored. For any other type, the
        // list stays unchanged and false is returned.
        return true;
      }
      return false;
    }
  }
}
