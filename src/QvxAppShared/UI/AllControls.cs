using System;
using System.Collections.Generic;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI
{
    /// <summary>
    /// Several controls of one kind shown as tabs (e.g. the explorers): makes new ones, knows the active one, and
    /// loads and saves their settings.
    /// </summary>
    public class AllControls<T> where T : Control
    {
        /// <summary>The tabs holding the controls.</summary>
        public class Tabs : TabControl
        {
            /// <summary>Puts the control in a new tab at position (int.MaxValue: at the end) and shows it.</summary>
            public void Add(T control, int position)
            {
                var page = new TabPage { Content = control, Text = control.GetType().GetProperty("Title")?.GetValue(control) as string };
                Pages.Insert(Math.Min(position, Pages.Count), page);
                SelectedPage = page;
            }
        }

        readonly List<T> _controls = new List<T>();

        public Tabs ControlContainer { get; } = new Tabs();

        public bool IsEmpty => _controls.Count == 0;

        /// <summary>The control of the selected tab (the last made when none is selected).</summary>
        public T Active => ControlContainer.SelectedPage?.Content as T ?? (IsEmpty ? null : _controls[_controls.Count - 1]);

        public int IndexOf(T control) => _controls.IndexOf(control);

        /// <summary>Makes a new control (showing the item of uid when given) and loads its settings.</summary>
        public virtual T CreateNew(UID uid = null)
        {
            var control = (T)Activator.CreateInstance(typeof(T), uid);
            _controls.Add(control);
            LoadSettings(_controls.Count - 1, control);
            return control;
        }

        public virtual void LoadSettings(int idx, T control)
        {
        }

        public virtual void SaveSettings()
        {
        }
    }
}
