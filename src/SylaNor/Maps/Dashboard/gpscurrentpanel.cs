/*
 * Shows live GPS readings in a dashboard text panel. Two fields keep the status part and the
 * measurement part apart. AddInfo can take a Coordinate, which rebuilds both parts, or a status
 * string, which replaces only the status part. Every call then joins the status first and the
 * measurements after a line break into the panel text.
 */
using System;
using System.Collections.Generic;
using LanraVia.Geo;
using static LanraVia.Geo.Coordinate;
using static LanraVia.HelperX;
using LanraVia;
using SylaNor.Maps.World;
using System.Threading.Tasks;

namespace SylaNor.Maps.Dashboard
{
    public class GpsCurrentPanel : DashTextPanel

    {
        /// <summary>
        /// Holds the measurement lines from the last Coordinate call, and is kept so string updates
        /// can reuse them.
        /// </summary>
        string textc;
        /// <summary>
        /// Holds the status part: the fix type from the last Coordinate, or the last status string.
        /// </summary>
        string texts;
        
        public GpsCurrentPanel()
        {
            this.Element = DashElement.NaviCurrent;
            this.AvailableInfos= new List<DashElementInfos> { DashElementInfos.GpsSpeed, DashElementInfos.GpsCourse, DashElementInfos.GpsAlt, DashElementInfos.GpsTime,
                DashElementInfos.GpsHorizontalAccuracy, DashElementInfos.GpsVerticalAccuracy, DashElementInfos.GpsSatellites};
            this.textc = String.Empty;
            this.texts = String.Empty;
            this.Text = "000";
            this._foreColor = Rgba<byte>.Foreground();
            this._backColor = Rgba<byte>.Background();
            this._backColor.A = 128;
            this.FontSize = 20;
            this.Allign = PanelAllign.Top | PanelAllign.DynamicHeight | PanelAllign.DynamicWidth;
            this.ElementInfos = DashElementInfos.GpsSpeed | DashElementInfos.GpsCourse | DashElementInfos.GpsAlt | DashElementInfos.GpsTime;
            this.X = 0; this.Y = 300; this.Width = 300; this.Height = 45;
            // Places the panel 120 units below its top anchor, which keeps it clear of the panels
            // above.
            this.TopOffset = 120;
        }
        public override DashElement Element { get; }
        public override List<DashElementInfos> AvailableInfos { get; }

        public override async Task AddInfo(params object[] parameter)
        {
            if (parameter[0] is LanraVia.Geo.Coordinate cc)
            {
                // Cleared first so that only the currently enabled measurements appear, each on
                // its own line in the order checked below.
                this.textc = String.Empty;

                if (this.ElementInfos.HasFlag(DashElementInfos.GpsSpeed))
                    AddToString(ref this.textc, "\n", cc.Speed.ToStringSpeed());
                if (this.ElementInfos.HasFlag(DashElementInfos.GpsCourse))
                    AddToString(ref this.textc, "\n", cc.Course.ToStringCourse());
                if (this.ElementInfos.HasFlag(DashElementInfos.GpsAlt))
                    AddToString(ref this.textc, "\n", cc.Altitude.ToStringAlt());
                if (this.ElementInfos.HasFlag(DashElementInfos.GpsTime))
                    AddToString(ref this.textc, "\n", cc.Datetime.ToLocalTime().ToLongTimeString());
                if (this.ElementInfos.HasFlag(DashElementInfos.GpsHorizontalAccuracy))
                    AddToString(ref this.textc, "\n", "±" + cc.More.HorizontalAccuracy.ToStringAlt());
                if (this.ElementInfos.HasFlag(DashElementInfos.GpsVerticalAccuracy))
                    AddToString(ref this.textc, "\n", "±" + cc.More.VerticalAccuracy.ToStringAlt());
                if (this.ElementInfos.HasFlag(DashElementInfos.GpsSatellites))
                    AddToString(ref this.textc, "\n", "Qual");

                this.texts = cc.More.Fix.ToString();
                // The receiver name is added only for fixes that rank below a 3D GNSS fix in the
                // enum order.
                if (cc.More.Fix < eGpsFix.Gnss3Dfix)
                    this.texts += "\n" + cc.More.GpsName;
            }
            else if (parameter[0] is string ss)
            {
                this.texts = ss;
                // The string "0.0 m/s" is turned into an empty status, so a zero speed message
                // adds no line.
                if (this.texts=="0.0 m/s") this.texts = string.Empty;
            }

            // This join runs for every call, including inputs that match neither branch, which
            // simply redisplay the stored parts.
            string text = this.texts;
            AddToString(ref text, "\n", this.textc);

            this.Text = text;
        }
    }
}
