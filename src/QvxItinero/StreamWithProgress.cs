/*
 * Reports how far a stream has been read by polling its position on a timer and sending a
 * percentage to a progress callback.
 */
using System;
using System.IO;
using System.Threading;
using LanraVia;

namespace QvxItinero {
    public class StreamWithProgress : IDisposable {
        private readonly Timer _timer;
        private readonly ReportProgressDelegate _progress;
        private readonly string _job;

        public Stream Stream { get; }

        public StreamWithProgress(Stream stream, ReportProgressDelegate progress, string job) {
            Stream = stream;

            _progress = progress;
            _job = job;

            _timer = new Timer(Elapsed, null, 500, 5000);
        }

        void Elapsed(object state) {
            // The result is truncated, so position 750 of length 1000 gives 75, and a value of 100
            // is never reported.
            var p = (int) ((Stream.Position * 100f) / Stream.Length);

            if (p < 100) {
                var s = _job + string.Format(" - {0}%", p);
                _progress(s, eReportStatus.Working, 0);
            }
        }

        public void Dispose() {
            if (_timer != null) {
                using (var done = new ManualResetEvent(false)) {
                    // Waits until any running callback has finished before the stream is disposed,
                    // so Elapsed never reads a closed stream.
                    if (_timer.Dispose(done)) done.WaitOne();
                }
            }
            Stream?.Dispose();
        }
    }
}
