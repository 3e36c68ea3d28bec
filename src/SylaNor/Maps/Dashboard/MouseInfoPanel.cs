/*
 * Fills a text panel for the mouse element with a multi-line string built from two coordinates.
 * The constructor sets the defaults: a half-transparent white background, dynamic size, and
 * coordinates plus distance shown. AddInfo reads both coordinates from its params array, appends
 * one line for each enabled info flag, and hands the result to SetText.
 */
using System.Collections.Generic;
using LanraVia;
using LanraVia.Geo;
using System.Threading.Tasks;


namespace SylaNor.Maps.Dashboard
{
    public class MouseInfoPanel : DashTextPanel
    {
        public MouseInfoPanel()
        {
            Element = DashElement.Mouse;
            AvailableInfos = new List<DashElementInfos>() { DashElementInfos.Coordinates, DashElementInfos.Elevation, DashElementInfos.DistMouseCursor };
            SetTextDefaultValue("?");
            ForeColor = new RGBA(0, 0, 0);
            BackColor = new RGBA(255, 255, 255);
            // An alpha of 128 out of 255 leaves the background roughly half-transparent.
            _backColor.A = 128;
            Allign = PanelAllign.DynamicWidth | PanelAllign.DynamicHeight;
            ElementInfos = DashElementInfos.Coordinates | DashElementInfos.DistMouseCursor;
            X = 0;
            Y = 0;
            Width = 250;
            Height = 40;
            FontSize = 11;
        }

        public override DashElement Element { get; }

        public override List<DashElementInfos> AvailableInfos { get; }

        /// <summary>
        /// parameter[0] is the mouse coordinate and parameter[1] is the coordinate being described.
        /// With fewer than two arguments the indexing throws, and if the second argument is not a
        /// Coordinate the method returns without changing the text.
        /// </summary>
        public override async Task AddInfo(params object[] parameter)
        {
            var mouseCoo = parameter[0] as Coordinate;
            var oldCoo = parameter[1] as Coordinate;
            if (oldCoo == null) return;
            var coordinatesOk = oldCoo.Unit == Units.eUnits.CoordinateWgs84 && oldCoo.IsOk;
            var s = "";
            // Shows coordinates when the flag is set, and also whenever they are not valid
            // WGS84, so the panel still displays something.
            if (ElementInfos.HasFlag(DashElementInfos.Coordinates) || !coordinatesOk)
                HelperX.AddToString(ref s, "\n", Coordinatesystems.ToStringCoo(oldCoo));
            // Elevation and distance lines appear only for valid WGS84 coordinates.
            if (coordinatesOk)
            {
                if (ElementInfos.HasFlag(DashElementInfos.Elevation))
                        HelperX.AddToString(ref s, "\n", Units.ToStringAlt(oldCoo.Altitude, false));
                if (ElementInfos.HasFlag(DashElementInfos.DistMouseCursor))
                {
                    var dist = Calculations.CalcDistanceMeter(mouseCoo, oldCoo);
                    var course = Calculations.CalcCourse(mouseCoo, oldCoo);
                    var distCourse = Units.ToStringDistCourse(dist, course, true);
                    // An altitude of 0 on either side counts as unknown and leaves the difference
                    // empty. For example, altitudes 500 and 320 format 180, which is oldCoo minus
                    // the mouse altitude.
                    var elevDif = oldCoo.Altitude != 0 && mouseCoo.Altitude != 0 ? Units.ToStringAlt(oldCoo.Altitude - mouseCoo.Altitude, false) : "";
                    HelperX.AddToString(ref s, "\n", distCourse+" "+ elevDif);
                }
            }
            // If no enabled flag applies, an empty string is set.
            SetText(s);
        }

    }
}
