using AppKit;
using Pe;

namespace QvxAppShared.Native
{

    public class Speech
    {
        static System.Diagnostics.Process _speaking;

        public static void Speak(string text, bool blocking)
        {
            // Linux: Debian's espeak-ng speaks the text; without blocking it speaks while the caller goes on.
            try
            {
                var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("espeak-ng") { ArgumentList = { "--", text }, UseShellExecute = false, RedirectStandardError = true });
                _speaking = process;
                if (blocking)
                    process.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // espeak-ng is not installed: nothing is spoken.
            }
        }

        static readonly object _queueLock = new object();
        static string _lastSpoken;
        static System.Threading.Tasks.Task _queue = System.Threading.Tasks.Task.CompletedTask;

        /// <summary>
        /// Speaks a navigation instruction without waiting, after the ones asked for before it; the phrase spoken last
        /// is repeated only with sayItNow, which also cuts off the one still being spoken. No text (guidance that has
        /// nothing to say): nothing is spoken.
        /// </summary>
        public static void SpeakThis(string text, bool sayItNow)
        {
            lock (_queueLock)
            {
                if (string.IsNullOrEmpty(text) || text == _lastSpoken && !sayItNow)
                    return;
                _lastSpoken = text;
                var speaking = _speaking;
                if (sayItNow && speaking != null && !speaking.HasExited)
                    speaking.Kill();
                _queue = _queue.ContinueWith(_ => Speak(text, true));
            }
        }
    }

}
