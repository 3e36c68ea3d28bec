/*
 * Stores navigation preferences as plain properties and can copy a routing profile's flags, extra
 * options and router database into them. It also builds a settings layout of toggle controls bound
 * to this object.
 */
using System;
using Eto.Forms;
using QvLoc;
using QvLoc.Resources;
using LanraVia.Localization;
using LanraVia.Navi.Profiles;
using LanraVia.Navi;
using QvxAppShared.Settings.Controls;
using QvxAppShared.UI;

namespace QvxAppShared.Settings
{
    public class NaviSettings
    {
        public string ActiveRouteUid { get; set; }
        public bool AutoRecalc { get; set; }
        public bool AutoZoom { get; set; }
        public bool SpeechInstructions { get; set; }
        public string RouterDb { get; set; }
        public MoreOptionFlags ProfileMoreOptions { get; set; }
        public int RoundtripProfileFlags { get; set; }
        public int ProfileFlags { get; set; }        

        public void SetProfile(Profile p)
        {
            // The profile's flags are kept as their integer value, so reading them back as flags
            // needs a cast.
            ProfileFlags = (int)p.Flags;
            ProfileMoreOptions = p.MoreOptions;
            RouterDb = p.RouterDb;
        }

        public StackLayout GetControl()
        {
            // Each control is given this settings instance along with a localized label and an
            // icon.
            var autoReclc = new BoolSettingControl(AppResources.SettingsNaviAutoRecalc, this, StaticResources.AutoReclacIcon);
            var autoZoom = new BoolSettingControl(AppResources.TextAutomaticMapscaling, this, StaticResources.MapzoomIcon);
            var speech = new BoolSettingControl(Resources7.r0862, this, StaticResources.SpeechIcon);
            var baseLayout = StandardLayouts.getDynamicTable(autoReclc, autoZoom);

            return baseLayout;
        }
    }
}
