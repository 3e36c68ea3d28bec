/*
 * Holds a remembered file-dialog path and filter index, with checks on whether the path's folder
 * exists and whether the path has no folder part.
 */
using System;
using Qv2;
using System.IO;

namespace QvxAppShared.UI.Xplorer.Dialogs
{
  public class FileDialogChoice
  {
    public string Filename { get; set; }
    public int Filterindex { get; set; }
    public bool NoValidFile {
      get {
        if (string.IsNullOrEmpty(Filename))
          return true;
        try {
          return !Directory.Exists(Path.GetDirectoryName(Filename)); // doesn't work well for just filename
          }
        catch (Exception ) {
          return true;
          }
        }
      }
    public bool JustFileNoFolder {
      get {
        return !string.IsNullOrEmpty(Filename) && string.IsNullOrEmpty(Path.GetDirectoryName(Filename));
        }
      }
    }
}
