/*
 * Holds user, dialog, explorer and general preferences as JSON-serialisable classes, and builds
 * Eto settings panels for them. Each GetControl or GetControllanguage method creates setting
 * controls that are bound to one of its class's properties by passing the property name as a
 * string. The picker controls below read that property through reflection when they are built.
 * Whenever the user picks a new value, they write it straight back and then call
 * ValueChangedAction. SettingsUser round-trips through JSON text, and Load falls back to Default
 * whenever that text cannot be used.
 */
using LanraVia;
using LanraVia.Localization;
using LanraVia.Db;
using static LanraVia.Geo.TrackProzessor;
using QvxAppShared.Settings.Controls;
using QvxAppShared.UI;
using System;
using System.Collections.Generic;
using System.Timers;
using Eto.Forms;
using Eto.Drawing;
using static LanraVia.Db.EnumsConsts;
using System.Reflection;
using static QvxAppShared.UI.Xplorer.ListColumns;
using QvxAppShared.UI.Xplorer.Dialogs;

namespace QvxAppShared.Settings
{
    /// <summary>
    /// connections and cloud keys of the user
    /// </summary>
    public class SettingsUser
    {
        /// <summary>
        /// Application version
        /// </summary>
        public string Version { get; } = HelperX.AppVersion;
        public List<Connection> Connections { get; set; }

        /// <summary>
        /// Keys can be null, for example on an instance from Default. That is why Save clears it
        /// with a null-conditional call.
        /// </summary>
        public Dictionary<string,string> Keys { get; set; }

        public bool SaveCloudCredentials { get; set; }

        public Control GetControl()
        {
            // The bound property is passed by name as a string, so renaming SaveCloudCredentials
            // means changing this string too.
            var saveurlinfocheckbox = new BoolSettingControl(
                AppResources.SettingsCloudKeepCredentials, this, "SaveCloudCredentials");
            var g = new GroupBox() 
            { Text = AppResources.UserSecrets,
                Content = StandardLayouts.ControlswithLogoTopStretching(new Control[] { saveurlinfocheckbox }) };
            return g;
        }

        /// <summary>
        /// Each access returns a new instance with an empty Connections list and a null Keys.
        /// </summary>
        internal static SettingsUser Default => new SettingsUser() { Connections = new List<Connection>() };

        /// <summary>
        /// Callers never get an exception or null from Load. A thrown deserialisation error and a
        /// null result both end in Default.
        /// </summary>
        internal static SettingsUser Load(string inifilecontent)
        {
            try
            {
                var jsonfile = HelperX.DeserialiseJsonString<SettingsUser>(inifilecontent);
                if (jsonfile != null) return jsonfile;
            }
            catch (Exception)
            {
            }

            //default settings
            return Default;
        }

        /// <summary>
        /// With secure set and SaveCloudCredentials false, Keys is cleared on this object itself
        /// before serialising. The keys are then also gone from memory, not just left out of the
        /// output.
        /// </summary>
        internal string Save(bool secure = false)
        {
            if (secure)
            {
                if (!SaveCloudCredentials)
                    Keys?.Clear();
            }
            var s = HelperX.SerialiseJsonString(this);
            return s;
        }
        /// <summary>
        /// Makes a copy by a JSON round trip. Save(false) is used so Keys survives the copy. If the
        /// serialised text cannot be read back, the copy is Default instead.
        /// </summary>
        public SettingsUser clone()
        {
            var s = Load(Save(false));
            return s;
        }
    }

    public class DialogSettings
    {
        public Dictionary<FileDialogPurpose, FileDialogChoice> FileChoices { get; set; } = new Dictionary<FileDialogPurpose, FileDialogChoice>();
        public Dictionary<string, int[]> PositionOnScreen { get; set; } = new Dictionary<string, int[]>();
        public Dictionary<string, bool> Expanded { get; set; } = new Dictionary<string, bool>();
        public ReduceMode TrackreduceMode { get; set; }
        public int TrackReducePoints { get; set; }
    }
    public class XPlorerSettings
    {
        public List<string> Connections { get; set; }
        public Dictionary<int,string> DefaultTablesUid { get; set; }
        public Dictionary<eDatatypes, List<Column>> ListDatatypeColumns { get; set; }
        public string TreeCurrentUid { get; set; }
        public double ListDetailsRelativePosition { get; set; }
        public double TreeListRelativePosition { get; set; }
        public bool ListTreeTextWrap { get; set; }
        public DateTime LastBackup { get; set; }
        public int BackupWarningDays { get; set; }
        public bool NoBackupWarning { get; set; }

