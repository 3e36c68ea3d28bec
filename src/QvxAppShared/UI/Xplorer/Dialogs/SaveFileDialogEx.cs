/*
 * Shows an Eto save dialog for export purposes, seeded from the remembered per-purpose path split
 * into folder and file name. On OK it saves the chosen path and filter index. FilterFill gives
 * each export purpose one fixed-extension filter, and GuaranteeExtension also uses that filter to
 * force the extension onto a path.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Eto.Forms;
using Qv2;
using LanraVia.Files;
using LanraVia.Localization;

namespace QvxAppShared.UI.Xplorer.Dialogs
{
    public class SaveFileDialogEx:Eto.Forms.SaveFileDialog
    {

    public static string DlgSaveSingle(FileDialogPurpose dialogpurpose, string title, string backup, Eto.Forms.Control sender)
      {
      var fdc = FileDialogChoices.GetDefault(dialogpurpose, backup);
      // The default is split into its folder for Directory and its name for FileName; e.g.
      // C:\export\map.png starts in C:\export with map.png filled in.
      var o = new Eto.Forms.SaveFileDialog { Title = title, FileName = Path.GetFileName(fdc.Filename), Directory = new Uri(Path.GetDirectoryName(fdc.Filename)) };
      FilterFill(o.Filters, dialogpurpose);
      o.CurrentFilterIndex = fdc.Filterindex;
      // Unlike the open dialogs, this dialog is owned by the sender control.
      if (o.ShowDialog(sender) == Eto.Forms.DialogResult.Ok)
        {
        // The full chosen path is stored, so the next save for this purpose starts in the same
        // folder and with the same name.
        FileDialogChoices.SetDefault(dialogpurpose, o.FileName, o.CurrentFilterIndex);
        return o.FileName;
        }
      return string.Empty;
      }

    /// <summary>
    /// Returns null or empty input unchanged. Otherwise it swaps in the first extension of the
    /// first filter; e.g. route.txt for ExportGpx becomes route.gpx. For a purpose with no case in
    /// FilterFill, the collection stays empty and indexing it throws.
    /// </summary>
    public static string GuaranteeExtension(string s, FileDialogPurpose dialogpurpose)
      {
      if (string.IsNullOrEmpty(s))
        return s;
      Collection<Eto.Forms.FileFilter> ff = new Collection<Eto.Forms.FileFilter>();
      FilterFill(ff, dialogpurpose);
      return Path.ChangeExtension(s, ff[0].Extensions[0]);
      }


   /// <summary>
   /// Each export purpose gets exactly one filter, so only index 0 names a filter here; PNG export
   /// and screenshots share the .png filter.
   /// </summary>
   static void FilterFill(Collection<Eto.Forms.FileFilter> ff, FileDialogPurpose dialogpurpose)
      {
      switch(dialogpurpose)
        {
        case FileDialogPurpose.ExportMapCyterix:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextMapview3dqmv, new string[] { ".cyterix" }));
          break;
        case FileDialogPurpose.ExportMapPng:
        case FileDialogPurpose.SaveScreenshot:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextPortablenetworkgraphicspng, new string[] { ".png" }));
          break;
        case FileDialogPurpose.ExportMapJpg:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextJpegexportedmaps, new string[] { ".jpg" }));
          break;
        case FileDialogPurpose.ExportGpx:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextExchangeformatforgpsdata, new string[] { ".gpx" }));
          break;
        case FileDialogPurpose.ExportItn:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextDynamicroutingfile, new string[] { ".itn" }));
          break;
        case FileDialogPurpose.ExportKml:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextKml, new string[] { ".kml" }));
          break;
        case FileDialogPurpose.ExportKmz:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextKmz, new string[] { ".kmz" }));
          break;
        case FileDialogPurpose.ExportCsv:
          ff.Add(new Eto.Forms.FileFilter(Textonly.TextCommaseparatedvalues, new string[] { ".csv" }));
          break;
        }
      }


    }
}
