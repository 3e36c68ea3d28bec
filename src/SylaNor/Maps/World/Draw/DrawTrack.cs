/*
 * Lets the user draw a new track on the active map one clicked point at a time. Setting IsActive
 * to true creates a new track record, adds it to the map control as a mark, and opens an editor
 * window with a callback that turns drawing off. While drawing is active, Do moves the rubberband
 * with the mouse. Each left click records an undo start, appends the point, writes the track to
 * the database and restarts the rubberband at that point. Cancel and Finalize do nothing.
 */
using OpenTK.Graphics.OpenGL;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;
using QvxAppShared;
using QvxAppShared.UI;
using QvxAppShared.UI.Controls;
using SylaNor.Maps.OTK;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Maps;
using QvxAppShared.UI.Xplorer;

namespace SylaNor.Maps.World.Draw
{
    public class DrawTrack : IDrawInMap
    {
        private const int EscapeKey = 27;

        private TrackEx _trackex;
        private StatusButton _button;
        private DetailsControl details;
        private DrawManager _manager;
        private bool _isActive;

        public DrawTrack(StatusButton b, DrawManager manager)
        {
            _manager = manager;
            _button = b;
        }

        public string CursorName => "DrawPolyLine";

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (!value)
                    _isActive = false;

                else if (value == true)
                {
                    // Passed to the editor window; it goes through the property so the button is
                    // switched off too, and it removes the mark from the map only when the mark's
                    // Id is 0.
                    Action stop = () =>
                    {
                        IsActive = false;
                        if (_trackex.Mark.Id == 0)
                            QvxApp.MapsManager.Active._mapControlQvm3.RemoveMark(_trackex);
                    };
                    // Every assignment of true runs this branch again, so each one creates and
                    // shows another track.
                    var track = new Track { Name = DbHelper.NewRecord(EnumsConsts.eDatatypes.Track) };
                    _trackex = new TrackEx(track, null);

                    QvxApp.MapsManager.Active._mapControlQvm3.AddMark(_trackex);
                    var laber = string.Format(AppResources.NewMarkDrawHint, DbHelper.DatatypeToString(_trackex.Datatype));
                    details = QvxApp.XplorerManager.InfoDialogs.Create_EditorWindow(_trackex, null, laber, typeof(TrackDetailsControl), null, stop);
                    _isActive = true;
                }

                // Runs after either branch, so the button always matches _isActive.
                _button.Status = _isActive ? StatusButton.eStatus.Active : StatusButton.eStatus.Off;
            }
        }

        public async Task<bool> Do(CurrentMouseKeysStatus mouse, Coordinate coo, List<IMarkEx> objects, Rubberband rubberband, Magnet magnet)
        {
            if (IsActive)
            {
                // Escape returns false but leaves drawing active.
                if (mouse.Key(EscapeKey))
                {
                    return false;
                }
                if (mouse.state == eMouseStatus.Moving)
                {
                    // The rubberband end follows the magnet-adjusted position; a null rubberband
                    // is skipped.
                    var cm = magnet.MagneticMove(coo, objects);
                    rubberband?.set(cm, WhatsChanging.Nothing);
                    return false;
                }
                else if (mouse.state == eMouseStatus.LeftDown)
                {
                    var color4 = HelperOGL.StyleColorToColor4((_trackex.Mark as IMarkStyle).Color1);

                    // Handed to the undo manager; it rebinds _trackex to the selection's first
                    // item and restarts the rubberband at that track's last point, or clears it
                    // when the track has none.
                    Action<Selection> get_hook = sel => 
                    {
                        _trackex = sel.MarkExFirstItem as TrackEx;
                        var start = _trackex.Track.LastPoint;
                        if(start != null)
                            rubberband?.Set(color4, start, start);
                        else rubberband?.Clear();
                    };
                    // Taken before the point is appended, so the recorded state comes before this
                    // click.
                    QvxApp.UndoManager.MakeStart(_trackex, WhatsChanging.Nothing, get_hook);

                    magnet.FixXOR(coo);
                    _trackex.AppendPoint(coo, false, 0);
                    QvxApp.CommandManager.UpdateDb(_trackex);
                    // Both ends start at the clicked point, so the next mouse moves stretch the
                    // band from there.
                    rubberband?.Set(color4, coo, coo);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Always returns false and leaves objects untouched.
        /// </summary>
        public bool Cancel(List<IMarkEx> objects)
        {
            return false;
        }

        public async Task Finalize(List<IMarkEx> objects, Rubberband rubberband, Magnet magnet, Coordinate coo)
        {
        }
    }
}
