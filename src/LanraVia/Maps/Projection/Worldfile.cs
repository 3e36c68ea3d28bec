using LanraVia.Geo;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// Reads/Writes Worldfiles which describe the transformation of image pixels to a projected coordinate system                                                     
    /// </summary>
    public class Worldfile
    {
        /// <summary>
        /// Fields follow the six-line worldfile order: x scale, two rotation terms, y scale, origin
        /// x, origin y.
        /// </summary>
        double scale_x = 0, rot_x = 0, rot_y = 0, scale_y = 0;                                                      
        double origin_x = 0, origin_y = 0;

        public double ScaleX { [MethodImpl(MethodImplOptions.NoInlining)] get => scale_x; [MethodImpl(MethodImplOptions.NoInlining)] set => scale_x = value; }
        public double RotX { [MethodImpl(MethodImplOptions.NoInlining)] get => rot_x; [MethodImpl(MethodImplOptions.NoInlining)] set => rot_x = value; }
        /// <summary>
        /// rotation form south arrow (spanning from the top edge of image) to west arrow (spanning from the left edge of image)
        /// </summary>
        public double RotY { [MethodImpl(MethodImplOptions.NoInlining)] get => rot_y; [MethodImpl(MethodImplOptions.NoInlining)] set => rot_y = value; }
        /// <summary>
        /// upside down model, equivalent to negative scale_y in worldfile format
        /// </summary>
        public double ScaleY { [MethodImpl(MethodImplOptions.NoInlining)] get => scale_y; [MethodImpl(MethodImplOptions.NoInlining)] set => scale_y = value; }
        /// <summary>
        /// Top left corner, this is a center of pixel, so be careful.
        /// </summary>
        public double OriginX { [MethodImpl(MethodImplOptions.NoInlining)] get => origin_x; [MethodImpl(MethodImplOptions.NoInlining)] set => origin_x = value; }
        public double OriginY { [MethodImpl(MethodImplOptions.NoInlining)] get => origin_y; [MethodImpl(MethodImplOptions.NoInlining)] set => origin_y = value; }

        /// <summary>
        /// Most basic type valid downright model (upside down ist missing).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Worldfile(double originx, double originy)
        {
            // One unit per pixel, with y falling as the row index grows, which is the usual
            // north-up image layout.
            this.ScaleX = 1;
            this.ScaleY = -1;
            this.OriginX = originx;
            this.OriginY = originy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Worldfile(string file_content)
        {
            List<double> result = Coordinatesystems.ParseNumbers(file_content);
            // Content with any count other than six numbers leaves all values at zero, so IsValid
            // is false.
            if (result.Count == 6)
            {
                ScaleX = result[0];
                RotX = result[1];
                RotY = result[2];
                ScaleY = result[3];
                OriginX = result[4];
                OriginY = result[5];
            }
        }


        /// <summary>
        /// Computes the filename by using the common rule to name the worldfile after its underlying images.
        /// For a three letter extension the first and last letter are kept and a "w" is appended (jpg gives jgw, png gives pgw)
        /// according to the rule stated at http://en.wikipedia.org/wiki/World_file#cite_note-1.
        /// For other extensions the filename is the image name with "w" appended.
        /// </summary>
        /// <param name="imagefilename">full name with path and extention </param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ComputeFilename(string imagefilename)
        {
            string path = Path.GetDirectoryName(imagefilename);
            //Format is: along the lines of "c:\path", "filename", ".jpg" (or jpeg or png)
            string name = Path.GetFileNameWithoutExtension(imagefilename); string extension = Path.GetExtension(imagefilename);

            string result;
            // Length 4 means a dot plus three letters, e.g. ".jpg" gives "map.jgw"; other lengths,
            // such as ".jpeg", append "w" to the full name.
            if (extension.Length == (3 + 1))
            {
                // The path is rebuilt from directory and name, keeping the first and last
                // extension letters.
                result = Path.Combine(path, name + "." + extension[1] + extension[3] + "w");
            }
            else
            {
                result = (imagefilename + "w");
            }

            return (result);
        }

        /// <summary>
        /// returns lines separated by "\n"
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetContentToWrite()
        {
            if (IsValid)
            {
                // Every value uses the same US number format, so the decimal separator is always a
                // dot, whatever the culture.
                return (string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n", Units.FormatDouble7US(ScaleX), Units.FormatDouble7US(RotX), Units.FormatDouble7US(RotY), Units.FormatDouble7US(ScaleY), Units.FormatDouble7US(OriginX), Units.FormatDouble7US(OriginY)));
            }
            // An invalid worldfile produces empty content rather than zeros.
            return (string.Empty);
        }

        /// <summary>
        /// A zero scale makes the pixel mapping collapse; an origin exactly at zero on either axis
        /// is also treated as invalid.
        /// </summary>
        public bool IsValid { [MethodImpl(MethodImplOptions.NoInlining)] get => (ScaleX != 0 && ScaleY != 0 && OriginX != 0 && OriginY != 0); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Worldfile(List<CalibrationInfo.CalibrationPoint> cal_points)
        {

        }
    }
}
