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
            Add(menu, string.Format(AppResources.XAppSettings, "navigation"), () => QvxApp.Settings.Navi.GetControl());
            return menu;
        }

        static void Add(ButtonMenuItem menu, string text, Func<Control> page)
        {
            var item = new ButtonMenuItem { Text = text };
            item.Click += (s, e) =>
            {
                var dialog = new DialogEx(text, text, page(), null);
                dialog.TakeLocation();
                dialog.ShowModal(QvxApp.MainWindow);
            };
            menu.Items.Add(item);
        }
    }
}
