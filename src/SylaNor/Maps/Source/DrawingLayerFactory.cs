#region Using Directives

using LanraVia;
using LanraVia.Db;

#endregion Using Directives

namespace SylaNor.Maps.Source
{
    class DrawingLayerFactory
    {
        /// <summary>
        /// mark must be non-null; mark.Mark is read immediately.
        /// </summary>
        public static IDrawingLayer Create(IMarkEx mark)
        {
            // This mark is special and so does not have a file associated with it.
            if (StandardMaps.IsMark(mark.Mark, EnumsConsts.InternalLayer.LatLonGrid))
                return new LatLonGrid();


            // This mark is special and so does not have a file associated with it.
            if (StandardMaps.IsMark(mark.Mark, EnumsConsts.InternalLayer.DayNightTerminator))
                return new DayNightTerminator();

            // This mark is special and so does not have a file associated with it.
            if (StandardMaps.IsMark(mark.Mark, EnumsConsts.InternalLayer.WeatherIcons))
                return new WeatherIconsLayer();
  
            // This mark is special and so does not have a file associated with it.
            if (StandardMaps.IsMark(mark.Mark, EnumsConsts.InternalLayer.ScaleRuler))
                return new DrawingLayer();
                

            // This mark is special and so does not have a file associated with it.
            if (StandardMaps.IsDebugInfoMark(mark.Mark))
                return new DebugInfoLayer();

            // The built-in checks run first, so a DrawingEx whose mark matches a built-in layer
            // gets that layer, not a KML/GPX overlay.
            if (mark is DrawingEx drawMark)
            {
                // A null or empty Source is rejected before IsWebUrl is called on it.
                if (!string.IsNullOrEmpty(drawMark.Mark.Source))
                {
                    if (drawMark.Mark.Source.IsWebUrl())
                        return new KmlGpxLayer();

                }
            }
            // Callers must handle null, which is returned for any mark without a built-in or
            // web-sourced overlay.
            return null;
        }
    }
}
