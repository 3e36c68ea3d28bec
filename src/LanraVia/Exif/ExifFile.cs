/*
 * Reads and writes the EXIF data of one image through ExifLibrary, mainly its GPS position. The
 * constructor loads the file once and sets Ok. The reading methods go through GetProperty, which
 * searches the loaded property list, and turn GPS rationals into decimal degrees or seconds.
 * TryCreateWp builds a waypoint from the photo, with name, info dump, link, coordinate and time.
 * TrySaveCoordinate writes a mark's coordinate into each linked JPEG whose stored position
 * differs, using SetCoordinate followed by Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using ExifLibrary;
using LanraVia.Db;
using LanraVia.Diagnose;
using LanraVia.Geo;

namespace LanraVia.Exif
{
    public class ExifFile
    {
        ImageFile _data;
        string _file;
        /// <summary>
        /// False when loading throws or gives an unknown format. The other instance members read
        /// _data without checking it, so callers test Ok first.
        /// </summary>
        private readonly bool _ok;

        public bool Ok
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _ok;
        }

        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExifFile(string file)
        {
            try
            {
                _data = ImageFile.FromFile(file);
                _file = file;
            }
            catch (Exception)
            {
            }
            // Load errors are swallowed above, and they show up only as Ok being false.
            _ok = (_data != null && _data.Format != ImageFileFormat.Unknown);
        }

        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryCreateWp(out WaypointEx wpex)
        {
            try
            {
                wpex = null;

                // The info text starts with the full path, then has one line per EXIF property,
                // sorted by the tag's text name so the order does not depend on the file layout.
                string info = _file;
                foreach (var prop in _data.Properties.ToList().OrderBy(p => p.Tag.ToString()))
                {
                    HelperX.AddLine(ref info, prop.Name + ":\t\t\t" + prop.ToString());
                }

                string name = System.IO.Path.GetFileNameWithoutExtension(_file);

                Waypoint wp = new Waypoint
                {
                    Coordinate = this.GetCoordinate(),
                    Name = name,
                    Info = info,
                    Links = Links.Create(name, _file),
                    Datetime = this.GetTime()
                };


                wpex = new WaypointEx(wp, null);
                // The waypoint is still returned when this is false. A photo without GPS data
                // gives no degrees (NaN) through the helpers, and IsOk on the coordinate
                // decides the result.
                return wp.Coordinate.IsOk;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DateTime GetTime()
        {
            // GPS date plus GPS time of day is preferred, e.g. a time stamp of 14, 30, 15 adds
            // 14*3600 + 30*60 + 15 = 52215 seconds to the date. Without a GPS date, the original
            // capture time is used, and without either the zero-tick DateTime.
            ExifProperty prop = GetProperty(ExifTag.GPSDateStamp);
            if (prop != null)
            {
                double s = PropertySecondsOfDay(ExifTag.GPSTimeStamp);
                return ((DateTime)prop.Value).AddSeconds(s);
            }

            prop = GetProperty(ExifTag.DateTimeOriginal);
            if (prop != null)
            {
                return ((ExifDateTime)prop).Value;
            }

            return new DateTime(0);
        }


        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate GetCoordinate()
        {

            // The sign comes from the reference tag: 1 for N or E, -1 for S or W. A missing
            // reference gives 0, so the value becomes 0 even when degrees exist; missing degrees
            // stay NaN, since NaN*0 is NaN.
            double lat = PropertyDegree(ExifTag.GPSLatitude) * PropertyHemi(ExifTag.GPSLatitudeRef);
            double lon = PropertyDegree(ExifTag.GPSLongitude) * PropertyHemi(ExifTag.GPSLongitudeRef);
            // A missing altitude or image direction reads as 0, not NaN.
            float alt = PropertyFloat(ExifTag.GPSAltitude);
            float course = PropertyFloat(ExifTag.GPSImgDirection);

            Coordinate n = new Coordinate { Latitude = lat, Longitude = lon, Altitude = alt, Course = course };
            return n;
        }

        //======================================================= reading palette
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ExifProperty GetProperty(ExifLibrary.ExifTag tag)
        {
            // Takes the first match only, so SetCoordinate removes a tag before adding it again.
            ExifProperty n = _data.Properties.FirstOrDefault(p => p.Tag == tag);
            return n;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string PropertyString(ExifTag tag)
        {
            ExifProperty p = GetProperty(tag);
            if (p == null)
                return string.Empty;

            return p.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float PropertyFloat(ExifLibrary.ExifTag tag)
        {
            ExifProperty p = GetProperty(tag);
            if (p == null)
                return 0;
            // Casts the property to an unsigned rational, and a property of another type makes the
            // cast throw.
            return ((ExifURational)p).ToFloat();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DateTime PropertyDate(ExifTag tag)
        {
            ExifProperty p = GetProperty(tag);
            if (p == null)
                return new DateTime();
            return ((ExifDateTime)p).Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double PropertyDegree(ExifTag tag)
        {
            ExifProperty p = GetProperty(tag);
            if (p != null)
            {
                if (p.Value is MathEx.UFraction32[] v)
                {

                    // Degrees, minutes and seconds are stored as three rationals, e.g. 48, 8, 30
                    // gives 48 + 8/60 + 30/3600 = 48.141666...
                    return (double)v[0] + (double)v[1] / 60 + (double)v[2] / 3600;
                }
            }
            // NaN rather than 0 marks a missing value, so a photo without a position cannot be
            // read as 0 degrees.
            return double.NaN;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double PropertySecondsOfDay(ExifTag tag)
        {
            ExifProperty p = GetProperty(tag);
            if (p != null)
            {
                if (p.Value is MathEx.UFraction32[] v)
                {
                    return (double)v[0] * 3600 + (double)v[1] * 60 + (double)v[2];
                }
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int PropertyHemi(ExifTag tag)
        {
            ExifProperty p = GetProperty(tag);
            if (p != null)
            {
                // The reference is a single ASCII byte, and anything other than S or W counts as
                // positive.
                switch ((byte)p.Value)
                {
                    case (byte)'S':
                    case (byte)'W':
                        return (int)-1;
                    default:
                        return (int)1;
                }
            }
            return 0;
        }


        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveProperty(ExifTag tag)
        {
            ExifProperty p = _data.Properties.FirstOrDefault(p1 => p1.Tag == tag);
            if (p != null)
                _data.Properties.Remove(p);
        }


        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCoordinate(Coordinate coo)
        {
            // Each tag is removed before it is added, so the file keeps one value per tag and
            // GetProperty, which takes the first match, reads the new one.
            RemoveProperty(ExifTag.GPSAltitude);
            _data.Properties.Add(ExifTag.GPSAltitude, (float)coo.Altitude);

            float[] dms = Coordinate.ToDms(coo.Latitude);
            RemoveProperty(ExifTag.GPSLatitude);
            _data.Properties.Add(ExifTag.GPSLatitude, dms[0], dms[1], dms[2]);

            RemoveProperty(ExifTag.GPSLatitudeRef);
            // A latitude of exactly zero is written as N, and a longitude of zero as E below.
            _data.Properties.Add(ExifTag.GPSLatitudeRef, coo.Latitude >= 0 ? (byte)'N' : (byte)'S');

            float[] dmsl = Coordinate.ToDms(coo.Longitude);
            RemoveProperty(ExifTag.GPSLongitude);
            _data.Properties.Add(ExifTag.GPSLongitude, dmsl[0], dmsl[1], dmsl[2]);

            RemoveProperty(ExifTag.GPSLongitudeRef);
            _data.Properties.Add(ExifTag.GPSLongitudeRef, coo.Longitude >= 0 ? (byte)'E' : (byte)'W');
        }


        //===================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            _data.Save(_file);
            // Reloading lets later reads, such as GetCoordinate right after Save, see what was
            // written to the file.
            _data = ImageFile.FromFile(_file); // neu einlesen
        }


        //============ Checks
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NeedSave(IMark mark)
        {
            // True only when the mark has links and the bit value 8192 is set in its Flags.
            return mark.Links != null && HelperX.IsFlagSet(mark.Flags, 8192);
        }

        //=================================
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TrySaveCoordinate(IMark mark)
        {
            bool found = false;
            // Each link is handled on its own: an error in one file is swallowed and the loop
            // moves on to the next.
            foreach (Link foto in mark.Links)
            {
                try
                {
                    if (foto.IsJpg)
                    {
                        ExifFile ex = new ExifFile(foto.Address);
                        if (ex.Ok)
                        {
                            var coo = (mark as IMarkPoint).Coordinate;
                            var fco = ex.GetCoordinate();

                            // Files already within the tolerance are left untouched, so unchanged
                            // photos are not rewritten; found turns true once any file has been
                            // written.
                            if (!Coordinate.IsCoordinatesClose(coo, fco, 0.0001, 1))
                            {
                                ex.SetCoordinate(coo);
                                ex.Save();

                                fco = ex.GetCoordinate();
                                found = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return found;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string InfoString()
        {
            StringBuilder b = new StringBuilder();
            return b.ToString();
        }
    }
}
