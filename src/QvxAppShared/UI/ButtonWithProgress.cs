using System;
using Eto.Drawing;
using Eto.Forms;
using LanraVia;

namespace QvxAppShared.UI
{
    /// <summary>
    /// A button with a status text (beside it or below) and, when asked, a progress bar. While a job it starts
    /// reports running, the button is disabled; when the job reports its end the button is enabled again and the
    /// text shows the result (orange for an error).
    /// </summary>
    public class ButtonWithProgress : Panel
    {
        readonly Button _button;
        readonly Label _status = new Label { VerticalAlignment = VerticalAlignment.Center };
        readonly ProgressBar _bar;

        public ButtonWithProgress(string text, int width = 0, bool statusBeside = false, bool progressBar = false)
        {
            _button = new Button { Text = text };
            if (width > 0) _button.Width = width;
            _button.Click += (s, e) => Click?.Invoke(this, e);
            var l = new StackLayout
            {
                Orientation = statusBeside ? Orientation.Horizontal : Orientation.Vertical,
                Spacing = 6,
                Items = { _button, _status },
            };
            if (progressBar)
            {
                _bar = new ProgressBar { MinValue = 0, MaxValue = 100, Visible = false };
                l.Items.Add(_bar);
            }
            Content = l;
        }

        public event EventHandler<EventArgs> Click;

        public bool ReportProgress(string text, eReportStatus status, int percent = 0)
        {
            Application.Instance.Invoke(() =>
            {
                bool running = ProgressStates.IsRunning(status);
                _button.Enabled = !running;
                _status.Text = text;
                _status.TextColor = ProgressStates.IsError(status) ? Colors.Orange : SystemColors.ControlText;
                if (_bar != null)
                {
                    _bar.Visible = running;
                    _bar.Value = Math.Max(0, Math.Min(100, percent));
                }
            });
            return true;
        }
    }
}
