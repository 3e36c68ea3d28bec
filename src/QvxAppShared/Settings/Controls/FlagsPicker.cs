/*
 * Edits a flags enum value as a column of check boxes, one per flag in Values, each tested bit by
 * bit against the current value. Value and Values may be set in either order: Values builds its
 * boxes from the stored value, and Value re-ticks whatever boxes already exist.
 */
using System;
using System.Collections.Generic;
using Eto.Forms;

namespace QvxAppShared.Settings.Controls
{
    /// <summary>
    /// A label and one check box per flag of Values; Value is the flags checked. Checking or unchecking a box sets or
    /// clears its flag and raises OnNewValue with the new Value.
    /// </summary>
    public class FlagsPicker<T> : StackLayout where T : struct, IConvertible
    {
        readonly StackLayout _boxes = new StackLayout { Orientation = Orientation.Vertical, Spacing = 3 };
        List<T> _values = new List<T>();
        T _value;

        public FlagsPicker(string label, int fontsize, int height)
        {
            Orientation = Orientation.Vertical;
            Spacing = 3;
            if (!string.IsNullOrEmpty(label))
            {
                Items.Add(new Label { Text = label });
            }
            Items.Add(_boxes);
        }

        public event Action<T> OnNewValue;

        public List<T> Values
        {
            get => _values;
            set
            {
                _values = value;
                _boxes.Items.Clear();
                foreach (var flag in value)
                {
                    // A flag is checked only when all of its bits are set. With value 5, flag 4 is
                    // checked and flag 2 is not; a flag of 3 would need both bit 1 and bit 2.
                    long bits = Convert.ToInt64(flag);
                    var box = new CheckBox { Text = flag.ToString(), Checked = (Convert.ToInt64(_value) & bits) == bits };
                    box.CheckedChanged += (s, e) =>
                    {
                        long v = Convert.ToInt64(_value);
                        // Unchecking clears just this flag's bits from the current value, so 5 &
                        // ~4 gives 1. A flag whose value is zero changes nothing.
                        v = box.Checked == true ? v | bits : v & ~bits;
                        _value = (T)Enum.ToObject(typeof(T), v);
                        OnNewValue?.Invoke(_value);
                    };
                    _boxes.Items.Add(box);
                }
            }
        }

        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                long v = Convert.ToInt64(value);
                for (int i = 0; i < _boxes.Items.Count; i++)
                {
                    long bits = Convert.ToInt64(_values[i]);
                    ((CheckBox)_boxes.Items[i].Control).Checked = (v & bits) == bits;
                }
            }
        }
    }
}
