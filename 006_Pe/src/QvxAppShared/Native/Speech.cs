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

        /// <summary>
        /// Speaks a navigation instruction without waiting; with sayItNow it cuts off the one still being spoken,
        /// else it waits for that one to end first. No text (guidance that has nothing to say): nothing is spoken.
        /// </summary>
        public static void SpeakThis(string text, bool sayItNow)
        {
            if (string.IsNullOrEmpty(text))
                return;
            var speaking = _speaking;
            System.Threading.Tasks.Task.Run(() =>
            {
                if (speaking != null && !speaking.HasExited)
                {
                    if (sayItNow)
                        speaking.Kill();
                    speaking.WaitForExit();
                }
                Speak(text, false);
            });
        }
    }

}
