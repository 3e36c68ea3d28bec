/*
 * Shows details about a map cursor position in a dashboard text panel. AddInfo first writes what
 * it can compute at once (coordinates, altitude, magnetic variation) and sets the panel text. It
 * then awaits each enabled online lookup in turn: time zone, address, road, elevation. After each
 * successful one it rewrites the text and asks the maps manager to render, so the panel fills in
 * step by step. Callers pass a Coordinate first, an int third that goes to the searches, and an
 * IMarkPoint fourth that receives a fetched elevation.
 */
using System;
using System.Collections.Generic;
using LanraVia;
using LanraVia.Geo;
using static LanraVia.Geo.Coordinate;
using static LanraVia.HelperX;
using LanraVia.Portal;
using System.Threading.Tasks;
using LanraVia.Db;
using SylaNor.Maps.World;

namespace SylaNor.Maps.Dashboard
{
    public class CursorInfoPanel : DashTextPanel
    {
        public CursorInfoPanel()
        {
            this.Element = DashElement.Cursor;
            this.AvailableInfos = new List<DashElementInfos> { DashElementInfos.Coordinates, DashElementInfos.Elevation, DashElementInfos.MagneticVariation,
                        DashElementInfos.AddresseOnline, DashElementInfos.RoadsurfaceOnline, DashElementInfos.TimeZoneOnline, DashElementInfos.ElevationOnline };
            // Five line breaks reserve about six lines of height before any cursor data arrives.
            this.Text = "\n\n\n\n\n";
            this._foreColor = Rgba<byte>.Foreground();
            this._backColor = Rgba<byte>.CursorBackground();
            this._backColor.A = 128;
            this.Allign = PanelAllign.DynamicHeight | PanelAllign.DynamicWidth;
            this.ElementInfos = DashElementInfos.Coordinates | DashElementInfos.AddresseOnline | DashElementInfos.ElevationOnline | DashElementInfos.RoadsurfaceOnline;
            this.X = 0; this.Y = 45; this.Width = 300; this.Height = 45;
            this.FontSize = 11;
        }
        public override DashElement Element { get; }
        public override List<DashElementInfos> AvailableInfos { get; }

        public override async Task AddInfo(params object[] parameter)
        {
            if (parameter[0] is LanraVia.Geo.Coordinate cc)
            {
                // Altitude, magnetic variation and every online lookup need a WGS84 coordinate
                // that reports itself OK. Anything else only gets its coordinate string.
                bool valid = cc.Unit == Units.eUnits.CoordinateWgs84 && cc.IsOk;
                var text = "";
                // An invalid coordinate is always printed, even with the Coordinates flag off, so
                // the panel is never left blank.
                if (this.ElementInfos.HasFlag(DashElementInfos.Coordinates) || !valid)
                    AddToString(ref text, "\t", cc.ToStringCoo());
                if (valid)
                {
                    // ElevationOnline also writes the local altitude here, because the later
                    // elevation step finds this exact string and replaces it.
                    if (this.ElementInfos.HasFlag(DashElementInfos.Elevation) || this.ElementInfos.HasFlag(DashElementInfos.ElevationOnline))
                        AddToString(ref text, "\t", cc.Altitude.ToStringAlt());


                    if (this.ElementInfos.HasFlag(DashElementInfos.MagneticVariation))
                    {
                        double grad = QvxAppShared.QvxApp.MagVarCalculator.SGMagVar(cc.Latitude, cc.Longitude);
                        // Formatted with one decimal, for example 2.345 becomes "MagVar=2.3".
                        AddToString(ref text, "\t", "MagVar=" + grad.ToString("F1"));
                    }
                }

                // Text is set before the first await, so the local details show at once while the
                // lookups are still running.
                this.Text = text;

                if (valid)
                {
                    if (this.ElementInfos.HasFlag(DashElementInfos.TimeZoneOnline))
                    {
                        // On success the offset string read from cc is appended and the panel is
                        // redrawn. On failure the text is left unchanged.
                        bool ok = await GeoNamesTimezones.GetTimezone(cc);
                        if (ok)
                        {
                            AddToString(ref text, "\t", cc.ToStringTimeOffset());
                            this.Text = text;
                            QvxAppShared.QvxApp.MapsManager.RenderLoop(eRenderLoopFlags.Render);
                        }

                    }

                    if (this.ElementInfos.HasFlag(DashElementInfos.AddresseOnline))
                    {
                        // The third parameter must hold a boxed int, because it is unboxed
                        // directly for both searches.
                        Address adr = await MultiSearch.SearchAddress(cc, (int)parameter[2]);
                        if (adr != null)
                        {
                            cc.More.Address = adr;
                            AddLine(ref text, cc.More.Address.Long.Ellipse(50));
                            this.Text = text;
                            QvxAppShared.QvxApp.MapsManager.RenderLoop(eRenderLoopFlags.Render);
                        }
                    }

                    if (this.ElementInfos.HasFlag(DashElementInfos.RoadsurfaceOnline))
                    {
                        var hw = await MultiSearch.SearchHighway(cc, (int)parameter[2]);
                        if (hw != null)
                        {
                            // The road name is left out if the text already contains it, for
                            // example when the address line has it. The road info follows after "
                            // (".
                            string ii = text.Contains(hw.Name) ? "" : hw.Name;
                            AddToString(ref ii, " (", hw.Info);

                            AddLine(ref text, ii);
                            this.Text = text;
                            QvxAppShared.QvxApp.MapsManager.RenderLoop(eRenderLoopFlags.Render);
                        }
                    }
					
                    // Runs only when the altitude is still 0, and the fetched value replaces the
                    // zero-altitude string written earlier. The IMarkPoint in the fourth parameter
                    // also gets the new altitude.
                    if (cc.Altitude == 0 && this.ElementInfos.HasFlag(DashElementInfos.ElevationOnline))
                    {
                        bool ok = await LanraVia.BingElevation.GetElevation(new Coordinate[] { cc });
                        if (ok)
                        {
                            (parameter[3] as IMarkPoint).Alt = cc.Altitude;

                            // The altitude written earlier (0, unknown) is replaced by the fetched
                            // value.
                            string s = 0.0.ToStringAlt();

                            this.Text = text.Replace(s, cc.Altitude.ToStringAlt());
                            QvxAppShared.QvxApp.MapsManager.RenderLoop(eRenderLoopFlags.Render);
                        }
                    }
                }

            }

        }
    }
}
