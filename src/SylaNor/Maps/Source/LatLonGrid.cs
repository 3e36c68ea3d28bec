/*
 * Draws a latitude/longitude grid as labelled line entities on top of the main map layer. On each
 * draw the base layer renders first, then the grid is rebuilt only when the tile leaves the cached
 * area or the zoom level changes. A rebuild picks a grid spacing from the tile width, walks
 * parallels and meridians across an enlarged area, and hands the resulting entities to the drawing
 * extension for redraw.
 */
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using SylaNor.Maps.Scene;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SylaNor.Maps.Source
{
    public class LatLonGrid : DrawingLayer
    {
        /// <summary>
        /// Reports the cached grid area once a grid exists, otherwise the main layer's box.
        /// </summary>
        public override LocationArea Boundingbox => _llgArea ?? _mainLayer.Boundingbox;
        LocationArea _llgArea;
        int _level;

        protected override async Task ShowGraphicsAsync(CancellationToken cancellationtoken, IGraphicsRendererImg32 graphics)
        {
            await base.ShowGraphicsAsync(cancellationtoken, graphics);

            // Reuses the existing lines while the tile stays inside the built area at the same
            // level.
            if (_llgArea != null && _tile.IsFullyIn(_llgArea) && _tile.Level == _level)
                return;
            _level = _tile.Level;

            // Builds over three times the current view so small pans need no rebuild.
            _llgArea = _mapControl.CurrentMapDetail.Scale(3, false);
            _llgArea.Clip();

            var drawingEx = MarkEx as DrawingEx;
            var drawingEntities = new List<DrawingEntity>();

            // Spacing is the configured grid size nearest to half the tile width.
            var deg = HelperX.ArrayGetClosest(Coordinatesystems.Current.GridSíze, _tile.Width / 2);
            var counts = (int)(_llgArea.South / deg) * deg;
            // The integer cast truncates toward zero, so negatives step one spacing further south:
            // South -7.3 with spacing 5 gives -5, then -10.
            var startLat = _llgArea.South < 0 ? counts - deg : counts;
            var endLat = _llgArea.North;
            // Keeps the outermost parallels inside the projection's valid latitudes.
            if (startLat < _mainLayer.ProjectionMap.ValidGeoArea.South)
                startLat += deg;
            if (endLat > _mainLayer.ProjectionMap.ValidGeoArea.North)
                endLat -= deg;

            var steps = 4;
            double intervalLon = (_llgArea.East - _llgArea.West) / steps;
            double intervalLat = (_llgArea.North - _llgArea.South) / steps;

            // Zero lines are black; whole-degree values below 400 get size 30, fractional ones 10.
            Func<string, Segment, double, DrawingEntity> createDrawingEntity = (label, seg, degree) => new DrawingEntity
            {
                Name = label,
                Segment = seg,
                Color1 = degree == 0 ? HelperX.ColorBlack : HelperX.ColorGrey,
                Size1 = degree < 400 && Math.Round(degree, 0) == Math.Round(degree, 5) ? 30 : 10,
                Flags = 3
            };

            for (double l = startLat; l <= endLat; l += deg)
            {
                var segment = new Segment();
                // Each line gets five evenly spaced points across the area.
                for (int i = 0; i <= steps; i++)
                {
                    segment.Add(new Trackpoint { Lat = l, Lon = _llgArea.West + i * intervalLon });
                }
                var label = Coordinatesystems.ToStringLat(l);
                var drawingEntity = createDrawingEntity(label, segment, l);
                drawingEntities.Add(drawingEntity);
            }

            var county = (int)(_llgArea.West / deg) * deg;
            var startLon = _llgArea.West < 0 ? county - deg : county;
            var endLon = _llgArea.East;

            // Meridians are not clamped and stop before reaching East.
            for (double l =startLon; l < endLon; l += deg)
            {
                var segment = new Segment();
                for (int i = 0; i <= steps; i++)
                {
                    segment.Add(new Trackpoint { Lat = _llgArea.South + i * intervalLat, Lon = l });
                }
                var label = Coordinatesystems.ToStringLon(l);
                var drawingEntity = createDrawingEntity(label, segment, l);
                drawingEntities.Add(drawingEntity);
            }

            drawingEx.DREs = drawingEntities;
            DrawMarkEx(drawingEx, WhatsChanging.Redraw | WhatsChanging.Panorama);
        }
    }
}
