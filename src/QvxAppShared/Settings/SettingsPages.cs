/*
 * Builds the settings submenu. Each entry pairs a title with a factory for its page, and a click
 * builds a fresh page and shows it modally over the main window.
 */
using System;
using Eto.Forms;
using LanraVia.Localization;
using QvxAppShared.UI;

namespace QvxAppShared.Settings
{
    /// <summary>
    /// The main window's menu of the settings pages: each item shows one section's page (its GetControl) in a
    /// DialogEx; the page edits QvxApp.Settings directly.
    /// </summary>
    public static class SettingsPages
    {
        public static ButtonMenuItem CreateMenu(string title)
        {
            var menu = new ButtonMenuItem { Text = title };
            // The settings object is taken once, when the menu is built, and every page factory
            // edits this same object.
            var settings = QvxApp.Settings;
            Add(menu, string.Format(AppResources.XAppSettings, "application"), () => settings.General.GetControl());
            Add(menu, AppResources.UILanguage, () => settings.General.GetControllanguage());
            Add(menu, string.Format(AppResources.XAppSettings, "navigation"), () => settings.Navi.GetControl());
            // The search page stacks four separate SearchSettings controls in one vertical layout.
            Add(menu, string.Format(AppResources.XAppSettings, "search"), () => StandardLayouts.VerticalLayout(
                settings.Search.GetRadiusControl(), settings.Search.GetDbFlagsControl(),
                settings.Search.GetFindWhereControl(), settings.Search.GetFindAreaControl()));
            Add(menu, AppResources.XPlorerSettings, () => settings.XPlorer.GetControl());
            Add(menu, AppResources.UserSecrets, () => settings.User.GetControl());
            Add(menu, AppResources.MapSettingsGroup, () => new UI.DebugMapSettings().GetLayout());
            return menu;
        }

        static void Add(ButtonMenuItem menu, string text, Func<Control> page)
        {
            var item = new ButtonMenuItem { Text = text };
            item.Click += (s, e) =>
            {
                // page() runs at each click, so each opening gets a newly built control. The title
                // also serves as the header, and no help text is passed.
                var dialog = new DialogEx(text, text, page(), null);
                dialog.TakeLocation();
                dialog.ShowModal(QvxApp.MainWindow);
            };
            menu.Items.Add(item);
        }
    }
}
