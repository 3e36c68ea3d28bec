using System;
using Eto.Forms;
using QvxAppShared.UI;

namespace QvxAppShared.Settings
{
    /// <summary>
    /// The map's elevation model (DEM) settings (QvxApp.Settings.Maps.Dem): whether the map's mesh follows the
    /// terrain and by how much heights are raised.
    /// </summary>
    public class DemSettings
    {
        public bool UseDem { get; set; } = true;
        public double HeightFactor { get; set; } = 1;

        /// <summary>The settings' controls; each change sets the value and calls changed(control, new value).</summary>
        public Control GetLayout(Action<object, object> changed)
        {
            var chkUse = new CheckBox { Text = "Terrain (elevation model)", Checked = UseDem };
            var numFactor = new NumericStepper { Increment = 0.5, MinValue = 0.5, MaxValue = 10, DecimalPlaces = 1, Value = HeightFactor };
            chkUse.CheckedChanged += (s, e) => { UseDem = chkUse.Checked == true; changed?.Invoke(chkUse, UseDem); };
            numFactor.ValueChanged += (s, e) => { HeightFactor = numFactor.Value; changed?.Invoke(numFactor, HeightFactor); };
            return new GroupBox { Text = "Elevation", Content = StandardLayouts.Spacy(chkUse, StandardLayouts.Stack(new Label { Text = "Height factor", Width = 150 }, numFactor), 3) };
        }
    }
}