        public Control GetControl()
        {
            // The closure captures restartmessage, so the restart notice appears only on the first
            // change in the control built by this call. Building the control again resets it.
            bool restartmessage = false;
            Action<object, object> restartaction = new Action<object, object>(
            (s,e)=> {
                if(!restartmessage)
                    Helper.DisplayMessageBox(
                        string.Format(AppResources.PleaseRestartAppSetting,"ListTreeTextWrap"), MessageBoxType.Information);
                restartmessage = true;
            });
            var textwrapping = new BoolSettingControl(
                AppResources.SettingsXplorerTextTreelWrapping, this, "ListTreeTextWrap");
            // Attached after construction, so building the control does not trigger it.
            textwrapping.ValueChangedAction = restartaction;
            var g = new GroupBox()
            {
                Text = AppResources.XPlorerSettings,
                Content = textwrapping
            };

            return g;
        }

    }

    public class GeneralSettings
    {
        public string Culture { get; set; }
        public bool UpdateCheckDevs { get; set; }
        public bool UpdateAutoCheck { get; set; }
        public bool SendBugReports { get; set; }

        public Control GetControllanguage()
        {
            // This is the same once-only restart notice as in XPlorerSettings, here naming the
            // whole application.
            bool restartmessage = false;
            Action<object, object> restartaction = new Action<object, object>(
            (s,e)=> {
                if(!restartmessage)
                    Helper.DisplayMessageBox(
                        string.Format(AppResources.PleaseRestartAppSetting,"application"), MessageBoxType.Information);
                restartmessage = true;
            });
            // The picker below gets fontsizebutton*2, which is 160, as its button font size, and
            // 120 as its height. It gets 0 as its label font size.
            int buttonheight = 120;
            int fontsizebutton = 80;

            // A null culture is turned into "" so that it matches the first value, labelled
            // "System", and the picker selects that entry.
            if (Culture == null) Culture = "";
            // Values and labels pair up by index: "" is System, "en" is English, "de" is German.
            // The final false stops restartaction from firing when the control is built.
            var language = new PickerSettingControl<string>(
            AppResources.UILanguage, this, "Culture",
            new List<string> { "", "en", "de" },
                new List<string> {
                    "System",
                    "English",
                    "German"
                    },0, fontsizebutton*2, buttonheight, restartaction, false
            );
            return StandardLayouts.Control_with_Logo_on_Top(language,new Padding(0),Colors.LightYellow);

        }

        /// <summary>
        /// The three checkboxes appear in array order, with the pre-release option before the
        /// automatic update check.
        /// </summary>
        public Control GetControl()
        {
            var checkboxcheckupdates = new BoolSettingControl(
                AppResources.EnableUpdateCheck, this, "UpdateAutoCheck");
            var checkboxupdatedev = new BoolSettingControl(
                AppResources.UpdatePreRelease, this, "UpdateCheckDevs");
            var sendbugreportsbox = new BoolSettingControl(
                AppResources.SendBugReportParameter, this, "SendBugReports");
            var g = new GroupBox()
            { 
                Text = string.Format(AppResources.XAppSettings,"application"),
                Content = StandardLayouts.ControlswithLogoTopStretching(
                    new Control[] { checkboxupdatedev, checkboxcheckupdates, sendbugreportsbox}, Colors.LightSteelBlue)
            };

            return g;
        }


    }
}

