// Part of the headless stand-in for the Eto.Forms macOS platform (see Platform.cs): the handler behind every Eto
// widget. It keeps the property values set on it and answers defaults otherwise (an empty list, a finished task, a
// handler for a handler-typed value); it raises no event by itself but a grid's selection change and a control's
// value change. Only showing windows and dialogs, message boxes, file dialogs and the application's run loop do
// something (they hand on to the Platform); a bitmap made with a size and pixel format keeps pixel memory of them,
// which Lock() hands out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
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
                // As Eto's platforms do, a control raises its value-changed event when its value is set.
                if (name == "set_Value" && changed && _values.GetValueOrDefault("Widget") is Control control)
                {
                    var callback = ((ICallbackSource)control).Callback;
                    callback.GetType().GetInterfaces().Select(i => i.GetMethod("OnValueChanged")).FirstOrDefault(m => m != null)
                        ?.Invoke(callback, new object[] { control, EventArgs.Empty });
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
                case "Create" when this is Eto.Drawing.Bitmap.IHandler && args.Length == 3 && args[2] is Eto.Drawing.PixelFormat format:
                    int bits = format == Eto.Drawing.PixelFormat.Format24bppRgb ? 24 : 32;
                    int scan = ((int)args[0] * bits / 8 + 3) & ~3;   // rows padded to 4 bytes, as OpenGL reads them
                    _values["Size"] = new Eto.Drawing.Size((int)args[0], (int)args[1]);
                    _values["Pixels"] = (bits, scan, GC.AllocateArray<byte>(scan * (int)args[1], pinned: true));
                    return null;
                case "Lock" when _values.GetValueOrDefault("Pixels") is ValueTuple<int, int, byte[]> pixels:
                    return new Pixels((Eto.Drawing.Image)widget, Marshal.UnsafeAddrOfPinnedArrayElement(pixels.Item3, 0), pixels.Item2, pixels.Item1);
            }
            // Controls and items are enabled and visible until set otherwise.
            var result = name == "get_Enabled" || name == "get_Visible" ? true : Default(method.ReturnType);
            if (name.StartsWith("get_") && args.Length == 0 && result != null && !method.ReturnType.IsValueType)
            {
                _values[name.Substring(4)] = result;
            }
            return result;
        }

        // The locked pixels of a bitmap, stored as the colour's ARGB value (little endian: B, G, R, A).
        sealed class Pixels : Eto.Drawing.BitmapData
        {
            public Pixels(Eto.Drawing.Image image, IntPtr data, int scanwidth, int bits) : base(image, data, scanwidth, bits, null, false) { }
            public override int TranslateArgbToData(int argb) => argb;
            public override int TranslateDataToArgb(int bitmapData) => bitmapData;
            public override Eto.Drawing.Color GetPixel(int x, int y)
            {
                var p = Data + y * ScanWidth + x * BytesPerPixel;
                return Eto.Drawing.Color.FromArgb(TranslateDataToArgb(BytesPerPixel == 4 ? Marshal.ReadInt32(p)
                    : Marshal.ReadByte(p) | Marshal.ReadByte(p, 1) << 8 | Marshal.ReadByte(p, 2) << 16 | 255 << 24));
            }
            public override void SetPixel(int x, int y, Eto.Drawing.Color color)
            {
                int argb = TranslateArgbToData(color.ToArgb());
                for (int i = 0; i < BytesPerPixel; i++)
                    Marshal.WriteByte(Data + y * ScanWidth + x * BytesPerPixel, i, (byte)(argb >> 8 * i));
            }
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
