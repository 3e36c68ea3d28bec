using System;

namespace QvxAppShared.Settings.Controls
{
    /// <summary>
    /// A control that edits one setting, as 006_Pe/src/Pe/Pe.cs declares it. Pe.cs cannot join the build yet (it
    /// names some thirty types of other parts), so this file carries the declaration until then; when Pe.cs joins,
    /// this file leaves the build.
    /// </summary>
    public interface ISettingsControl
    {
        Action<ISettingsControl, object> ValueChangedAction { set; }
    }
}
