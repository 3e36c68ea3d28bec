using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanraVia.Db;
using LanraVia.Navi;

namespace LanraVia.Files
{
    /// <summary>The kinds of files the program opens, told by their file extension.</summary>
    public static class Filetypes
    {
        /// <summary>A kind of file: its name, extension (with the dot) and subtype.</summary>
        public class Filetype
        {
            public string Name { get; }
            public string Extension { get; }
            public Subtype Subtype { get; }

            public Filetype(string name, string extension, Subtype subtype)
            {
                Name = name;
                Extension = extension;
                Subtype = subtype;
            }
        }

        static readonly List<Filetype> _filetypes = new List<Filetype>
        {
            new Filetype("OpenStreetMap PBF", ".pbf", Subtype.Osmpbf),
            new Filetype("Package", ".qmp", Subtype.Packages),
            new Filetype("Package collection", ".zip", Subtype.Packagepackages),
            new Filetype("Render theme", ".xml", Subtype.Themes),
            new Filetype("Raster map", ".qmz", Subtype.Rastermap),
            new Filetype("MBTiles", ".mbtiles", Subtype.Rastermap),
            new Filetype("Cyterix vector map", ".cyterix", Subtype.Vectormap),
            new Filetype("Mapsforge map", ".map", Subtype.Vectormap),
            new Filetype("Tile package", ".tpk", Subtype.Tilepackagemap),
            new Filetype(Qv2.Textonly.TextSqlitemaps, ".sqlitedb", Subtype.Genericmap),
            new Filetype("GPX", ".gpx", Subtype.ShapeFile),
            new Filetype("KML", ".kml", Subtype.ShapeFile),
            new Filetype("KMZ", ".kmz", Subtype.ShapeFile),
            new Filetype("CSV", ".csv", Subtype.ShapeFile),
            new Filetype("ITN", ".itn", Subtype.ShapeFile),
            new Filetype("FIT", ".fit", Subtype.ShapeFile),
            new Filetype("Shared preferences", ".xml", Subtype.Shared_Prefs),
            new Filetype(LanraVia.Localization.AppResources.TextSqlitedb, ".qvmdb", Subtype.Userdata | Subtype.Database | Subtype.GpsData),
            new Filetype(Qv2.Textonly.TextNmeaSentences, ".nmea", Subtype.GpsData),
            new Filetype(Qv2.Textonly.TextGpsvehiclegotdatafiles, ".log", Subtype.GpsData),
            new Filetype(Qv2.Textonly.TextIgc, ".igc", Subtype.GpsData),
        };

        /// <summary>The extensions of the kinds of files of the subtype, for a file dialog's filter.</summary>
        public static string[] DialogExtensions(Subtype subtype)
        {
            return _filetypes.Where(f => (f.Subtype & subtype) != 0).Select(f => f.Extension).Distinct().ToArray();
        }

        /// <summary>The extensions of every kind of file the program knows.</summary>
        public static string[] AllExtensions => _filetypes.Select(f => f.Extension).Distinct().ToArray();

        /// <summary>The kind of file with this name, or null.</summary>
        public static Filetype Find(string name)
        {
            return _filetypes.FirstOrDefault(f => f.Name == name);
        }

        /// <summary>True when the file's extension is one of the kind's extensions.</summary>
        public static bool MatchContent(string file, Subtype subtype)
        {
            var ext = Path.GetExtension(file ?? "").TrimStart('.');
            if (subtype.HasFlag(Subtype.Database) && LanraVia.Db.DbHelper.IsDbFile(file ?? ""))
                return true;
            if (_filetypes.Any(f => (f.Subtype & subtype) != 0 && f.Extension.Equals("." + ext, StringComparison.OrdinalIgnoreCase)))
                return true;
            return subtype.HasFlag(Subtype.Routing) && (ext.Equals(RouterDbProviderQmr.Extension, StringComparison.OrdinalIgnoreCase) || ext.Equals(RouterDbProviderTelogisCse.Extension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// True when there are files and each is of a kind that holds records of one of the datatypes: databases
        /// (.qvmdb), waypoints, routes and tracks (GPX, KML ...), maps (map files).
        /// </summary>
        public static bool MatchContent(string[] files, List<EnumsConsts.eDatatypes> datatypes)
        {
            Subtype subtype = 0;
            foreach (var datatype in datatypes)
            {
                if (datatype == EnumsConsts.eDatatypes.Database)
                    subtype |= Subtype.Database;
                else if ((datatype & (EnumsConsts.eDatatypes.Waypoint | EnumsConsts.eDatatypes.Route | EnumsConsts.eDatatypes.Track)) != 0)
                    subtype |= Subtype.ShapeFile;
                else if (datatype == EnumsConsts.eDatatypes.Map)
                    subtype |= Subtype.Rastermap | Subtype.Vectormap | Subtype.Tilepackagemap | Subtype.Genericmap;
            }
            return subtype != 0 && files != null && files.Length > 0 && files.All(f => MatchContent(f, subtype));
        }
    }
}
