/*
 * Shows navigation instructions in a dashboard text panel. The constructor sets the element kind,
 * the infos a user may pick, the default flags and colours, and a top-aligned box of 300×45 that
 * grows with its text. AddInfo then takes one of two inputs. A plain string becomes the panel text
 * as it is. Otherwise, when exactly two arguments are given, it reads the first as a NaviStatus,
 * builds multi-line text from the enabled flags and drives speech output.
 */
using System.Collections.Generic;
using LanraVia;
using LanraVia.Navi;
using static LanraVia.HelperX;
using QvxAppShared;
using QvxAppShared.Native;
using LanraVia.Geo;
using static QvxAppShared.QvxApp;
using SylaNor.Maps.World;
using System.Threading.Tasks;

namespace SylaNor.Maps.Dashboard
{
    public class NaviInstructionsPanel : DashTextPanel
    {
        public NaviInstructionsPanel()
        {
            this.Element = DashElement.NaviInstructions;
            this.AvailableInfos = new List<DashElementInfos> { DashElementInfos.InstructionText, DashElementInfos.InstructionIcon, DashElementInfos.InstructionSpeech, DashElementInfos.DistTimeToDest, DashElementInfos.Info123 };
            this.Text = "Naviinstruction";
            this._foreColor = Rgba<byte>.Foreground();
            this._backColor = Rgba<byte>.Background();
            // An alpha of 128 out of 255 makes the background about half transparent, so the map
            // stays visible behind the panel.
            this._backColor.A = 128;
            this.Allign = PanelAllign.Top | PanelAllign.DynamicHeight | PanelAllign.DynamicWidth;
            this.ElementInfos = DashElementInfos.InstructionText | DashElementInfos.InstructionIcon | DashElementInfos.InstructionSpeech | DashElementInfos.DistTimeToDest | DashElementInfos.Info123;
            this.X = 0; this.Y = 0; this.Width = 300; this.Height = 45;

        }
        public override DashElement Element { get; }
        public override List<DashElementInfos> AvailableInfos { get; }

        /// <summary>
        /// A string in the first slot wins regardless of how many arguments follow. The NaviStatus
        /// branch runs only for exactly two arguments, and the second one is not read here.
        /// </summary>
        public override async Task AddInfo(params object[] parameter)
        {
            if (parameter[0] is string s) { this.Text = s; }
            else if (parameter.Length == 2)
            {

                // The text is built in a local and assigned once at the end, so the panel never
                // shows a partly built instruction.
                string text = "";
                NaviStatus ns = parameter[0] as NaviStatus;
                if (this.ElementInfos.HasFlag(DashElementInfos.Info123))
                {
                    // Info3 goes first and Info2 is joined after it with a space, so both share
                    // one line above the direction text.
                    AddToString(ref text, "\n", ns.NextInfo3);
                    AddToString(ref text, " ", ns.NextInfo2);
                }
                if (this.ElementInfos.HasFlag(DashElementInfos.InstructionText))
                    AddToString(ref text, "\n", ns.NextDirectionText);

                if (this.ElementInfos.HasFlag(DashElementInfos.DistTimeToDest))
                {
                    AddToString(ref text, "\n", ns.DestDistanceText);
                    AddToString(ref text, "   ", ns.DestArrivalText);
                }
                if (this.ElementInfos.HasFlag(DashElementInfos.InstructionSpeech))
                {
                    // SayitNow is passed through and then cleared on the shared status object, so
                    // later updates with the same status don't force speech again unless it is set
                    // anew. With speech disabled, DontTalk is set instead.
                    Speech.SpeakThis(ns.Blabla, ns.SayitNow);
                    ns.SayitNow = false;
                }
                else
                    ns.DontTalk = true;

                this.Text = text;
            }

        }
    }
}
