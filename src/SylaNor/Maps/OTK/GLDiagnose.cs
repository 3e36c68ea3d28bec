/*
 * Queries the current OpenGL context for its vendor, version, shading-language version, renderer,
 * line-width range and extension names, and reports them through an IDiagnose sink. Report text
 * goes into one builder and problems go into a second. The info event is always added, and the
 * error event only when the second builder holds text. The queried line-width range is also kept
 * in a static property for other code to read after the call. The GL calls need a context that is
 * current on the calling thread.
 */
using OpenTK.Graphics.OpenGL;
using LanraVia.Diagnose;
using System;
using System.Text;
using System.Threading.Tasks;

namespace SylaNor.Maps.OTK
{
    public class GLDiagnose
    {
        /// <summary>
        /// Item1 and Item2 are the minimum and maximum from GL's LineWidthRange query. It is
        /// written only after that query returns, so if an earlier GL call throws it keeps whatever
        /// value it had before.
        /// </summary>
        public static Tuple<float, float> LineWidthSupported { get; private set; }

        /// <summary>
        /// Runs on the calling thread, which must hold the current GL context. Any exception from the GL calls is
        /// caught and reported as an error event rather than thrown to the caller.
        /// </summary>
        public static void GetGlInformations(IDiagnose diagnose)
        {
            // The lambda is built and invoked at once, so all the work runs synchronously before
            // GetGlInformations returns.
            new Action(() =>
            {
                var t = new EventTimer();
                t.StartTimer();
                // sb becomes the informational report. sbe collects warnings and exception
                // messages, and its length decides whether an error event is sent.
                var sb = new StringBuilder();
                var sbe = new StringBuilder();

                try
                {
                    var vendor = GL.GetString(StringName.Vendor);
                    var version = GL.GetString(StringName.Version);
                    var glslVersion = GL.GetString(StringName.ShadingLanguageVersion);
                    var renderer = GL.GetString(StringName.Renderer);

                    sb.Append("Vendor: ");
                    sb.AppendLine(vendor);

                    sb.Append("Version: ");
                    sb.AppendLine(version);

                    sb.Append("ShadingLanguageVersion: ");
                    sb.AppendLine(glslVersion);

                    sb.Append("Renderer: ");
                    sb.AppendLine(renderer);

                    // LineWidthRange writes two floats, minimum then maximum, so the array needs
                    // two slots.
                    var linewidth = new float[2];
                    GL.GetFloat(GetPName.LineWidthRange, linewidth);

                    sb.Append("LineWidthRange: ");
                    sb.AppendLine(linewidth[0] + "," + linewidth[1]);

                    // Stays null until the line-width query has run, so readers must allow for null.
                    LineWidthSupported = new Tuple<float, float>(linewidth[0], linewidth[1]);

                    sb.AppendLine("Extensions:");
                    // Extension names are read one at a time by index, from 0 to NumExtensions-1.
                    // A count of zero leaves only the heading.
                    GL.GetInteger(GetPName.NumExtensions, out int intStrNumberOfExtensions);
                    for (var i = 0; i < intStrNumberOfExtensions; i++)
                    {
                        var str = GL.GetString(StringName.Extensions, i);
                        sb.AppendLine(" - " + str);
                    }

                    // A null or empty shading-language version, or a renderer string containing
                    // "intel" in any letter case, is reported as an error line.
                    if (string.IsNullOrEmpty(glslVersion) || renderer.ToLower().Contains("intel"))
                    {
                        sbe.AppendLine("It seems that no opengl hardware acceleration is used!");
                    }

                    // The check is on the text prefix: "1.4.0" and "2.1 Mesa" are flagged, while a
                    // string starting with "3.3" is not.
                    if (version.StartsWith("1.") || version.StartsWith("2.1"))
                    {
                        sbe.AppendLine("OpenGL version too low (at least 3.2 needed): " + version);
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the remaining queries, but whatever sb already holds is
                    // still sent below as the info event.
                    sbe.AppendLine(ex.Message);
                }

                diagnose.AddEvent(nameof(GLDiagnose), EventType.Info, sb.ToString(), false);
                if (sbe.Length > 0)
                {
                    diagnose.AddEvent(nameof(GLDiagnose), EventType.Error, sbe.ToString(), false);
                }
            }).Invoke();
        }
    }
}
