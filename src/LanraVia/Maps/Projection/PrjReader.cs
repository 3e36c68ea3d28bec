/*
 * Reads the .prj file beside a map file and, if it names a supported projection, switches the
 * map's calibration to a PROJ.4 parameter string built from it. The text is cut into a flat token
 * list at brackets, commas and quotes. Each key is looked up in that list, and the token after it
 * is taken as the key's value. Mercator and Lambert conformal conic are recognized, with false
 * origin, unit, and ellipsoid or datum added. The string is kept only if a Proj4 object can be
 * built from it.
 */
using Newtonsoft.Json.Linq;
using LanraVia.Db;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace LanraVia.Maps.Projection
{
    public class PrjReader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Test()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyProjFromPrjFile(MapItem map)
        {
            // The .prj path is map.Url with its extension replaced. If no such file exists, the
            // map is left unchanged.
            var s1fp = Path.ChangeExtension(map.Url, ".prj");
            if (!File.Exists(s1fp)) return;

            var prjcontent = File.ReadAllText(s1fp);
            // Calibration changes only on success, so a failed parse keeps the previous mode and
            // parameters.
            if (ParsePrj(prjcontent, out string projparams))
            {
                map.Calibration.CalMode = CalMode.Proj4;
                map.Calibration.ProjParams = projparams;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool ParsePrj(string prjcontent, out string projparams)
        {
            projparams = "";

            var values = GetValues(prjcontent);

            // Projection parameters are searched from the index where PROJECTION was found. An
            // entry with the same key earlier in the list, such as a UNIT before it, is therefore
            // not used.
            var pro = GetPrjValue(values, "PROJECTION", 0, out int foundindex);
            if (string.IsNullOrEmpty(pro)) return false;

            // Any other projection name returns false. For the conic case, each parameter found is
            // appended; for example, tokens standard_parallel_1 and 48 add " +lat_1=48".
            switch (pro)
            {
                case "Mercator":
                    projparams = "+proj=merc";
                    break;
                case "Lambert_Conformal_Conic":
                    projparams = "+proj=lcc";

                    AddParms("lat_0", "latitude_of_origin", values, foundindex, ref projparams);
                    AddParms("lat_1", "standard_parallel_1", values, foundindex, ref projparams);
                    AddParms("lat_2", "standard_parallel_2", values, foundindex, ref projparams);
                    AddParms("lon_0", "central_meridian", values, foundindex, ref projparams);
                    AddParms("k", "scale_factor", values, foundindex, ref projparams);
                    break;
                default:
                    return false;
             }

            //fill in other parameters
            AddParms("x_0", "false_easting", values, foundindex, ref projparams);
            AddParms("y_0", "false_northing", values, foundindex, ref projparams);
            AddParms("units", "UNIT", values, foundindex, ref projparams);
            // Replace acts on the whole string, so a unit token of Meter ends up as +units=m.
            projparams=projparams.Replace("Meter", "m");
            // bEllps records whether an ellipsoid was written. If one was, the DATUM lookup is
            // skipped so +ellps and +datum never both appear. SPHEROID and DATUM are searched from
            // the start of the list.
            bool bEllps = false;
            // GetPrjValue returns null when the key is missing, so a file with no SPHEROID
            // entry falls through to the default case.
            switch (GetPrjValue(values, "SPHEROID", 0, out foundindex)?.ToUpper())
            {
                case "BESSEL_1841":
                    projparams += " +ellps=bessel";    //overrules datum setting
                    bEllps = true;
                    break;
                case "WGS84":
                    projparams += " +ellps=WGS84";    //overrules datum setting
                    bEllps = true;
                    break;
                default: break;
            }

            if (!bEllps )
                switch (GetPrjValue(values, "DATUM", 0, out foundindex)?.ToUpper())
                {
                    case "D_DEUTSCHES_HAUPTDREIECKSNETZ":
                        projparams += " +datum=potsdam";
                        break;
                    case "D_WGS84":
                        projparams += " +datum=wgs84";
                        break;
                    default: break;
                }

            projparams += " +no_defs";

            // Building a Proj4 serves as validation. Any exception returns false, and the caller
            // then ignores projparams.
            try
            {
                new Proj4(projparams);
                return true;
            }
            catch (Exception) { }

            return false;
        }


        /// <summary>
        /// Appends " +key=value" only when the PRJ key is found at or after startatindex and the
        /// token after it is not empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
         static void AddParms(string proj4key, string prjkey, List<string> values, int startatindex, ref string projparams)
        {
            var val = GetPrjValue(values, prjkey, startatindex, out int foundAtindex);
            if (!string.IsNullOrEmpty(val))
                projparams += $" +{proj4key}={val}";
        }

        /// <summary>
        /// Each [, ], comma and double quote ends the current token, and empty tokens are dropped.
        /// For example, PARAMETER["false_easting",500000] yields PARAMETER, false_easting and
        /// 500000. All other characters, including spaces and line breaks, stay in the token being
        /// built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<string> GetValues(string prjcontnt)
        {
            var values = new List<string>();
            string value = "";

            Action cel = () => { if (!string.IsNullOrEmpty(value)) { values.Add(value); value = ""; } };
      
            int inbracket = 0;
            foreach (var ch in prjcontnt)
            {
                if (ch == '[')
                {
                    inbracket++;
                    cel();
                }
                else if (ch == ']')
                {
                    inbracket--;
                    cel();
                }
                else if (ch == ',')
                {
                    cel();
                }
                else if (ch == '"')
                {
                    cel();
                }
                else
                {
                    value += ch;
                }
            }
            return values;
        }

        /// <summary>
        /// Matches the key case-insensitively and returns the token right after it. No match gives
        /// null with foundatindex -1, and a match at index 0 also gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetPrjValue(List<string > values, string key, int startatindex, out int foundatindex)
        {
            foundatindex = values.FindIndex(startatindex, v => string.Equals(v, key, StringComparison.OrdinalIgnoreCase));
            if (foundatindex > 0)
                return values[foundatindex + 1];
            return null;
        }

         
    }
}
