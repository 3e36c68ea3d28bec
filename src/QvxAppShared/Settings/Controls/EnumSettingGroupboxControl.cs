using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace QvxAppShared.Settings.Controls
{
    /// <summary>
    /// The constructor of the enum group box (the class is declared in Settings.cs): a titled group with a hint and
    /// one button per value that edits the settings object's property of type T; each pick is written at once.
    /// </summary>
    partial class EnumSettingGroupboxControl<T>
    {
        public EnumSettingGroupboxControl(string label, object settingsclass, string hint, List<T> values, List<string> labels)
        {
            var prop = settingsclass.GetType().GetProperties().First(p => p.PropertyType == typeof(T));
            var picker = new OptionPicker<T>(hint, 0, 0) { ValueLabels = labels, Values = values };
            picker.SelectedItem = (T)prop.GetValue(settingsclass);
            picker.OnNewValue += (v) =>
            {
                prop.SetValue(settingsclass, v);
                ValueChangedAction?.Invoke(this, v);
            };
            Text = label;
            Content = picker;
        }
    }
}
