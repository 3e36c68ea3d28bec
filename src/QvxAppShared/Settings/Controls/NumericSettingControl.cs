using System;
using System.Globalization;
using Eto.Drawing;
using Eto.Forms;

namespace QvxAppShared.Settings.Controls
{
    /// <summary>
    /// Label and text box that edit a property of a settings object, found by its name, as a value of type T (a
    /// number, or a string). Each text that reads as a T is written at once; one that does not turns the box orange
    /// and leaves the setting as it was.
    /// </summary>
    public class NumericSettingControl<T> : StackLayout, ISettingsControl
    {
        public NumericSettingControl(string label, object settingsclass, string settingelement, int fontsize = 0, int labelwidth = 0, int textwidth = 0, bool password = false)
        {
            var prop = settingsclass.GetType().GetProperty(settingelement);
            var lbl = new Label { Text = label, VerticalAlignment = VerticalAlignment.Center };
            if (labelwidth > 0) lbl.Width = labelwidth;
            TextControl box = password ? new PasswordBox() : new TextBox();
            if (textwidth > 0) box.Width = textwidth;
            if (fontsize > 0) box.Font = new Font(SystemFont.Default, fontsize);
            // A property named by a hidden string (mQO) is not found: the box then stays empty and disabled.
            box.Enabled = prop != null;
            box.Text = prop == null ? "" : Convert.ToString(prop.GetValue(settingsclass), CultureInfo.CurrentCulture);
            box.TextChanged += (s, e) =>
            {
                object value;
                try
                {
                    value = Convert.ChangeType(box.Text, typeof(T), CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    box.BackgroundColor = Colors.Orange;
                    return;
                }
                box.BackgroundColor = SystemColors.ControlBackground;
                prop.SetValue(settingsclass, value);
                ValueChangedAction?.Invoke(this, value);
            };
            Orientation = Orientation.Horizontal;
            Spacing = 6;
            VerticalContentAlignment = VerticalAlignment.Center;
            Items.Add(lbl);
            Items.Add(box);
        }

        public Action<ISettingsControl, object> ValueChangedAction { private get; set; }
    }
}
