/*
 * Holds search preferences and builds setting controls for them: a numeric radius field and three
 * group boxes, each offering a fixed set of enum choices. Every control receives this object and a
 * caption. Each group box pairs its value list with a label list by position.
 */
using Eto.Forms;
using QvLoc;
using QvLoc.Resources;
using LanraVia.Localization;
using LanraVia.Portal;
using LanraVia.Search;
using QvxAppShared.Settings.Controls;
using System.Collections.Generic;

namespace QvxAppShared.Settings
{
    public class SearchSettings
    {
        public SearchParameter Parameter { get; set; }
        public SearchParameter.eWhere AutoMapWhere { get; set; }
        public SearchParameter.eFilter AutoMapFilter { get; set; }
        public eSearchInWhichDbsMappage FindDbFilterMappage { get; set; }
        public eSearchInWhichDbs FindDbFilter { get; set; }
        public eSearchDbFieldsFlags SearchDbFlags { get; set; }
        public eSearchRegion FindRegionFilterMap { get; set; }
        public int FindRadiusMeter { get; set; }
        /// <summary>
        /// Nothing here creates this list, so it stays null until something assigns one.
        /// </summary>
        public List<string> SearchHistory { get; set; }

        public Control GetRadiusControl()
        {
            return new NumericSettingControl<int>(Resources7.r0986, this, StaticResources.RadiusIcon, 0, 0);
        }

        public Control GetDbFlagsControl()
        {
            // The third choice combines the address and poi flags so both field kinds are searched
            // at once, and its label is third in the label list.
            return new EnumSettingGroupboxControl<eSearchDbFieldsFlags>(AppResources.FindWhichFields, this, QvxMac.Resources.r0968, new List<eSearchDbFieldsFlags>
            {
                eSearchDbFieldsFlags.SearchAddress,
                eSearchDbFieldsFlags.SearchPoi,
                eSearchDbFieldsFlags.SearchAddress | eSearchDbFieldsFlags.SearchPoi,
            }, new List<string> { AppResources.TextAddress, AppResources.PrettyPoiText, Resources7.r0987 });
        }

        public Control GetFindWhereControl()
        {
            // Four values and four labels in matching order; reordering one list without the other
            // would mislabel a choice.
            return new EnumSettingGroupboxControl<eSearchInWhichDbsMappage>(AppResources.FindWhere, this, QvxMac.Resources.r0969, new List<eSearchInWhichDbsMappage>
            {
                eSearchInWhichDbsMappage.All, 
                eSearchInWhichDbsMappage.Databases,
                eSearchInWhichDbsMappage.InstantDatabase,
                eSearchInWhichDbsMappage.OnlyVisibleMap,
            }, new List<string> { AppResources.TextAll, AppResources.DatabasesText, Resources7.r0988, AppResources.CurrentMap });
        }

        public Control GetFindAreaControl()
        {
            // Labels run map detail, cursor, location and world, lining up with the four region
            // values in order.
            return new EnumSettingGroupboxControl<eSearchRegion>(Resources7.r0989, this, Resources7.r0990, new List<eSearchRegion>
            {
                eSearchRegion.MapCircleLimitWithin,
                eSearchRegion.CursorDistance,
                eSearchRegion.LocationDistance,
                eSearchRegion.Unlimited
            }, new List<string> { AppResources.FindAreaMapdetail, AppResources.FindAreaCursor, AppResources.FindAreaLocation, AppResources.FindAreaWorld});
        }
    }
}
