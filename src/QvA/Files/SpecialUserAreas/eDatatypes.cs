namespace QvA.Files.SpecialUserAreas
{
    /// <summary>
    /// The kinds of user data a file dialog imports (FileDialogChoices.FromDatatype picks the dialog's purpose).
    /// </summary>
    public enum eDatatypes
    {
        Rastermaps,
        Pois,
        Filemarkings,
        Tracks,
        Userdatabases,
    }
}
