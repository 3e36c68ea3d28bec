/*
 * Reads the georeferencing of a GeoTIFF file through the native geotiff library using platform
 * invoke. GetGeoInfos opens the TIFF, wraps it in a GTIF handle and fills a GTIFDefn struct from
 * it. It then reports the struct's PCS, GCS, datum and ellipsoid codes, a PROJ.4 string built from
 * the struct, whether the model is geographic, and the four image corners mapped to model
 * coordinates. Both native handles are released in a finally block once the work is done.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GeoLibTiffNet
{
    public class GeoLibTIFF
    {
        private const String GEOTIFFDLL = "geotiff";

        /// <summary>
        /// Native definition record filled by GTIFGetDefn through a pointer, so the field order,
        /// field types and array sizes must match the native layout exactly; any change shifts
        /// every later field and corrupts the values read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct GTIFDefn
        {
            public short Model;
            public short PCS;
            public short GCS;

            public short UOMLength;
            public double UOMLengthInMeters;

            public short UOMAngle;
            public double UOMAngleInDegrees;

            public short Datum;

            public short PM;
            public double PMLongToGreenwich;

            public short Ellipsoid;
            public double SemiMajor;
            public double SemiMinor;

            public short TOWGS84Count;
            /// <summary>
            /// Marshalled as seven doubles stored inline in the struct, not as a pointer, so
            /// SizeConst must equal the native array length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7, ArraySubType = UnmanagedType.R8)]
            public Double[] TOWGS84;

            public short ProjCode;
            public short Projection;
            public short CTProjection;

            /// <summary>
            /// ProjParm and ProjParmId are parallel inline arrays of ten entries each.
            /// </summary>
            public Int32 nParms;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.R8)]
            public double[] ProjParm;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I4)]
            public int[] ProjParmId;

            public int MapSys;
            public int Zone;

            public int DefnSet;
        }


        /// <summary>
        /// Model codes compared with GTIFDefn.Model; only the geographic value is tested below.
        /// </summary>
        const short ModelTypeProjected = 1;
        const short ModelTypeGeographic = 2;

        /// <summary>
        /// DllImport's default ANSI charset marshals the file name and mode as narrow strings; a
        /// zero handle means the open failed.
        /// </summary>
        [DllImport(GEOTIFFDLL, EntryPoint = "XTIFFOpen")]
        private static extern System.IntPtr XTIFFOpen(String filename, String mode);

        [DllImport(GEOTIFFDLL, EntryPoint = "XTIFFClose")]
        private static extern void XTIFFClose(System.IntPtr xtiff);

        [DllImport(GEOTIFFDLL, EntryPoint = "GTIFNew")]
        private static extern IntPtr GTIFNew(System.IntPtr tif);

        [DllImport(GEOTIFFDLL, EntryPoint = "GTIFFree")]
        private static extern void GTIFFree(System.IntPtr gtif);

        /// <summary>
        /// Returns nonzero when a definition was read into the struct.
        /// </summary>
        [DllImport(GEOTIFFDLL, EntryPoint = "GTIFGetDefn")]
        private static extern int GTIFGetDefn(System.IntPtr gtif, ref GTIFDefn gtifdef);

        [DllImport(GEOTIFFDLL, EntryPoint = "GTIFGetProj4Defn")]
        private static extern System.IntPtr GTIFGetProj4Defn(ref GTIFDefn param0);

        /// <summary>
        /// Converts in place: x and y go in as pixel coordinates and come back as model
        /// coordinates; nonzero means success.
        /// </summary>
        [DllImport(GEOTIFFDLL, EntryPoint = "GTIFImageToPCS")]
        private static extern int GTIFImageToPCS(System.IntPtr gtif, ref double x, ref double y);

        [DllImport(GEOTIFFDLL, EntryPoint = "GTIFGetDatumInfo")]
        private static extern int GTIFGetDatumInfo(int nDatumCode, ref System.IntPtr ppszName, ref short pnEllipsoid);

        [DllImport(GEOTIFFDLL, EntryPoint = "GTIFGetEllipsoidInfo")]
        private static extern int GTIFGetEllipsoidInfo(int nEllipsoid, ref System.IntPtr ppszName, ref double pdfSemiMajor, ref double pdfSemiMinor);

        /// <summary>
        /// 获取GEOTIFF的详细信息
        /// </summary>
        /// <param name="file">文件名</param>
        /// <param name="w">宽</param>
        /// <param name="h">高</param>
        /// <param name="proj4params">proj.4参数</param>
        /// <param name="calpoints">标定点图上坐标集合</param>
        /// <param name="islatlon">投影信息是否是经纬坐标</param>
        /// <param name="pcs">投影代码</param>
        /// <param name="gcs">椭球代码</param>
        /// <param name="datum">大地基准面代码</param>
        /// <param name="ellps">椭球体代码</param>
        public static bool GetGeoInfos(string file, int w, int h, out string proj4params, out List<List<double>> calpoints, out bool islatlon, out int pcs, out int gcs, out int datum, out int ellps)
        {
            // Handles start at zero so the finally block frees only what was actually opened.
            System.IntPtr tif = System.IntPtr.Zero;
            System.IntPtr gtif = System.IntPtr.Zero;

            // Outputs get defaults first, so a false return leaves an empty string, an empty list,
            // false and zero codes.
            proj4params = string.Empty;
            calpoints = new List<List<double>>();
            islatlon = false;
            pcs = 0; gcs = 0; datum = 0; ellps = 0;

            try
            {
                tif = XTIFFOpen(file, "r");
                if (tif != System.IntPtr.Zero)
                {
                    gtif = GTIFNew(tif);
                    GTIFDefn gtifdef = new GTIFDefn();
                    if (GTIFGetDefn(gtif, ref gtifdef) != 0)
                    {
                        pcs = gtifdef.PCS;
                        gcs = gtifdef.GCS;
                        datum = gtifdef.Datum;
                        ellps = gtifdef.Ellipsoid;
                        proj4params = GetProj4(gtifdef);
                        // True only when Model is 2; a projected model or any other value gives
                        // false.
                        islatlon = gtifdef.Model == ModelTypeGeographic;
                        // Corners are added in the order top-left, top-right, bottom-left,
                        // bottom-right; with w=1000 and h=500 the second point is pixel (1000, 0).
                        // Each entry is null if its conversion fails.
                        calpoints.Add(GetCalpoint(gtif, 0, 0));
                        calpoints.Add(GetCalpoint(gtif, w, 0));
                        calpoints.Add(GetCalpoint(gtif, 0, h));
                        calpoints.Add(GetCalpoint(gtif, w, h));
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The GTIF handle is freed before the TIFF handle it was created from.
                if (gtif != System.IntPtr.Zero)
                    GTIFFree(gtif);

                if (tif != System.IntPtr.Zero)
                    XTIFFClose(tif);
            }
        }

        /// <summary>
        /// Looks up the datum name for the definition's datum code, copying the native string into
        /// a managed one; returns an empty string if no name pointer is set.
        /// </summary>
        private static string GetDatum(GTIFDefn gtifdef)
        {
            string Datum = string.Empty;
            System.IntPtr pszName = System.IntPtr.Zero;
            short pnEllipsoid = 0;

            GTIFGetDatumInfo(gtifdef.Datum, ref pszName, ref pnEllipsoid);
            if (pszName != System.IntPtr.Zero)
            {
                Datum = Marshal.PtrToStringAnsi(pszName);
            }

            return Datum;
        }

        /// <summary>
        /// Same lookup for the ellipsoid name; the semi-axis values are fetched but only the name
        /// is returned.
        /// </summary>
        private static string GetEllipsoid(GTIFDefn gtifdef)
        {
            string Ellipsoid = string.Empty;
            System.IntPtr pszName = System.IntPtr.Zero;
            double pdfSemiMajor = 0; // Earth's semimajor axis in unspecified linear (meter assumed) units. 
            double pdfSemiMinor = 0;

            GTIFGetEllipsoidInfo(gtifdef.Ellipsoid, ref pszName, ref pdfSemiMajor, ref pdfSemiMinor);
            if (pszName != System.IntPtr.Zero)
            {
                Ellipsoid = Marshal.PtrToStringAnsi(pszName);
            }

            return Ellipsoid;
        }

        private static string GetProj4(GTIFDefn gtifdef)
        {
            string proj4defn = string.Empty;
            // The struct goes by reference because the native function takes a pointer; the
            // returned native string is decoded as ANSI into a managed string.
            proj4defn = Marshal.PtrToStringAnsi(GTIFGetProj4Defn(ref gtifdef));

            return proj4defn;
        }

        private static List<double> GetCalpoint(System.IntPtr gtif, double x, double y)
        {
            // x and y are value parameters, so the in-place conversion below leaves the caller's
            // values untouched while the list keeps the pixel pair first; a successful call yields
            // [px, py, X, Y].
            List<double> corresCoord = new List<double>() { x, y };
            if (GTIFImageToPCS(gtif, ref x, ref y) != 0)
            {
                corresCoord.Add(x);
                corresCoord.Add(y);
                return corresCoord;
            }
            return null;
        }
    }
}
