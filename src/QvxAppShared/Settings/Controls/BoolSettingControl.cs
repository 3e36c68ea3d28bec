using System;
using Eto.Forms;

namespace QvxAppShared.Settings.Controls
{
    /// <summary>
    /// Check box that edits a bool property of a settings object, found by its name; each change is written at once.
    /// </summary>
    public class BoolSettingControl : CheckBox, ISettingsControl
    {
        public BoolSettingControl(string label, object settingsclass, string settingelement)
        {
            var prop = settingsclass.GetType().GetProperty(settingelement);
            Text = label;
            Checked = (bool)prop.GetValue(settingsclass);
            CheckedChanged += (s, e) =>
            {
                bool value = Checked == true;
                prop.SetValue(settingsclass, value);
                ValueChangedAction?.Invoke(this, value);
            };
        }

        public Action<ISettingsControl, object> ValueChangedAction { private get; set; }
    }
}
