using System;
using Eto.Forms;
using Eto.Drawing;

namespace QvxAppShared.UI
{
    /// <summary>
    /// The layout helpers that callers use under other names than StandardLayouts.cs gives them, and the settings
    /// pages' layouts.
    /// </summary>
    public partial class StandardLayouts
    {
        public static StackLayout Spacy(params object[] items) => VerticalLayout(items);

        public static StackLayout Stack(params object[] items) => HorizontalLayout(items);

        public static TableLayout Rows(params object[] rows) => TableLayoutRows(rows);

        public static Label Label(string text) => CenteredLabel(text);

        /// <summary>
        /// The setting controls one below the other.
        /// </summary>
        public static StackLayout getDynamicTable(params Control[] controls) => VerticalLayout(controls);

        /// <summary>
        /// The controls one below the other on the given background, the last row taking the free height.
        /// </summary>
        public static TableLayout ControlswithLogoTopStretching(Control[] controls, Color? background = null)
        {
            var l = TableLayoutRows(controls);
            l.Rows.Add(null);
            if (background != null)
            {
                l.BackgroundColor = background.Value;
            }
            return l;
        }

        /// <summary>
        /// One control on the given background with the given padding, its row taking the free height.
        /// </summary>
        public static TableLayout Control_with_Logo_on_Top(Control control, Padding padding, Color background)
        {
            var l = TableLayoutRows(control, padding);
            l.Rows.Add(null);
            l.BackgroundColor = background;
            return l;
        }
    }
}
