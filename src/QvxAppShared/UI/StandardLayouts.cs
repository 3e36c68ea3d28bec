/*
 * Factory methods that build Eto layouts, labels and panels with shared padding, spacing and gray
 * backgrounds. TableLayoutRows, VerticalLayout and HorizontalLayout take loosely typed params
 * arrays. Each argument is treated as either content or a setting, depending on its runtime type,
 * and the two stack layouts share this dispatch through AddItems.
 */
using System;
using Eto.Forms;
using Eto.Drawing;

namespace QvxAppShared.UI
{
    public partial class StandardLayouts
    {
        /// <summary>
        /// TableLayout with standard margins/spacing
        /// </summary>
        /// <returns></returns>
        public static TableLayout GrayTableLayout()
        {
            // A light gray (grayscale 0.85) with 3 pixels of padding and no gap between cells.
            return new TableLayout() { Padding = new Padding(3), Spacing = new Size(0, 0), BackgroundColor = Color.FromGrayscale(0.85f) };
        }

        public static TableLayout TitleLayout(string title)
        {
            var lbl = new Label() { Text = title, VerticalAlignment = VerticalAlignment.Center };
            var l = new TableLayout()
            {
                Padding = new Padding(15),
                BackgroundColor = Color.FromGrayscale(1)
            };
            // ScaleHeight false keeps the title row at its natural height instead of stretching
            // it.
            l.Rows.Add(new TableRow(lbl) { ScaleHeight = false });
            return l;
        }

        public static Control HorizontalNoSpacing(Control control)
        {
            // The 0 is an int, which AddItems reads as Spacing rather than content, so the result
            // holds only the given control with spacing 0.
            return StandardLayouts.HorizontalLayout(control,0);
        }

        /// <summary>
        /// TableLayout with defined rows and standard spacing (control values allowed in params)
        /// </summary>
        /// <returns></returns>
        public static TableLayout TableLayoutRows(params object[] rows)
        {
            TableLayout l = new TableLayout() { Padding = 6, Spacing = new Size(3, 3) };
            foreach (var o in rows)
            {
                // A Size or Padding argument replaces the defaults (spacing 3,3 and padding 6)
                // wherever it appears in the list. Any argument that is neither a TableRow nor a
                // setting is added through "as Control".
                if (o == null)
                    l.Rows.Add(null);
                else if (o is TableRow)
                    l.Rows.Add(o as TableRow);
                else if (o is Size)
                    l.Spacing = (Size)o;
                else if (o is Padding)
                    l.Padding = (Padding)o;
                else
                    l.Rows.Add(o as Control);
            }
            return l;
        }

        /// <summary>
        /// Standard label for adding it to a HorizontalLayout/TableLayout
        /// </summary>
        /// <returns></returns>
        public static Label CenteredLabel(string text)
        {
            return new Label() { Text = text, VerticalAlignment = VerticalAlignment.Center };
        }

        public static Label FixedHeightLabel(string text)
        {
            // The fixed height of 31 lines this label up with rows of input controls.
            return new Label() { Text = text, VerticalAlignment = VerticalAlignment.Center, Height = 31 };
        }
        /// <summary>
        /// Gray titled Panel
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static Panel GrayTitlePanel(string title)
        {
            // The title is shown upper-cased.
            var lbl = new Label() { Text = title.ToUpper() };
            return new Panel()
            {
                Padding = 6,
                BackgroundColor = Color.FromGrayscale(0.85f),
                Content = lbl
            };
        }

        /// <summary>
        /// Standard StackLayout for adding it to a HorizontalLayout/TableLayout (control values allowed in params)
        /// </summary>
        /// <returns></returns>
        public static StackLayout VerticalLayout(params object[] items)
        {
            StackLayout l = new StackLayout() { Padding = 6, Spacing = 6, Orientation = Orientation.Vertical };
            AddItems(l, items);
            return l;
        }

        public static StackLayoutItem CenteredItem(Control control)
        {
            // The control is centered vertically, and false keeps it from expanding.
            return new StackLayoutItem(control, VerticalAlignment.Center, false);
        }

        /// <summary>
        /// Standard HorizontalLayout (control values allowed in params)
        /// </summary>
        /// <returns></returns>
        public static StackLayout HorizontalLayout(params object[] items)
        {
            StackLayout l = new StackLayout() { Padding = 0, Spacing = 6, Orientation = Orientation.Horizontal, VerticalContentAlignment = VerticalAlignment.Center };
            AddItems(l, items);
            return l;
        }
        /// <summary>
        /// A null items array adds nothing.
        /// </summary>
        private static void AddItems(StackLayout l, params object[] items)
        {
            if (items != null)
            {
                foreach (var o in items)
                {
                    // Null adds an expanding spacer, so HorizontalLayout(label, null, button)
                    // pushes the button to the far end. An int sets Spacing and a float sets a
                    // gray background. A double literal such as 0.85 matches no branch and is
                    // silently ignored, so it must be written 0.85f. StackLayoutItem is tested
                    // before Control, and any unlisted type is skipped.
                    if (o == null)
                        l.Items.Add(new StackLayoutItem() { Expand = true });
                    else if (o is VerticalAlignment)
                        l.VerticalContentAlignment = (VerticalAlignment)o;
                    else if (o is HorizontalAlignment)
                        l.HorizontalContentAlignment = (HorizontalAlignment)o;
                    else if (o is int)
                        l.Spacing = (int)o;
                    else if (o is Padding)
                        l.Padding = (Padding)o;
                    else if (o is StackLayoutItem)
                        l.Items.Add(o as StackLayoutItem);
                    else if (o is Control)
                        l.Items.Add(o as Control);
                    else if (o is float)
                        l.BackgroundColor = Color.FromGrayscale((float)o);
                }
            }
        }
    }
}
