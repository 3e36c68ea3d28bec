/*
 * Offers a one-of-many choice as a row of toggle buttons, and the enum group box uses it to edit a
 * settings property. The choice is kept in _selected and shown on the buttons by equality with
 * Values. Each click and each new Values list work out every button's state again from it.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;

namespace QvxAppShared.Settings.Controls
{
    /// <summary>
    /// A label and one toggle button per value (ValueLabels and Values pair by index); the button of SelectedItem is
    /// down. A click on another button selects its value and raises OnNewValue with it.
    /// </summary>
    public class OptionPicker<T> : StackLayout
    {
        readonly StackLayout _buttons = new StackLayout { Orientation = Orientation.Horizontal, Spacing = 3 };
        readonly int _fontsize;
        readonly int _height;
        List<T> _values = new List<T>();
        T _selected;

        public OptionPicker(string label, int fontsizebutton, int height)
        {
            _fontsize = fontsizebutton;
            _height = height;
            Orientation = Orientation.Vertical;
            Spacing = 3;
            if (!string.IsNullOrEmpty(label))
            {
                Items.Add(new Label { Text = label });
            }
            Items.Add(_buttons);
        }

        public event Action<T> OnNewValue;

        /// <summary>
        /// This is read only while Values is being set, so the labels must be assigned first. A
        /// value that has no label shows its own text instead.
        /// </summary>
        public List<string> ValueLabels { get; set; } = new List<string>();

        public List<T> Values
        {
            get => _values;
            set
            {
                _values = value;
                _buttons.Items.Clear();
                for (int i = 0; i < value.Count; i++)
                {
                    var v = value[i];
                    var b = new ToggleButton { Text = i < ValueLabels.Count ? ValueLabels[i] : Convert.ToString(v) };
                    if (_fontsize > 0) b.Font = new Font(SystemFont.Default, _fontsize);
                    if (_height > 0) b.Height = _height;
                    b.Click += (s, e) =>
                    {
                        // The event is raised on every click, also on the button that is already
                        // down, after the buttons have been updated.
                        SelectedItem = v;
                        OnNewValue?.Invoke(v);
                    };
                    _buttons.Items.Add(b);
                }
                // Applies the current selection to the new buttons. If it matches none of the
                // values, no button is down.
                SelectedItem = _selected;
            }
        }

        public T SelectedItem
        {
            get => _selected;
            set
            {
                _selected = value;
                for (int i = 0; i < _buttons.Items.Count; i++)
                {
                    ((ToggleButton)_buttons.Items[i].Control).Checked = EqualityComparer<T>.Default.Equals(_values[i], value);
                }
            }
        }
    }
}
