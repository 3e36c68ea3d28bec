namespace Qv2
{
    /// <summary>
    /// Default file names the file dialogs start with when nothing is remembered for their purpose.
    /// </summary>
    public static class Constants
    {
        public const string DEFAULT_EXPORT_FILENAME = "map.png";
        public const string DEFAULT_TR_RT_WP_FILENAME = "export.gpx";
        public const string DEFAULT_IMPORT_FILENAME = "";
    }
}
