namespace QvxAppShared.UI.Xplorer.Dialogs
{
    /// <summary>
    /// What a file dialog is opened for; each purpose remembers its own last file and filter (FileDialogChoices).
    /// </summary>
    public enum FileDialogPurpose
    {
        ExportMapPng,
        ExportMapJpg,
        ExportMapCyterix,
        SaveScreenshot,
        ExportGpx,
        ExportItn,
        ExportKml,
        ExportKmz,
        ExportCsv,
        ImportMap,
        ImportTrRtWp,
        ImportDbs,
        ImportGpsData,
        InstallPackage,
        ImportPbf,
        ImportWebTilesLocal,
    }
}
