using System;
using Eto.Drawing;
using Eto.Forms;
using LanraVia;

namespace QvxAppShared.UI
{
    /// <summary>
    /// Progress of a job: its text, a progress bar and, when asked, the percentage and a cancel button. ReportProgress
    /// answers false once cancel was pressed, so the job can stop; with hideWhenDone the control hides when the job
    /// reports its end.
    /// </summary>
    public class ReportProgressControl : StackLayout
    {
        readonly Label _text = new Label();
        readonly ProgressBar _bar = new ProgressBar { MinValue = 0, MaxValue = 100 };
        readonly bool _hideWhenDone;
        readonly bool _showPercent;
        bool _cancelled;

        public ReportProgressControl(bool cancelButton, bool hideWhenDone, bool showPercent)
        {
            _hideWhenDone = hideWhenDone;
            _showPercent = showPercent;
            Orientation = Orientation.Vertical;
            Spacing = 3;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Items.Add(_text);
            Items.Add(_bar);
            if (cancelButton)
            {
                var cancel = new Button { Text = LanraVia.Localization.AppResources.DialogCancel };
                cancel.Click += (s, e) => _cancelled = true;
                Items.Add(cancel);
            }
        }

        public bool ReportProgress(string text, eReportStatus status, int percent = 0)
        {
            Application.Instance.Invoke(() =>
            {
                bool running = ProgressStates.IsRunning(status);
                _text.Text = _showPercent && running ? text + " " + percent + "%" : text;
                _text.TextColor = ProgressStates.IsError(status) ? Colors.Orange : SystemColors.ControlText;
                _bar.Value = running ? Math.Max(0, Math.Min(100, percent)) : 100;
                if (_hideWhenDone)
                {
                    Visible = running;
                }
            });
            return !_cancelled;
        }
    }
}
