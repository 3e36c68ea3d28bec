/*
 * Builds the camera panel's dashboard text from values pushed in through AddInfo. The constructor
 * sets the panel's element, the four info kinds it offers, its colors, right-aligned dynamic
 * sizing and a default box, and it enables all four infos. Each AddInfo call updates one of two
 * cached strings, FPS text or camera text. It then joins them, camera lines first, and passes the
 * result to SetText, so the panel shows the latest of both.
 */
using System.Threading.Tasks;

using System.Collections.Generic;
using LanraVia;
using LanraVia.Geo;
using Units = LanraVia.Geo.Units;

namespace SylaNor.Maps.Dashboard
{
    public class CameraInfoPanel : DashTextPanel
    {
        /// <summary>
        /// Last FPS text from an FPS action; it is kept across camera updates and cleared when the
        /// Fps info is off.
        /// </summary>
        string text1;
        /// <summary>
        /// Camera lines, rebuilt from scratch on each CAMERA action.
        /// </summary>
        string text4;

        public CameraInfoPanel() : base()
        {
            Element = DashElement.Camera;
            AvailableInfos = new List<DashElementInfos>
            {
                DashElementInfos.Level,
                DashElementInfos.Fps,
                DashElementInfos.ViewAngles,
                DashElementInfos.CamZ,
            };

            // Set texts
            text1 = string.Empty;
            text4 = string.Empty;
            // Shows a placeholder until the first AddInfo call replaces it.
            SetText("C");

            _foreColor = QvXcRGBA.White;
            _backColor.A = 128;

            Allign = PanelAllign.Right | PanelAllign.DynamicWidth | PanelAllign.DynamicHeight;
            // All four infos start enabled, and AddInfo checks these flags on each call.
            ElementInfos = DashElementInfos.ViewAngles | DashElementInfos.Level | DashElementInfos.Fps | DashElementInfos.CamZ;

            // Set Default position
            X = 0;
            Y = 45;
            Width = 250;
            Height = 90;

            FontSize = 11;
        }

        public override DashElement Element
        {
            get;
        }

        public override List<DashElementInfos> AvailableInfos
        {
            get;
        }

        // Set text to draw in map
        public override async Task AddInfo(params object[] parameter)
        {
            // parameter [0] gives DashAction, parameter [1] gives value
            if ((int)parameter[0] == (int)DashAction.FPS)
            {
                if (ElementInfos.HasFlag(DashElementInfos.Fps))
                {
                    text1 = (string)parameter[1];
                }
                else
                {
                    text1 = string.Empty;
                }
            }
            else if ((int)parameter[0] == (int)DashAction.CAMERA)
            {
                this.text4 = string.Empty;
                if (ElementInfos.HasFlag(DashElementInfos.ViewAngles))
                {
                    // Parameters 1 and 2 must be boxed floats, because unboxing to float throws
                    // for any other boxed type; the same holds for parameter 7 below.
                    HelperX.AddToString(ref this.text4, "\n", " Ax" + Units.ToStringCourse((float)parameter[1]) + ", Ay" + Units.ToStringCourse((float)parameter[2]));
                }

                if (ElementInfos.HasFlag(DashElementInfos.Level))
                {
                    HelperX.AddToString(ref this.text4, "\n", " Zl" + parameter[3].ToString() + "/" + parameter[4].ToString());
                }

                if (ElementInfos.HasFlag(DashElementInfos.Fps))
                {
                    HelperX.AddToString(ref this.text4, "\n", parameter[5].ToString());
                }

                if (ElementInfos.HasFlag(DashElementInfos.CamZ))
                {
                    HelperX.AddToString(ref this.text4, "\n", " CamZ" + ((float)parameter[7]).ToString("0.00"));
                }

            }

            // Works on a copy so that appending the FPS text leaves the cached camera lines
            // unchanged.
            string text = text4;
            HelperX.AddToString(ref text, "\n", text1);
            SetText(text);
        }

    }
}
