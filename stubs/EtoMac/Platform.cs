// Stand-in for the Eto.Forms macOS platform (Eto.Mac.Platform), which no registry serves: a headless platform.
// Every Eto handler interface gets a HandlerProxy that keeps the values set on it. The platform prints each window
// and dialog it shows (title, menu, tool bar and the texts of its controls; its Shown event is raised) to stdout,
// answers message boxes with their default button, returns the file name preset on a file dialog as OK (an open
// dialog preset with a folder only or a file that is gone cancels), and after the main window shows it clicks the menu
// items, tool items, buttons and tree rows named in QVX_CLICK (comma-separated, in order; a name may also be clicked
// in a window or dialog that an earlier click opened; a disabled one is reported, not clicked). Each click's async
// handlers run to their end on the loop before the next click; then Application.Run returns. A modal dialog returns
// only once the async work begun by its Shown handlers and its clicks has ended, as when a user closes it then.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Eto.Forms;

namespace Eto.Mac
{
    public class Platform : Eto.Platform
    {
        readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
        readonly SemaphoreSlim _posted = new SemaphoreSlim(0);
        readonly List<string> _clicks;
        int _operations;

        public Platform()
        {
            // A process may run the program more than once (the tests do).
            AllowReinitialize = true;
            _clicks = (Environment.GetEnvironmentVariable("QVX_CLICK") ?? "")
                .Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
            foreach (var type in typeof(Eto.Platform).Assembly.GetExportedTypes())
            {
                if (type.IsInterface && !type.IsGenericType && type.Name.EndsWith("Handler"))
                {
                    var t = type;
                    Add(t, () => HandlerProxy.Create(t, this));
                }
            }
        }

        public override string ID => "Headless";

        public override bool IsDesktop => true;

        // Application.IHandler.Run: initialise (the main window shows), do the clicks, run what was posted and
        // what the async handlers still do, return.
        internal void Run(Application app)
        {
            var outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new LoopContext(this));
            try
            {
                ((Application.ICallback)((ICallbackSource)app).Callback).OnInitialized(app, EventArgs.Empty);
                Pump(0);
                if (app.MainForm != null)
                {
                    ClickIn(app.MainForm);
                }
                foreach (var name in _clicks)
                {
                    Console.Error.WriteLine("QVX_CLICK: not found: " + name);
                }
                _clicks.Clear();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(outer);
            }
        }

        internal void Post(Action action)
        {
            _queue.Enqueue(action);
            _posted.Release();
        }

        // Runs posted work until the async operations (async void handlers) begun since `pending` have ended.
        void Pump(int pending)
        {
            while (true)
            {
                while (_queue.TryDequeue(out var action))
                {
                    action();
                }
                if (Volatile.Read(ref _operations) <= pending)
                {
                    return;
                }
                _posted.Wait();
            }
        }

        // The loop's synchronisation context: continuations come back to the loop, async void handlers are counted.
        class LoopContext : SynchronizationContext
        {
            readonly Platform _platform;

            public LoopContext(Platform platform) => _platform = platform;

            public override void Post(SendOrPostCallback d, object state) => _platform.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => d(state);

            public override SynchronizationContext CreateCopy() => this;

