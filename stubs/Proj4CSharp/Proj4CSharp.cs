// Replaces Proj4CSharp (a port of the PROJ.4 library), which no registry serves: ProjectionFactoryFromName and
// IProjection, the members the program calls (src/LanraVia/Geo/Coordinatesystems.cs and the program's own Proj4
// wrapper, LanraVia.Maps.Projection.Proj4). It knows the EPSG systems the program names and reads proj4 parameter
// strings (+proj=utm/tmerc/somerc/merc/lcc/longlat, +ellps, +datum, +towgs84 ...); the projection math is handed on to
// ProjNET 2.0.0 (served), built from an OGC WKT text that this file writes from the parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace Proj4CSharp
{
    /// <summary>A projection between WGS84 latitude/longitude (degrees) and the system's x/y (metres).</summary>
    public interface IProjection
    {
        IEnumerable<string> Names { get; }
        void Forward(double lat, double lon, out double x, out double y);
        void Inverse(double x, double y, out double lat, out double lon);
    }

    public static class Proj4CSharp
    {
        static readonly CultureInfo ci = CultureInfo.InvariantCulture;

        /// <summary>EPSG systems the program names (Coordinatesystems: Swiss, German GK3, Austrian BMN) and the two web ones.</summary>
        static readonly Dictionary<string, (string name, string proj4)> _epsg = new Dictionary<string, (string, string)>(StringComparer.OrdinalIgnoreCase)
        {
            ["EPSG:4326"] = ("WGS 84", "+proj=longlat +datum=WGS84 +no_defs"),
            ["EPSG:3857"] = ("WGS 84 / Pseudo-Mercator", "+proj=merc +a=6378137 +b=6378137 +lat_ts=0 +lon_0=0 +x_0=0 +y_0=0 +k=1 +units=m +no_defs"),
            ["EPSG:21781"] = ("CH1903 / LV03", "+proj=somerc +lat_0=46.95240555555556 +lon_0=7.439583333333333 +k_0=1 +x_0=600000 +y_0=200000 +ellps=bessel +towgs84=674.374,15.056,405.346,0,0,0,0 +units=m +no_defs"),
            ["EPSG:31467"] = ("DHDN / 3-degree Gauss-Kruger zone 3", "+proj=tmerc +lat_0=0 +lon_0=9 +k=1 +x_0=3500000 +y_0=0 +ellps=bessel +towgs84=598.1,73.7,418.2,0.202,0.045,-2.455,6.7 +units=m +no_defs"),
            ["EPSG:31257"] = ("MGI / Austria GK M28", "+proj=tmerc +lat_0=0 +lon_0=10.33333333333333 +k=1 +x_0=150000 +y_0=-5000000 +ellps=bessel +towgs84=577.326,90.129,463.919,5.137,1.474,5.297,2.4232 +units=m +no_defs"),
            ["EPSG:31258"] = ("MGI / Austria GK M31", "+proj=tmerc +lat_0=0 +lon_0=13.33333333333333 +k=1 +x_0=450000 +y_0=-5000000 +ellps=bessel +towgs84=577.326,90.129,463.919,5.137,1.474,5.297,2.4232 +units=m +no_defs"),
            ["EPSG:31259"] = ("MGI / Austria GK M34", "+proj=tmerc +lat_0=0 +lon_0=16.33333333333333 +k=1 +x_0=750000 +y_0=-5000000 +ellps=bessel +towgs84=577.326,90.129,463.919,5.137,1.474,5.297,2.4232 +units=m +no_defs"),
        };

        static readonly Dictionary<string, (double a, double invf)> _ellps = new Dictionary<string, (double, double)>(StringComparer.OrdinalIgnoreCase)
        {
            // PROJ.4 defines many more +ellps names, such as airy and krass; any name missing from
            // this table throws ArgumentException here.
            ["WGS84"] = (6378137, 298.257223563),
            ["GRS80"] = (6378137, 298.257222101),
            ["bessel"] = (6377397.155, 299.1528128),
            ["intl"] = (6378388, 297),
            ["clrk66"] = (6378206.4, 294.9786982),
        };

        static readonly Dictionary<string, (string ellps, string towgs84)> _datum = new Dictionary<string, (string, string)>(StringComparer.OrdinalIgnoreCase)
        {
            // PROJ.4 also knows datums such as NAD27, NAD83 and OSGB36; any +datum other than
            // these two throws here.
            ["WGS84"] = ("WGS84", "0,0,0,0,0,0,0"),
            ["potsdam"] = ("bessel", "598.1,73.7,418.2,0.202,0.045,-2.455,6.7"),
        };

        /// <summary>
        /// Accepts "EPSG:n" for the systems listed above, or a proj4 parameter string. Throws ArgumentException for
        /// an unknown EPSG code, an unsupported projection or a missing parameter.
        /// </summary>
        public static IProjection ProjectionFactoryFromName(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("empty projection");
            name = name.Trim();
            if (name.StartsWith("EPSG:", StringComparison.OrdinalIgnoreCase))
            {
                if (!_epsg.TryGetValue(name, out var def)) throw new ArgumentException("unknown projection " + name);
                return new Projection(new[] { def.name, name }, def.proj4);
            }
            return new Projection(new[] { name }, name);
        }

        class Projection : IProjection
        {
            readonly string[] _names;
            readonly MathTransform _forward, _inverse;

            public IEnumerable<string> Names => _names;

            public Projection(string[] names, string proj4)
            {
                _names = names;
                var cs = new CoordinateSystemFactory().CreateFromWkt(ToWkt(Parse(proj4)));
                var t = new CoordinateTransformationFactory().CreateFromCoordinateSystems(GeographicCoordinateSystem.WGS84, cs);
                _forward = t.MathTransform;
                _inverse = t.MathTransform.Inverse();
            }

            public void Forward(double lat, double lon, out double x, out double y)
            {
                (x, y) = _forward.Transform(lon, lat);
            }

            public void Inverse(double x, double y, out double lat, out double lon)
            {
                (lon, lat) = _inverse.Transform(x, y);
            }
        }

        static Dictionary<string, string> Parse(string proj4)
        {
            var p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var part in proj4.Split(new[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!part.StartsWith("+")) throw new ArgumentException("not a proj4 parameter: " + part);
                int eq = part.IndexOf('=');
                if (eq < 0) p[part.Substring(1)] = "";
                else p[part.Substring(1, eq - 1)] = part.Substring(eq + 1);
            }
            if (!p.ContainsKey("proj")) throw new ArgumentException("no +proj in " + proj4);
            return p;
        }

        static double Num(Dictionary<string, string> p, string key, double def)
        {
            if (!p.TryGetValue(key, out var v)) return def;
            if (!double.TryParse(v, NumberStyles.Float, ci, out var d)) throw new ArgumentException($"+{key}={v}");
            return d;
        }

        static string F(double d) => d.ToString("R", ci);

        static string ToWkt(Dictionary<string, string> p)
        {
            string ellpsName = "WGS84", towgs84 = null;
            if (p.TryGetValue("datum", out var datum))
            {
                if (!_datum.TryGetValue(datum, out var d)) throw new ArgumentException("unknown datum " + datum);
                ellpsName = d.ellps;
                towgs84 = d.towgs84;
            }
            if (p.TryGetValue("ellps", out var e)) ellpsName = e;
            double a, invf;
            if (p.ContainsKey("a"))
            {
                // Only +a and +b set the shape: PROJ.4's +rf, +f and +R are ignored, so +a without
                // +b gives a sphere of radius a even where +rf is given.
                a = Num(p, "a", 0);
                double b = Num(p, "b", a);
                invf = a == b ? 0 : a / (a - b);
            }
            else
            {
                if (!_ellps.TryGetValue(ellpsName, out var el)) throw new ArgumentException("unknown ellipsoid " + ellpsName);
                (a, invf) = el;
            }
            // +nadgrids, which PROJ.4 uses for grid-based datum shifts, is ignored; only a
            // +towgs84 shift reaches the WKT.
            if (p.TryGetValue("towgs84", out var tw)) towgs84 = tw;
            if (towgs84 != null)
            {
                var n = towgs84.Split(',').Select(s => double.Parse(s, ci)).ToList();
                while (n.Count < 7) n.Add(0);
                towgs84 = string.Join(",", n.Select(F));
            }
            // PROJ.4 also takes units such as km, ft and us-ft and a +to_meter factor; here any
            // unit but m throws and +to_meter is ignored.
            if (p.TryGetValue("units", out var units) && units != "m") throw new ArgumentException("unsupported unit " + units);

            // +pm is ignored: the prime meridian is always Greenwich, where PROJ.4 would shift
            // longitudes to the named one.
            string geogcs = $"GEOGCS[\"geo\",DATUM[\"datum\",SPHEROID[\"{ellpsName}\",{F(a)},{F(invf)}]" + (towgs84 != null ? $",TOWGS84[{towgs84}]" : "") +
                            "],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";
            string proj, pars;
            string k = F(Num(p, "k", Num(p, "k_0", 1))), x0 = F(Num(p, "x_0", 0)), y0 = F(Num(p, "y_0", 0)), lon0 = F(Num(p, "lon_0", 0)), lat0 = F(Num(p, "lat_0", 0));
            switch (p["proj"])
            {
                case "longlat":
                case "latlong":
                    return geogcs;
                case "utm":
                    // Without +zone PROJ.4 takes the zone from +lon_0; here a missing zone reads
                    // as 0 and throws.
                    int zone = (int)Num(p, "zone", 0);
                    if (zone < 1 || zone > 60) throw new ArgumentException("+zone=" + zone);
                    proj = "Transverse_Mercator";
                    pars = Par("latitude_of_origin", "0") + Par("central_meridian", F(zone * 6 - 183)) + Par("scale_factor", "0.9996") +
                           Par("false_easting", "500000") + Par("false_northing", p.ContainsKey("south") ? "10000000" : "0");
                    break;
                case "tmerc":
                    proj = "Transverse_Mercator";
                    pars = Par("latitude_of_origin", lat0) + Par("central_meridian", lon0) + Par("scale_factor", k) + Par("false_easting", x0) + Par("false_northing", y0);
                    break;
                case "somerc":
                    proj = "Hotine_Oblique_Mercator_Azimuth_Center";
                    pars = Par("latitude_of_center", lat0) + Par("longitude_of_center", lon0) + Par("azimuth", "90") + Par("rectified_grid_angle", "90") +
                           Par("scale_factor", k) + Par("false_easting", x0) + Par("false_northing", y0);
                    break;
                case "merc":
                    proj = "Mercator_1SP";
                    pars = Par("latitude_of_origin", F(Num(p, "lat_ts", 0))) + Par("central_meridian", lon0) + Par("scale_factor", k) + Par("false_easting", x0) + Par("false_northing", y0);
                    break;
                case "lcc":
                    proj = "Lambert_Conformal_Conic_2SP";
                    string lat1 = F(Num(p, "lat_1", 0));
                    pars = Par("standard_parallel_1", lat1) + Par("standard_parallel_2", F(Num(p, "lat_2", Num(p, "lat_1", 0)))) + Par("latitude_of_origin", lat0) +
                           Par("central_meridian", lon0) + Par("false_easting", x0) + Par("false_northing", y0);
                    break;
                // PROJ.4 offers many more projections, for example stere, laea and aea; every
                // other +proj throws here.
                default:
                    throw new ArgumentException("unsupported projection " + p["proj"]);
            }
            return $"PROJCS[\"proj\",{geogcs},PROJECTION[\"{proj}\"]{pars},UNIT[\"metre\",1]]";
        }

        static string Par(string name, string value) => $",PARAMETER[\"{name}\",{value}]";
    }
}
