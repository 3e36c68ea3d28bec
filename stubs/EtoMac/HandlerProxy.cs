// Part of the headless stand-in for the Eto.Forms macOS platform (see Platform.cs): the handler behind every Eto
// widget. It keeps the property values set on it and answers defaults otherwise (an empty list, a finished task, a
// handler for a handler-typed value); it raises no event by itself but a grid's selection change. Only showing windows and dialogs, message boxes,
// file dialogs and the application's run loop do something (they hand on to the Platform).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Eto.Forms;

namespace Eto.Mac
{
    public class HandlerProxy : DispatchProxy
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        Platform _platform;

        internal static object Create(Type type, Platform platform)
        {
            var proxy = DispatchProxy.Create(type, typeof(HandlerProxy));
            ((HandlerProxy)proxy)._platform = platform;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var name = method.Name;
            if (name.StartsWith("set_") && args.Length == 1)
            {
                var changed = !Equals(_values.GetValueOrDefault(name.Substring(4)), args[0]);
                _values[name.Substring(4)] = args[0];
                // As Eto's platforms do, a grid raises its selection-changed event when the program sets its selected item.
                if (name == "set_SelectedItem" && changed && _values.GetValueOrDefault("Widget") is Grid grid)
                {
                    ((Grid.ICallback)((ICallbackSource)grid).Callback).OnSelectionChanged(grid, EventArgs.Empty);
                }
                // Form.Show on a form shown before only sets Visible: it is shown (printed) again.
                if (name == "set_Visible" && args[0] is true && _values.GetValueOrDefault("Widget") is Form form && form.Loaded)
                {
                    _platform.Shown(form, "window");
                }
                return null;
            }
            if (name.StartsWith("get_") && args.Length == 0 && _values.TryGetValue(name.Substring(4), out var value))
            {
                return value;
            }
            var widget = _values.TryGetValue("Widget", out var w) ? w as Widget : null;
            switch (name)
            {
                case "Run" when widget is Application app:
                    _platform.Run(app);
                    return null;
                case "Invoke" when args.Length == 1 && args[0] is Action action:
                    action();
                    return null;
                case "AsyncInvoke" when args.Length == 1 && args[0] is Action action:
                    _platform.Post(action);
                    return null;
                case "Show" when widget is Window window:
                    _platform.Shown(window, "window");
                    return null;
                case "ShowModal" when widget is Dialog:
                case "ShowModalAsync" when widget is Dialog:
                    _platform.Shown((Window)widget, "dialog");
                    return name == "ShowModal" ? null : Task.CompletedTask;
                case "ShowDialog" when this is MessageBox.IHandler box:
                    return _platform.ShowMessage(box);
                case "ShowDialog":
                    // A file dialog answers with the file name preset on it, in its preset folder (a Uri) as a real dialog
                    // does, or with the preset "folder" itself when no name is preset; a folder dialog with its folder.
                    var preset = _values.GetValueOrDefault("FileName") as string;
                    if (_values.GetValueOrDefault("Directory") is Uri folder)
                    {
                        preset = string.IsNullOrEmpty(preset) ? folder.LocalPath : System.IO.Path.Combine(folder.LocalPath, preset);
                        _values["FileName"] = preset;
                    }
                    return _platform.ShowCommonDialog(widget, preset ?? _values.GetValueOrDefault("Directory") as string);
                case "get_Filenames" when _values.TryGetValue("FileName", out var single) && single != null:
                    return new[] { (string)single };
            }
            // Controls and items are enabled and visible until set otherwise.
            var result = name == "get_Enabled" || name == "get_Visible" ? true : Default(method.ReturnType);
            if (name.StartsWith("get_") && args.Length == 0 && result != null && !method.ReturnType.IsValueType)
            {
                _values[name.Substring(4)] = result;
            }
            return result;
        }

        object Default(Type type)
        {
            if (type == typeof(void) || type == typeof(string))
            {
                return null;
            }
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (type == typeof(Task))
            {
                return Task.CompletedTask;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            {
                var arg = type.GetGenericArguments()[0];
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(arg)
                    .Invoke(null, new[] { arg.IsValueType ? Activator.CreateInstance(arg) : null });
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsInterface && type.IsGenericType)
            {
                var list = typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]);
                return type.IsAssignableFrom(list) ? Activator.CreateInstance(list) : null;
            }
            if (type.IsInterface && type.Assembly == typeof(Widget).Assembly)
            {
                return Create(type, _platform);
            }
            return null;
        }
    }
}
