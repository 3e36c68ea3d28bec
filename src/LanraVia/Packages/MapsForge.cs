/*
 * Reads the map-download catalogue XML and turns it into a QvFiles file list. OpenAndroMapsServer
 * hands raw XML to OpenAndroMapsDeserialise through DeserialiseFunc. That method reads the XML
 * into the nested FileList and download classes, then copies each download into a QvFiles.File. It
 * appends a localized donation notice to the list info. It also puts a fixed render-theme entry at
 * the head of the list.
 */
using QvFiles;
using LanraVia.Localization;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Packages
{
    public class MapsForge
    {
        /// <summary>
        /// The official MapDownload-Server of the OpenAndroMaps-Project
        /// https://www.OpenAndroMaps.org
        /// </summary>
        public static Server OpenAndroMapsServer = new Server { Name = "OpenAndroMaps Map-Downloads", Type = Server.Types.Normal, Url = "https://www.openandromaps.org/wp-content/library/oam_maps_download_list.xml", DeserialiseFunc = OpenAndroMapsDeserialise };

        /// <summary>
        /// Donation notice appended to the catalogue info; HelperX.IsGerman picks the German text,
        /// any other language gets English.
        /// </summary>
        static string DonateText
        {
            // NoInlining keeps this getter and the methods below as separate frames for the JIT.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!HelperX.IsGerman)
                {
                    return "The OpenAndroMaps-project is non-commercial and is financed by donations only. All maps are for free and updated on a regulary basis. If you would like to support our work, please visit our website and click the DONATE-button. Thank you very much.";
                }
                else
                {
                    return "Das OpenAndroMaps-Projekt ist nicht kommerziell und finanziert sich rein über Spenden. Alle Karten sind kostenlos und werden regelmäßig aktualisiert. Wir freuen uns sehr, Wenn Sie unsere Arbeit unterstüzen möchten. Besuchen Sie dazu bitte unsere Webseite und klicken Sie den DONATE-Button. Vielen Dank.";
                }
            }
        }


        #region deserialise/convert into QvFiles-structure

        [MethodImpl(MethodImplOptions.NoInlining)]
        static QvFiles.FileList OpenAndroMapsDeserialise(string xml, out Exception ex)
        {
            // The catalogue is read into the local FileList and download types below, not the
            // QvFiles ones. A failed read gives null, the reason is in ex.
            var lowlevel = HelperX.DeserialiseXmlString<FileList>(xml, out ex) as FileList;
            if (lowlevel == null)
                return null;

            // Info joins the catalogue's own text and the donation notice with a newline, so the
            // notice always starts on its own line.
            var res = new QvFiles.FileList
            {
                Name = lowlevel.Name,
                Info = lowlevel.Info + "\n" + DonateText,
                Files = new List<File>(),
                OriginalUrl = "https://www.OpenAndroMaps.org",
            };

            // Each download becomes one File in catalogue order; after the loop the render theme
            // is inserted at index 0, so it comes before every map.
            foreach (var x in lowlevel.downloads)
            {
                // Info joins coverage and version notes with a space. Categories always start with
                // "Map" and "OSM", followed by the main and sub category passed through
                // ToProperCase, e.g. MapMainCat "country" and MapSubCat "germany".
                var file = new File()
                {
                    Name = x.MapName,
                    Info = x.NotesCoverage + " " + x.NotesMiscV4,
                    SizeMB = x.SizeMB,
                    Thumbnail = x.coverage,
                    Url = x.MapLink,
                    Date = x.MapDate,
                    Categories = new List<string>
                    {
                        "Map",
                        "OSM",
                        x.MapMainCat.ToProperCase(true),
                        x.MapSubCat.ToProperCase(true),
                    },
                };

                res.Files.Add(file);
            }

            // elevate theme
            res.Files.Insert(0, AndromapsRendertheme());

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static File AndromapsRendertheme()
        {
            string url = "https://www.openandromaps.org/wp-content/users/maintainer/Elevate2.zip";
            string info = "Rendertheme https://www.openandromaps.org/kartenlegende/elevation-hike-theme#toggle-id-1";

            return new File { Name = "Rendertheme Elevate2", Info = info, Url = url, Categories = new List<string> { AppResources.TextRendertheme }, SizeMB = 0.5F, Date = new DateTime(2018, 10, 08) };
        }

        /// <summary>
        /// Deserialisation target; inside MapsForge this nested FileList hides QvFiles.FileList,
        /// which is why the result type is written fully qualified.
        /// </summary>
        public class FileList
        {
            public string Name { get; set; }
            public string Info { get; set; }

            /// <summary>
            /// Each element becomes one QvFiles.File in OpenAndroMapsDeserialise.
            /// </summary>
            public List<download> downloads { get; set; }
        }

        /* https://www.openandromaps.org/oam_maps_download_list.xml */
        public class download
        {
            public string MapName { get; set; }   //Niedersachsen
            public string MapMainCat { get; set; }   // country
            public string MapSubCat { get; set; }    // germany
            public DateTime MapDate { get; set; }
            /// <summary>
            /// Whole megabytes; copied into File.SizeMB.
            /// </summary>
            public int SizeMB { get; set; }   // 186
            /// <summary>
            /// Used as the file's Thumbnail.
            /// </summary>
            public string coverage { get; set; }
            public string MapLink { get; set; } // http://download4.openandromaps.org/maps/world/germany/Wuerttemberg.zip
            public string NotesCoverage { get; set; } //  Bremen, Niedersachsen & Hamburg + Renderthene.: Niedersachsen + Bremen & Hamburg fliesend (OSMApp > HANDOVER TO APP) 	 good routing for bikers, mtb and car
            public string NotesMiscV4 { get; set; } //  Mapstyle: Elevate 	Map Version: 2018-07-04
        }
        #endregion
    }
}
