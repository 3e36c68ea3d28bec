/*
 * Shows Eto open-file dialogs whose starting location and filter index come from the remembered
 * per-purpose choice, and stores the user's pick back when the dialog ends with OK. FilterFill
 * builds the filter list for each import purpose, and the stored index selects a position in that
 * list. Show allows several files and remembers only their folder. DlgOpenSingle returns one file
 * and remembers its full path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Eto.Forms;
using Qv2;
using LanraVia.Files;
using LanraVia.Localization;

namespace QvxAppShared.UI.Xplorer.Dialogs
{
  public class OpenFileDialogEx:Eto.Forms.OpenFileDialog
    {

    /// <summary>
    /// Returns the selected paths, or null on cancel; the dialog is shown with a null owner window.
    /// </summary>
    public static List<string> Show(FileDialogPurpose dialogpurpose, string title, string backup, Eto.Forms.Control sender)
      {
      var fdc = FileDialogChoices.GetDefault(dialogpurpose, backup);
      // The default path becomes a Uri for the starting directory, and MultiSelect lets the user
      // pick several files.
      var o = new Eto.Forms.OpenFileDialog { Title = title, Directory = new Uri(fdc.Filename), MultiSelect=true };
      FilterFill(o.Filters, dialogpurpose);
      o.CurrentFilterIndex = fdc.Filterindex;
      if (o.ShowDialog((Eto.Forms.Window)null) == Eto.Forms.DialogResult.Ok)
        {
        // Only the first file's folder is saved, so the next Show opens there; e.g. picking
        // C:\maps\a.png and C:\maps\b.png stores C:\maps.
        var dir = Path.GetDirectoryName(o.Filenames.FirstOrDefault()); 
        FileDialogChoices.SetDefault(dialogpurpose, dir, o.CurrentFilterIndex);
        return o.Filenames.ToList();
        }
      return null;
      }

    /// <summary>
    /// Returns the chosen path, or an empty string on cancel.
    /// </summary>
    public static string DlgOpenSingle(FileDialogPurpose dialogpurpose, string title, string backup, Eto.Forms.Control sender)
      {
      var fdc = FileDialogChoices.GetDefault(dialogpurpose, backup);
      // Unlike Show, this passes the default as the file name rather than as a directory.
      var o = new Eto.Forms.OpenFileDialog { Title = title, FileName = fdc.Filename};
      FilterFill(o.Filters, dialogpurpose);
      o.CurrentFilterIndex = fdc.Filterindex;
      if (o.ShowDialog((Eto.Forms.Window)null) == Eto.Forms.DialogResult.Ok)
        {
        // The full file path is stored, so the next single open starts on the same file.
        FileDialogChoices.SetDefault(dialogpurpose, o.FileName, o.CurrentFilterIndex);
        return o.FileName;
        }
      return string.Empty;
      }


    /// <summary>
    /// Adds filters in a fixed order per purpose; CurrentFilterIndex refers to positions in this
    /// list, so reordering changes what a stored index selects. Purposes without a case get no
    /// filters.
    /// </summary>
    static void FilterFill(Collection<Eto.Forms.FileFilter> ff, FileDialogPurpose dialogpurpose)
      {
      switch(dialogpurpose)
        {
        case FileDialogPurpose.ImportPbf:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextOpenstreetmap, Filetypes.DialogExtensions(Subtype.Osmpbf)));
          break;
        case FileDialogPurpose.InstallPackage:
          ff.Add(new Eto.Forms.FileFilter(AppResources.TextPackages, Filetypes.DialogExtensions(Subtype.Packages)));
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextLoadingpackages, Filetypes.DialogExtensions(Subtype.Packagepackages)));
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextDownloaded + AppResources.TextRendertheme, Filetypes.DialogExtensions(Subtype.Themes)));
          break;
        case FileDialogPurpose.ImportMap:
          ff.Add(new Eto.Forms.FileFilter(AppResources.Rastermaps, Filetypes.DialogExtensions(Subtype.Rastermap)));
          ff.Add(new Eto.Forms.FileFilter(AppResources.Vectormaps, Filetypes.DialogExtensions(Subtype.Vectormap)));
          ff.Add(new Eto.Forms.FileFilter(Textonly.StrTtpkmapsources, Filetypes.DialogExtensions(Subtype.Tilepackagemap)));
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextSqlitemaps, Filetypes.DialogExtensions(Subtype.Genericmap)));
          ff.Add(new Eto.Forms.FileFilter(AppResources.TextAll, Filetypes.AllExtensions));
          break;
        case FileDialogPurpose.ImportTrRtWp:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextTrrtwp, Filetypes.DialogExtensions(Subtype.ShapeFile)));
          ff.Add(new Eto.Forms.FileFilter(AppResources.TextAll, Filetypes.AllExtensions));
          break;
        case FileDialogPurpose.ImportGpsData:
          // These filters come from registered file types looked up by their display text instead
          // of by subtype.
          ff.Add(FilterFromFiletype(Textonly.TextNmeaSentences));
          ff.Add(FilterFromFiletype(Textonly.TextGpsvehiclegotdatafiles));
          ff.Add(FilterFromFiletype(Textonly.TextIgc));
          ff.Add(FilterFromFiletype(AppResources.TextSqlitedb));
          break;
        case FileDialogPurpose.ImportDbs:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextSharedpreferences + AppResources.DatabasesText, Filetypes.DialogExtensions(Subtype.Shared_Prefs)));
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextUserdata + AppResources.DatabasesText, Filetypes.DialogExtensions(Subtype.Userdata)));
          ff.Add(new Eto.Forms.FileFilter(AppResources.TextAll, Filetypes.AllExtensions));
          break;
        }
      }

    /// <summary>
    /// Looks up a file type by its text and builds a one-extension filter that uses the type's own
    /// name.
    /// </summary>
    static Eto.Forms.FileFilter FilterFromFiletype(string text)
      {
      var ft = Filetypes.Find(text);
      return new Eto.Forms.FileFilter(ft.Name, new string[] { ft.Extension });
      }
    }
}
