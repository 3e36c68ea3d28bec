using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
    public static class DefaultStyles
    {
        // Style "keys" should never be reused, otherwise adding new style types later will mess up
        // saved styles from settings file!
        public enum StyleTypes
        {
            /// <summary>
            /// These numbers are what gets saved with user styles, so a new type needs a fresh
            /// number and an existing one must keep its value.
            /// </summary>
            WaypointStyle = 1,// don't change, user may have changed his styles already
            PoiStyle = 2,// don't change, user may have changed his styles already
            SharedIconStyle=3,// don't change, user may have changed his styles already
            SharedTracklogStyle=4,// don't change, user may have changed his styles already
            TracklogStyle=5,// don't change, user may have changed his styles already
            MobStyle = 6,// don't change, user may have changed his styles already
            MyLocationStyle =7,// don't change, user may have changed his styles already
            RouteStyle=8,// don't change, user may have changed his styles already
            ActiveRouteStyle=9,// don't change, user may have changed his styles already
            RouteStartWpStyle=10,// don't change, user may have changed his styles already
            RouteWpStyle=11,// don't change, user may have changed his styles already
            /// <summary>
            /// Out of order on purpose: 20 was added after 19, and moving it to 12 would collide
            /// with saved destination styles.
            /// </summary>
            RouteWpStyleGarminShp=20,// don't change, user may have changed his styles already
            RouteDestinationWpStyle=12,// don't change, user may have changed his styles already
            TrackStyle=13,// don't change, user may have changed his styles already
            CursorStyle=14,// don't change, user may have changed his styles already
            CalpointStyle=15,// don't change, user may have changed his styles already
            HighlightStyle = 16,// don't change, user may have changed his styles already
            ER_Route = 17,// don't change, user may have changed his styles already
            ER_RouteStartpoint = 18,// don't change, user may have changed his styles already
            WeatherIcon = 19,// don't change, user may have changed his styles already
        }

        /// <summary>
        /// Rebuilt in full on each InitDefaultStyles call, and stays null until that first call.
        /// </summary>
        private static Dictionary<StyleTypes, IMarkStyle> _defaults;

        /// <summary>
        /// User overrides are looked up before the defaults. A null value means no overrides.
        /// </summary>
        public static Dictionary<StyleTypes, IMarkStyle> UserStyles { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

        /// <summary>
        /// Must run before GetDefaultStyle or DefaultRwpSymbol, which read _defaults with no null
        /// check. The dictionary passed in is kept as it is, so later changes made through
        /// ChangeDefaultStyle also go into it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitDefaultStyles(Dictionary<StyleTypes, IMarkStyle> usersettings)
        {
            UserStyles = usersettings;
            _defaults = new Dictionary<StyleTypes, IMarkStyle>();

            // Types with no entry here, such as TracklogStyle's siblings MyLocation aside, are
            // MobStyle-style entries. CalpointStyle and the others are all listed, but any type
            // left out makes ApplyDefaultStyle do nothing and GetDefaultStyle throw unless a user
            // override exists.
            _defaults.Add(StyleTypes.WaypointStyle, new MarkStyle{ Color1 = HelperX .Argb2Color(255, 255, 0, 0), Color2 = HelperX .Argb2Color(255, 255, 255, 255), Symbol = @"g16a_square"});
            _defaults.Add(StyleTypes.PoiStyle, new MarkStyle {Color1 = HelperX .Argb2Color(255, 100, 100, 255), Symbol = @"g16a_flag"});
            _defaults.Add(StyleTypes.RouteWpStyle, new MarkStyle {Color1 = HelperX.Argb2Color(255, 255, 0, 0), Symbol = @"g16a_circle" });
            _defaults.Add(StyleTypes.RouteWpStyleGarminShp, new MarkStyle { Color1 = HelperX.Argb2Color(255, 128,128,128), Symbol = @"g16a_circle" });
            _defaults.Add(StyleTypes.RouteStartWpStyle, new MarkStyle {Flagstyle = 1, Size1 = 300, Symbol = @"fahne_gruen"});
            _defaults.Add(StyleTypes.RouteDestinationWpStyle, new MarkStyle {Flagstyle = 1, Size1 = 300, Symbol = @"fahne_ziel"});
            _defaults.Add(StyleTypes.RouteStyle, new MarkStyle {Color1 = HelperX .Argb2Color(255, 0, 128, 0), Color2 = HelperX .Argb2Color(255, 255, 255, 255), Flagstyle = 16});
            _defaults.Add(StyleTypes.ER_Route, new MarkStyle { Color1 = HelperX.Argb2Color(255, 0, 160, 0), Color2 = HelperX.Argb2Color(255, 255, 255, 255), Size1 = 80, Size2 = 80, Flagstyle = 16 });
            _defaults.Add(StyleTypes.TrackStyle, new MarkStyle { Color1 = HelperX.Argb2Color(255, 0, 0, 255), Color2 = HelperX.Argb2Color(255, 255, 255, 255), Flagstyle = 50 });
            _defaults.Add(StyleTypes.ActiveRouteStyle, new MarkStyle {Color1 = HelperX .Argb2Color(60, 0, 0, 255), Size1 = 400, Flagstyle = 18 });
            _defaults.Add(StyleTypes.TracklogStyle, new MarkStyle {Color1 = HelperX .Argb2Color(255, 0, 0, 255), Color2 = HelperX .Argb2Color(255, 255, 255, 255), Flagstyle = 18});
            _defaults.Add(StyleTypes.MobStyle, new MarkStyle {Color1 = HelperX .Argb2Color(255, 255, 0, 0), Color2 = HelperX .Argb2Color(255, 250, 210, 0), Symbol = @"g16a_square"});
            _defaults.Add(StyleTypes.MyLocationStyle, new MarkStyle {Size1 = 600, Symbol = @"arrow64_orange", Flagstyle = 3});
            _defaults.Add(StyleTypes.ER_RouteStartpoint, new MarkStyle { Size1 = 130, Symbol = "ermicon64", Flagstyle = 1 });
            _defaults.Add(StyleTypes.CursorStyle, new MarkStyle {Size1 = 200, Symbol = "cursor", Flagstyle = 3});
            _defaults.Add(StyleTypes.CalpointStyle, new MarkStyle {Size1 = 200, Symbol = "calpoint", Flagstyle = 1});
            _defaults.Add(StyleTypes.HighlightStyle, new MarkStyle {Size1 = 300, Symbol = "highlight", Flagstyle = 3});
            _defaults.Add(StyleTypes.SharedIconStyle, new MarkStyle {Color1 = HelperX .Argb2Color(255, 255, 0, 0), Size1 = 200, Symbol = "g64_arrow2"});
            _defaults.Add(StyleTypes.SharedTracklogStyle, new MarkStyle {Color1 = HelperX .Argb2Color(255, 255, 0, 0), Color2 = HelperX .Argb2Color(255, 255, 255, 255), Flagstyle = 18});
            _defaults.Add(StyleTypes.WeatherIcon, new MarkStyle { Color1 = HelperX.Argb2Color(255, 0, 0, 0), Color2 = HelperX.Argb2Color(255, 255, 255, 255), Size1=500, Size2=120, Flagstyle=1});
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetUserStyles()
        {
            UserStyles = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMarkStyle GetDefaultStyle(StyleTypes defaultstyletype)
        {
            // A user override wins even for a type that has no built-in default.
            if (UserStyles != null && UserStyles.ContainsKey(defaultstyletype))
                return UserStyles[defaultstyletype];
            // Throws KeyNotFoundException for a type with no default, or a null reference if
            // InitDefaultStyles has not run.
            return _defaults[defaultstyletype];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyDefaultStyle(StyleTypes defaultstyletype, IMark mark)
        {
            // This guard checks only the built-in defaults. A user override for a type with no
            // default is never applied here.
            if (_defaults == null || !_defaults.ContainsKey(defaultstyletype))
                return;
            GetDefaultStyle(defaultstyletype).CopyStyleToMark(mark);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyDefaultStyle(IMark mark)
        {
            var datatype = mark.Datatype();
            // Types that FromDatatype does not map get the waypoint style.
            ApplyDefaultStyle(FromDatatype(datatype), mark);
        }

        public static string DefaultRwpSymbol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetDefaultStyle(StyleTypes.RouteWpStyle).Symbol; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ChangeDefaultStyle(StyleTypes defaultstyletype, IMark markstyle)
        {
            if (UserStyles == null)
                UserStyles = new Dictionary<StyleTypes, IMarkStyle>();
            // Stores a new MarkStyle built from the mark, so later edits to the mark do not change
            // the saved style. This assumes the IMark also implements IMarkStyle, or the cast
            // throws.
            UserStyles[defaultstyletype] = new MarkStyle((IMarkStyle)markstyle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ChangeDefaultStyle(IMark mark)
        {
            var datatype = mark.Datatype();
            // Unmapped data types overwrite the WaypointStyle override, because FromDatatype falls
            // back to it.
            ChangeDefaultStyle(FromDatatype(datatype), mark);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMark CreateMark(StyleTypes styletype)
        {
            IMark mark;
            // Only style types tied to a mark class create a mark. Cursor, location, weather and
            // the ER types return null.
            switch (styletype)
            {
                case StyleTypes.WaypointStyle:
                case StyleTypes.PoiStyle:
                case StyleTypes.SharedIconStyle:
                case StyleTypes.MobStyle:
                    mark = new Waypoint();
                    break;

                case StyleTypes.RouteStartWpStyle:
                case StyleTypes.RouteWpStyle:
                case StyleTypes.RouteDestinationWpStyle:
                case StyleTypes.RouteWpStyleGarminShp:
                    mark = new RouteWaypoint();
                    break;

                case StyleTypes.RouteStyle:
                case StyleTypes.ActiveRouteStyle:
                    mark = new Route();
                    break;

                case StyleTypes.SharedTracklogStyle:
                case StyleTypes.TracklogStyle:
                case StyleTypes.TrackStyle:
                    mark = new Track();
                    break;

                default:
                    return null;
            }
            // The style is applied after the type is chosen, so the new mark gets the user
            // override if there is one.
            ApplyDefaultStyle(styletype, mark);
            return mark;
        }

        #region Style

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StyleTypes FromDatatype(EnumsConsts.eDatatypes datatype)
        {
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Poi:
                    return StyleTypes.PoiStyle;
                case EnumsConsts.eDatatypes.Waypoint:
                    return StyleTypes.WaypointStyle;
                case EnumsConsts.eDatatypes.RouteWP:
                    return StyleTypes.RouteWpStyle;
                case EnumsConsts.eDatatypes.Track:
                    return StyleTypes.TrackStyle;
                case EnumsConsts.eDatatypes.Route:
                    return StyleTypes.RouteStyle;
                default:
                    // Any other data type is treated as a plain waypoint for styling.
                    return StyleTypes.WaypointStyle;
            }
        }
        #endregion
    }
}
