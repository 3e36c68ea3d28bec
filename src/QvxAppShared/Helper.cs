using System;
using System.Diagnostics;
using System.IO;
using Eto.Forms;

namespace QvxAppShared
{
    /// <summary>
    /// The program's message boxes, questions, browser, process and folder helpers. The first commit calls it under
    /// its readable name and under obfuscated member names (and as Pe.Tav); all of them are here.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Shows a message box with an OK button.
        /// </summary>
        public static void ShowMessage(string message, MessageBoxType type = MessageBoxType.Information)
        {
            MessageBox.Show(message, type);
        }

        public static void DisplayMessageBox(string message, MessageBoxType type) => ShowMessage(message, type);

        /// <summary>
        /// Shows an exception's message as an error.
        /// </summary>
        public static void ShowException(Exception exception)
        {
            ShowMessage(LanraVia.HelperX.CreateExeptionMessage(exception), MessageBoxType.Error);
        }

        /// <summary>
        /// Asks a yes/no question; true for yes.
        /// </summary>
        public static bool AskYesNo(string question, string caption = null, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Yes)
        {
            return MessageBox.Show(question, caption ?? "", MessageBoxButtons.YesNo, MessageBoxType.Question, defaultButton) == DialogResult.Yes;
        }

        /// <summary>
        /// Asks for an OK or Cancel; true for OK.
        /// </summary>
        public static bool AskOkCancel(string question, string caption = null, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.OK)
        {
            return MessageBox.Show(question, caption ?? "", MessageBoxButtons.OKCancel, MessageBoxType.Question, defaultButton) == DialogResult.Ok;
        }

        /// <summary>
        /// Opens a web address in the browser.
        /// </summary>
        public static void OpenUrl(string url)
        {
            Application.Instance.Open(url);
        }

        /// <summary>
        /// Makes the folder (and the subfolder, when one is given) if it is not there.
        /// </summary>
        public static void EnsureDirectory(string folder, string subfolder)
        {
            Directory.CreateDirectory(Path.Combine(folder, subfolder ?? ""));
        }

        /// <summary>
        /// Runs a program with arguments; returns its exit code with what it wrote to stdout and stderr, or -1 when
        /// it could not be started. Without wait it returns 0 once started.
        /// </summary>
        public static int RunProgram(string exe, out string output, out string error, string arguments, bool wait, bool noWindow)
        {
            output = "";
            error = "";
            try
            {
                var info = new ProcessStartInfo(exe, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = noWindow,
                    RedirectStandardOutput = wait,
                    RedirectStandardError = wait,
                };
                using (var process = Process.Start(info))
                {
                    if (!wait)
                    {
                        return 0;
                    }
                    var stderr = process.StandardError.ReadToEndAsync();
                    output = process.StandardOutput.ReadToEnd();
                    error = stderr.Result;
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                return -1;
            }
        }

        /// <summary>
        /// A note of work still to do, written to the debug output.
        /// </summary>
        public static void Todo(string text)
        {
            Debug.WriteLine("TODO: " + text);
        }
    }
}