namespace QvxAppShared.Settings.Controls
{
    /// <summary>
    /// io flags enum checkbox, for settings
    /// does not change the original control value
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class FlagsSettingControl<T> : FlagsPicker<T> where T : struct, IConvertible
    {
        /// <summary>
        /// Reads the flags value from the property named settingelement, and the list of choices
        /// from the property named valuesname. A missing property makes GetProperty return null and
        /// the next call fail. A type mismatch makes the casts throw.
        /// </summary>
        public FlagsSettingControl(string label, object settingsclass, string settingelement, string valuesname) : base(label, 0, 0)
        {
            var optmanager = settingsclass;
            var prop = optmanager.GetType().GetProperty(settingelement);
            var value = prop.GetValue(settingsclass);
            Value = (T)value;
            var values = settingsclass.GetType().GetProperty(valuesname).GetValue(settingsclass);
            Values = (List<T>)values;
            // Each new value is stored before ValueChangedAction runs. The action receives null as
            // its first argument here.
            OnNewValue += (s) => {
                prop.SetValue(settingsclass, s);
                ValueChangedAction?.Invoke(null, s);
            };
        }

        /// <summary>
        /// The setter is public but the getter is private, so outside code can attach a handler but
        /// cannot read it back.
        /// </summary>
        public Action<ISettingsControl, object> ValueChangedAction { private get; set; }
    }

    /// <summary>
    /// option picker, for setting
    /// does not change the original control value
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class PickerSettingControl<T> : OptionPicker<T>, ISettingsControl
    {
        /// <summary>
        /// When firstaction is true, the action runs once during construction with the current
        /// property value. GeneralSettings passes false so the restart notice is not shown on open.
        /// </summary>
        public PickerSettingControl(string label, object settingsclass, string settingelement, List<T> values, List<string> labels,
            int fontsizelabel = 0, int fontsizebutton = 0, int height = 0,  Action<object,object> action = null, bool firstaction = true) : base(label,fontsizebutton,height)
        {
            var optmanager = settingsclass;
            var prop = optmanager.GetType().GetProperty(settingelement);
            var value = prop.GetValue(settingsclass);
            ValueLabels = labels;
            Values = values;
            // The cast to T throws if the property holds another type.
            SelectedItem = (T)value;
            ValueChangedAction = action;
            if(firstaction)
                ValueChangedAction?.Invoke(this, value);
            // The property is written before the action runs, so a handler that reads the settings
            // object already sees the new value.
            OnNewValue += (s) => {
                prop.SetValue(settingsclass, s);
                ValueChangedAction?.Invoke(this, s);
            };
        }

        public Action<ISettingsControl, object> ValueChangedAction { private get; set; }
    }
    /// <summary>
    /// Does the same binding as PickerSettingControl, but wraps an OptionPicker as its Content
    /// instead of deriving from it. It has no firstaction switch, so a supplied action always runs
    /// once at construction.
    /// </summary>
    class PickerSettingContro_Panel<T> : Panel, ISettingsControl
    {
        public PickerSettingContro_Panel(string label, object settingsclass, string settingelement, List<T> values, List<string> labels,
            int fontsizelabel = 0, int fontsizebutton = 0, int height = 0,  Action<object,object> action = null)
        {
            var optmanager = settingsclass;
            var prop = optmanager.GetType().GetProperty(settingelement);
            // Here the cast to T happens when the property is read, before any picker exists.
            var value = (T)prop.GetValue(settingsclass);

            var opicker = new OptionPicker<T>(label, fontsizebutton, height);
            opicker.ValueLabels = labels;
            opicker.Values = values;
            opicker.SelectedItem = value;

            ValueChangedAction = action;
            ValueChangedAction?.Invoke(this, value);
            opicker.OnNewValue += (s) => {
                prop.SetValue(settingsclass, s);
                ValueChangedAction?.Invoke(this, s);
            };
            Content = opicker;
        }

        public Action<ISettingsControl,object> ValueChangedAction { private get; set; }
    }
    /// <summary>
    /// get a radiobutton in a groupbox for an enum
    /// </summary>
    /// <typeparam name="T"></typeparam>
    partial class EnumSettingGroupboxControl<T> : GroupBox, ISettingsControl
    {
        /// <summary>
        /// Write-only from outside, like the ValueChangedAction of the other setting controls.
        /// </summary>
        public Action<ISettingsControl, object> ValueChangedAction { private get; set; }
    }

}