            public override void OperationStarted() => Interlocked.Increment(ref _platform._operations);

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref _platform._operations);
                _platform._posted.Release();
            }
        }

        // Form.Show, Dialog.ShowModal(Async)
        internal void Shown(Window window, string kind)
        {
            int pending = Volatile.Read(ref _operations);
            Console.WriteLine(kind + ": " + window.Title);
            if (window.Menu != null)
            {
                PrintItems(window.Menu.Items, "  menu: ");
            }
            if (window.ToolBar != null)
            {
                foreach (var item in window.ToolBar.Items)
                {
                    Console.WriteLine("  tool: " + item.Text?.Replace("&", ""));
                }
            }
            PrintControls(window.Content, "  ");
            ((Control.ICallback)((ICallbackSource)window).Callback).OnShown(window, EventArgs.Empty);
            if (window != Application.Instance?.MainForm)
            {
                ClickIn(window);
            }
            if (kind == "dialog")
            {
                Pump(pending);
            }
        }

        internal DialogResult ShowMessage(MessageBox.IHandler box)
        {
            Console.WriteLine("message: " + box.Caption + ": " + box.Text);
            switch (box.Buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return box.DefaultButton == MessageBoxDefaultButton.Cancel ? DialogResult.Cancel : DialogResult.Ok;
                case MessageBoxButtons.YesNo:
                    return box.DefaultButton == MessageBoxDefaultButton.No ? DialogResult.No : DialogResult.Yes;
                case MessageBoxButtons.YesNoCancel:
                    return box.DefaultButton == MessageBoxDefaultButton.No ? DialogResult.No
                        : box.DefaultButton == MessageBoxDefaultButton.Cancel ? DialogResult.Cancel : DialogResult.Yes;
                default:
                    return DialogResult.Ok;
            }
        }

        // CommonDialog.ShowDialog: a preset file name (or folder) is the answer; none, or where a file is to be opened
        // a folder or a file that does not exist, is Cancel.
        internal DialogResult ShowCommonDialog(Widget dialog, string preset)
        {
            Console.WriteLine("dialog: " + dialog.GetType().Name + ": " + preset);
            return string.IsNullOrEmpty(preset) || dialog is OpenFileDialog && !System.IO.File.Exists(preset) ? DialogResult.Cancel : DialogResult.Ok;
        }

        static void PrintItems(IEnumerable<MenuItem> items, string prefix)
        {
            foreach (var item in items)
            {
                var text = item.Text?.Replace("&", "");
                Console.WriteLine(prefix + text);
                if (item is ISubmenu sub)
                {
                    PrintItems(sub.Items, prefix + text + " > ");
                }
            }
        }

        static void PrintControls(Control control, string indent)
        {
            if (control == null)
            {
                return;
            }
            var text = control.GetType().GetProperty("Text", typeof(string))?.GetValue(control) as string;
            if (!string.IsNullOrEmpty(text))
            {
                Console.WriteLine(indent + control.GetType().Name + ": " + text);
            }
            if (control is Container container)
            {
                foreach (var child in container.Controls)
                {
                    PrintControls(child, indent);
                }
            }
        }

        // Clicks the next names of QVX_CLICK while they are found in this window.
        void ClickIn(Window window)
        {
            while (_clicks.Count > 0)
            {
                var click = Find(window, _clicks[0]);
                if (click == null)
                {
                    return;
                }
                var name = _clicks[0];
                _clicks.RemoveAt(0);
                // A disabled item or button can't be clicked: it is reported as a name not found is, and the next one
                // is clicked.
                if (click == Disabled)
                {
                    Console.Error.WriteLine("QVX_CLICK: disabled: " + name);
                    continue;
                }
                Console.WriteLine("click: " + name);
                int pending = Volatile.Read(ref _operations);
                click();
                Pump(pending);
            }
        }

        static bool Named(string text, string name) => text != null && text.Replace("&", "") == name;

        static readonly Action Disabled = () => { };

        static Action Find(Window window, string name)
        {
            var menu = FindItem(window.Menu?.Items ?? Enumerable.Empty<MenuItem>(), name);
            if (menu != null)
            {
                return menu.Enabled ? menu.PerformClick : Disabled;
            }
            var tool = window.ToolBar?.Items.FirstOrDefault(i => Named(i.Text, name));
            if (tool != null)
            {
                return tool.Enabled ? () => tool.OnClick(EventArgs.Empty) : Disabled;
            }
            var button = (window.Content as Container)?.Children.OfType<Button>().FirstOrDefault(b => Named(b.Text, name))
                ?? (window.Content as Button);
            if (button != null && Named(button.Text, name))
            {
                return button.Enabled ? button.PerformClick : Disabled;
            }
            // A row of a tree (by its first value) is selected as a click does; rows are opened as a user opens them to find it.
            foreach (var tree in (window.Content as Container)?.Children.OfType<TreeGridView>() ?? Enumerable.Empty<TreeGridView>())
            {
                var row = FindRow(tree, tree.DataStore as IEnumerable<ITreeGridItem>, name);
                if (row != null)
                {
                    return () => tree.SelectedItem = row;
                }
            }
            return null;
        }

        static ITreeGridItem FindRow(TreeGridView tree, IEnumerable<ITreeGridItem> rows, string name)
        {
            foreach (var row in rows ?? Enumerable.Empty<ITreeGridItem>())
            {
                if (row is TreeGridItem item && Named(item.Values?.FirstOrDefault() as string, name))
                {
                    return row;
                }
                if (row is TreeGridItem node && node.Children.Count > 0)
                {
                    var expanded = node.Expanded;
                    if (!expanded)
                    {
                        ((TreeGridView.ICallback)((ICallbackSource)tree).Callback).OnExpanding(tree, new TreeGridViewItemCancelEventArgs(node));
                        node.Expanded = true;
                    }
                    var found = FindRow(tree, node.Children, name);
                    if (found != null)
                    {
                        return found;
                    }
                    node.Expanded = expanded;
                }
            }
            return null;
        }

        static MenuItem FindItem(IEnumerable<MenuItem> items, string name)
        {
            foreach (var item in items)
            {
                var found = Named(item.Text, name) ? item : item is ISubmenu sub ? FindItem(sub.Items, name) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
