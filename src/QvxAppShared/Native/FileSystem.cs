/*
 * Handles macOS file actions: it shows a file or folder in the Finder, or tells the user the path
 * is missing, and it turns an image path into a local file-system path.
 */
using static System.Environment;
using AppKit;
using Eto.Forms;
using Foundation;
using Pe;
using Helper = QvxAppShared.Helper;
using QvXLocalization = LanraVia.Localization.AppResources;

namespace QvxAppShared.Native
{

    public class FileSystem
    {
        public static void ShowInFileViewer(string filePath)
        {
            // Folders are accepted as well as files. Any other path shows a localized not-found
            // message with the path on a new line.
            if (System.IO.File.Exists(filePath) || System.IO.Directory.Exists(filePath))
            {
                NSUrl url = NSUrl.FromFilename(filePath);
                NSUrl[] items = { url };
                NSWorkspace.SharedWorkspace.ActivateFileViewer(items);
            }
            else
            {
                Helper.ShowMessage(QvXLocalization.MessageFileNotFound + NewLine + filePath, MessageBoxType.Information);
            }
        }

        public static string GetLocalPath(string imagePath)
        {
            try
            {
                // The text from mQO.HI3u(148352) is removed before the rest is parsed as a URL.
                // Any exception returns an empty string instead of a path.
                string localPath = new NSUrl(imagePath.Replace(mQO.HI3u(148352), ""), false).FilePathUrl.Path;
                System.IO.File.Exists(localPath);

                return localPath;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }
    }

}
