/*
 * Maps each eManeuver value to the name of the icon drawn for it. Start, destination and
 * intermediate-destination icons come from the default waypoint styles when
 * PlatformDependant.IsLanraVia is true, and from fixed flag names otherwise. Every other value
 * returns a fixed name, and several maneuvers share one icon. Any value not listed returns the
 * grey compass icon.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Navi
    {
    public class ManeuverSymbols
        {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSymbol(eManeuver maneuver)
            {
            switch (maneuver)
                {
                case eManeuver.Straight:
                    return "navdir_straight";

                // A via point is drawn with the same arrow as going straight.
                case eManeuver.ViaPoint:
                    return "navdir_straight";
                case eManeuver.Start:
                    // These three cases return the Symbol of the matching default style, so
                    // changing that style changes the icon here.
                    if (PlatformDependant.IsLanraVia)
                        return LanraVia.Db.Style.DefaultStyles.GetDefaultStyle(LanraVia.Db.Style.DefaultStyles.StyleTypes.RouteStartWpStyle).Symbol;
                    else
                        return "fahne_gruen";

                case eManeuver.Destination:
                    if (PlatformDependant.IsLanraVia)
                        return LanraVia.Db.Style.DefaultStyles.GetDefaultStyle(LanraVia.Db.Style.DefaultStyles.StyleTypes.RouteDestinationWpStyle).Symbol;
                    else
                        return "fahne_ziel";

                case eManeuver.IntermidiateDest:
                    if (PlatformDependant.IsLanraVia)
                        return LanraVia.Db.Style.DefaultStyles.GetDefaultStyle(LanraVia.Db.Style.DefaultStyles.StyleTypes.RouteWpStyle).Symbol;
                    else
                        return "fahne_blau";

                case eManeuver.Left: // Left
                    return "navdir_left";
                // Sharp turns reuse the plain turn arrows, so only the spoken or written text
                // tells them apart.
                case eManeuver.SharpLeft: // SharpLeft
                    return "navdir_left";
                case eManeuver.HalfLeft: // HalfLeft
                    return "navdir_halfleft";
                // Keep and fork maneuvers share the half-turn arrow of their side.
                case eManeuver.KeepLeft: // KeepLeft
                    return "navdir_halfleft";
                case eManeuver.ForkLeft: // ForkLeft
                    return "navdir_halfleft";
                case eManeuver.Right: // Right
                    return "navdir_right";
                case eManeuver.SharpRight: // SharpRight
                    return "navdir_right";
                case eManeuver.HalfRight: // HalfRight
                    return "navdir_halfright";
                case eManeuver.KeepRight: // KeepRight
                    return "navdir_halfright";
                case eManeuver.ForkRight: // ForkRight
                    return "navdir_halfright";
                case eManeuver.UTurnRight: // UTurnRight
                    return "navdir_uturn_r";
                case eManeuver.UTurnLeft: // UTurnLeft
                    return "navdir_uturn_l";
                case eManeuver.RoundAbout: // RoundAbout
                    return "navdir_round";
                // Roundabout icons are chosen by side and by exit count 1 to 3; a plain RoundAbout
                // uses the generic icon.
                case eManeuver.RoundAboutLeft1: // RoundAboutLeft1
                    return "navdir_round1_l";
                case eManeuver.RoundAboutLeft2: // RoundAboutLeft2
                    return "navdir_round2_l";
                case eManeuver.RoundAboutLeft3: // RoundAboutLeft3
                    return "navdir_round3_l";
                case eManeuver.RoundAboutRight1: // RoundAboutRight1
                    return "navdir_round1_r";
                case eManeuver.RoundAboutRight2: // RoundAboutRight2
                    return "navdir_round2_r";
                case eManeuver.RoundAboutRight3: // RoundAboutRight3
                    return "navdir_round3_r";
                case eManeuver.RampLeft: // RampLeft
                    return "navdir_exit_l";
                case eManeuver.RampRight: // RampRight
                    return "navdir_exit_r";
                case eManeuver.SplitLeft: // SplitLeft
                    return "navdir_split_l";
                case eManeuver.SplitRight: // SplitRight
                    return "navdir_split_r";
                // DirectionsOffroad sets CompassGreen, CompassYellow and CompassRed from the angle
                // between the course and the bearing to the target.
                case eManeuver.CompassGrey: // CompassGrey
                    return "navdir_grey";
                case eManeuver.CompassRed: // CompassRed
                    return "navdir_red";
                case eManeuver.CompassYellow: // CompassYellow
                    return "navdir_yellow";
                case eManeuver.CompassGreen: // CompassGreen
                    return "navdir_green";
                // Unlisted values get the same icon as CompassGrey.
                default:
                    return "navdir_grey";
                }
            }
        }
    }
