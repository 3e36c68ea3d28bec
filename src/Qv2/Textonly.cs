/*
 * Holds fixed English captions for the file dialogs' filter lists, kept as compile-time constants
 * outside the localized resources, so they read the same in every language. Each value is the
 * caption only; the file patterns a filter matches are not part of these texts.
 */
namespace Qv2
{
    /// <summary>
    /// Texts of the file dialogs' filters that are not among the program's resources.
    /// </summary>
    public static class Textonly
    {
        public const string TextOpenstreetmap = "OpenStreetMap";
        public const string TextLoadingpackages = "Loading packages";
        /// <summary>
        /// The value ends in a space, and that space is part of the text every reader of this
        /// constant gets.
        /// </summary>
        public const string TextDownloaded = "Downloaded ";
        public const string StrTtpkmapsources = "Tile package map sources";
        public const string TextSqlitemaps = "SQLite maps";
        public const string TextTrrtwp = "Tracks, routes, waypoints";
        public const string TextNmeaSentences = "NMEA sentences";
        public const string TextGpsvehiclegotdatafiles = "GPS data files";
        public const string TextIgc = "IGC";
        /// <summary>
        /// Like TextUserdata below, this ends in a space that belongs to the value itself.
        /// </summary>
        public const string TextSharedpreferences = "Shared preferences ";
        public const string TextUserdata = "User data ";
        public const string TextMapview3dqmv = "Cyterix map view";
        public const string TextPortablenetworkgraphicspng = "Portable Network Graphics (PNG)";
        public const string TextJpegexportedmaps = "JPEG";
        public const string TextExchangeformatforgpsdata = "GPS Exchange Format (GPX)";
        public const string TextDynamicroutingfile = "TomTom itinerary (ITN)";
        public const string TextKml = "Keyhole Markup Language (KML)";
        public const string TextKmz = "Zipped KML (KMZ)";
        public const string TextCommaseparatedvalues = "Comma-separated values (CSV)";
    }
}
