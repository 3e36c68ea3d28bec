using System;
using Eto.Forms;

namespace QvxAppShared.UI
{
    /// <summary>
    /// A label and a text box in one row. OnNewValue gets the text after each change when live is set, else when the
    /// box loses the focus.
    /// </summary>
    public class LabelTextbox : StackLayout
    {
        readonly TextBox _box;

        public LabelTextbox(string label, string text, int labelwidth, int textwidth, bool readOnly = false, bool live = false)
        {
            var lbl = StandardLayouts.CenteredLabel(label);
            if (labelwidth > 0) lbl.Width = labelwidth;
            _box = new TextBox { Text = text, ReadOnly = readOnly };
            if (textwidth > 0) _box.Width = textwidth;
            if (live)
                _box.TextChanged += (s, e) => OnNewValue?.Invoke(_box.Text);
            else
                _box.LostFocus += (s, e) => OnNewValue?.Invoke(_box.Text);
            Orientation = Orientation.Horizontal;
            Spacing = 6;
            VerticalContentAlignment = VerticalAlignment.Center;
            Items.Add(lbl);
            Items.Add(_box);
        }

        public event Action<string> OnNewValue;

        public string Text
        {
            get => _box.Text;
            set => _box.Text = value;
        }

        public string Placeholder
        {
            get => _box.PlaceholderText;
            set => _box.PlaceholderText = value;
        }
    }
}
