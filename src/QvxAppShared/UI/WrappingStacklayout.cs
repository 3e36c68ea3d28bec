/*
 * Builds a vertical stack of horizontal rows, adding each control to the current row and starting
 * a new row when it fills. Items lists the added controls in order.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;



namespace QvxAppShared.UI
{
    /// <summary>
    /// Panel that places added controls into horizontal rows of at most _controlsPerLine each.
    /// </summary>
    public class WrappingStacklayout:Panel
    {
        #region Members
        private Int32 _controlsPerLine = 5;
        private StackLayout _layout = new StackLayout { Orientation = Orientation.Vertical, Padding = 0, Spacing = 6 };
        private StackLayout _row;
        #endregion Members

        #region Properties
        public List<Control> Items { get; set; } = new List<Control>();
        #endregion Properties

        public WrappingStacklayout() { Content = _layout; }

        #region Methods
        public void Add(Control control)
        {
            // A null row means nothing has been added yet or the layout was just cleared. With
            // five per line, the sixth control opens a second row.
            if (_row == null || _row.Items.Count == _controlsPerLine)
            {
                _row = new StackLayout{ Orientation = Orientation.Horizontal, Padding = 0, Spacing = 6 };
                _layout.Items.Add(_row);
            }
            _row.Items.Add(control);
            Items.Add(control);
        }

        public void ClearItems()
        {
            Items.Clear();
            _layout.Items.Clear();
            // Resetting _row makes the next Add start a fresh row.
            _row = null;
        }
        #endregion Methods
    }
}
