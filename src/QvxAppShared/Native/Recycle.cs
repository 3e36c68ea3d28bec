/*
 * Moves a file to the macOS Trash and shows any failure to the user instead of throwing.
 */
using System;
using Eto.Forms;
using Foundation;
using Helper = QvxAppShared.Helper;
using HelperX = LanraVia.HelperX;

namespace QvxAppShared.Native
{
    public static class Recycle
    {
        public static void MoveToTrash(string filePath)
        {
            try
            {
                NSUrl url = NSUrl.FromFilename(filePath);
                NSUrl resultUrl;
                NSError error;
                // A false result throws with the system error text, or with a fallback that names
                // the path, so the catch below shows it.
                if (!NSFileManager.DefaultManager.TrashItem(url, out resultUrl, out error))
                    throw new Exception(error?.LocalizedDescription ?? "Moving the file to trash failed: " + filePath);
            }
            catch (Exception ex)
            {
                Helper.ShowMessage(HelperX.CreateExeptionMessage(ex, true), MessageBoxType.Information);
            }
        }
    }

}
