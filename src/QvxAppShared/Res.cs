namespace QvxAppShared
{
    /// <summary>
    /// Texts of the backup dialog (QuickBackup) that are not among the program's resources.
    /// </summary>
    public static class Res
    {
        public static string BackupTasks => "Backup";
        public static string BackupText => "All databases and the CSV files of the data folder are written into one zip file in the folder Backup of the data folder.";
        public static string BackupAutoClose => "The window closes when the backup is done.";
        public static string RestoreTooltip => "To restore, unzip the backup into the data folder.";
    }
}
