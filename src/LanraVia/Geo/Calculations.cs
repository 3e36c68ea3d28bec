/*
 * Static geodesy helpers for coordinates in decimal degrees: time conversion, distances, courses,
 * projection onto segments, destination points, horizon and camera-altitude estimates, and a
 * filter that thins a track log. The overloads that take a Coordinate unpack Latitude and
 * Longitude and pass them to the double versions, so both forms use the same formula. Distances
 * come in three kinds: a flat distance in degrees (CalcDistDegreeQuick), a central angle in
 * degrees (CalcDistanceDegree), and metres on a 6367000 m sphere (CalcDistanceMeter). Speed,
 * point-to-line and great-circle checks are built on the metre version. The only shared state is
 * lastpos, which TracklogResolutionNewPosition reads and replaces, so that method's result depends
 * on the order of its calls.
 */
using System;
using LanraVia.Db;

namespace LanraVia.Geo
{
    public class Calculations
    {
        /// <summary>
        /// Last position accepted by TracklogResolutionNewPosition, held as a clone and shared by
        /// all callers; null until the first valid position arrives.
        /// </summary>
        private static Coordinate lastpos = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DateTime ConvertUnixtime(int unixtime)
        {
            // The epoch DateTime has Kind Unspecified, so the result carries no UTC marker; for
            // example, 86400 gives one day after the epoch.
            DateTime dt = new DateTime(1970, 1, 1);
            return dt.AddSeconds(unixtime);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistDegreeQuick(double lat1, double lon1, double lat2, double lon2)
        {
            // A flat Euclidean distance in degrees, with longitude not scaled by cos(latitude):
            // (0,0) to (3,4) gives 5.
            double latDiff = lat1 - lat2;
            double lonDiff = lon2 - lon1;
            return Math.Sqrt((latDiff * latDiff + lonDiff * lonDiff));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Coordinate FindClosestPoint(Coordinate check, out int index, params Coordinate[] points)
        {
            // Starts at MaxValue so the first non-null point always wins; the strict < keeps the
            // earliest index on ties. If points is empty or all null, the method returns null with
            // index -1.
            double min = double.MaxValue;
            Coordinate closest = null;
            index = -1;
            for (int i = 0; i < points.Length; i++)
            {
                Coordinate p = points[i];
                if (p == null) continue;

                // Ranks points by central angle (great-circle) rather than the quick flat
                // distance.
                double dist = CalcDistanceDegree(check, p);
                if (dist < min)
                {
                    min = dist;
                    closest = p;
                    index = i;
                }
            }

            return closest;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistDegreeQuick(Coordinate p1, Coordinate p2)
        {
            return CalcDistDegreeQuick(p1.Latitude, p1.Longitude, p2.Latitude, p2.Longitude);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalSpeedMeterSec(Coordinate p1, Coordinate p2, double d_meter = 0)
        {
            // A d_meter of 0 means "not supplied", so the distance is computed here; a caller
            // passing a known distance skips the trigonometry.
            if (d_meter == 0)
            {
                d_meter = CalcDistanceMeter(p1, p2);
            }
            double timediff = (p2.Datetime - p1.Datetime).TotalSeconds;

            // Identical or reversed timestamps give 0 instead of dividing by zero or returning a
            // negative speed; for example, 100 m over 20 s gives 5 m/s.
            if (timediff > 0)
            {
                return d_meter / timediff;
            }
            else
            {
                return 0;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Coordinate CenterForward(Coordinate location, double course, LocationArea mapwindowarea)
        {
            // Uses half the window's size in degrees, so the result lies on the ellipse inscribed
            // in the window around location.
            double mapx = mapwindowarea.Width / 2;
            double mapy = mapwindowarea.Height / 2;
            // Turns a compass course (0 = north, clockwise) into a math angle (0 = east,
            // counter-clockwise): course 0 gives 90°, so dx = 0 and dy = half the height, a shift
            // due north; course 90 gives a shift of half the width due east.
            double angler = (90d - course) * (Math.PI / 180.0);
            double dx = mapx * Math.Cos(angler);
            double dy = mapy * Math.Sin(angler);
            Coordinate ret = new Coordinate(location.Latitude + dy, location.Longitude + dx);
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RotatePoint(double center_x, double center_y, double angle_degree, double point_x, double point_y, out double rotated_x, out double rotated_y)
        {
            // Returns early so a zero angle gives the exact input instead of values with rounding
            // noise from sin and cos.
            if (angle_degree == 0)
            {
                rotated_x = point_x;
                rotated_y = point_y;
                return;
            }
            double angle_radian=angle_degree * (Math.PI / 180);
            double sinus=Math.Sin(angle_radian);
            double cosinus=Math.Cos(angle_radian);
            // translate point back to origin:
            point_x -= center_x;
            point_y -= center_y;

            // rotate point
            double xnew = point_x * cosinus - point_y * sinus;
            // Standard counter-clockwise rotation for a positive angle: rotating (1,0) by 90°
            // about (0,0) gives about (0,1).
            double ynew = point_x * sinus + point_y * cosinus;

            // translate point back:
            rotated_x = xnew + center_x;
            rotated_y = ynew + center_y;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistanceMeter(Coordinate p1, Coordinate p2)
        {
            return CalcDistanceMeter(p1.Latitude, p1.Longitude, p2.Latitude, p2.Longitude);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistanceDegree(Coordinate p1, Coordinate p2)
        {
            return CalcDistanceDegree(p1.Latitude, p1.Longitude, p2.Latitude, p2.Longitude);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistanceMeter(double lat1, double lon1, double lat2, double lon2)
        {
            // Spherical law of cosines; the acos term is the central angle in radians.
            double radlat1 = Math.PI * lat1/180;
            double radlat2 = Math.PI * lat2/180;
            double theta = lon1-lon2;
            double radtheta = Math.PI * theta/180;
            double dist = Math.Acos(Math.Sin(radlat1) * Math.Sin(radlat2) + Math.Cos(radlat1) * Math.Cos(radlat2) * Math.Cos(radtheta));
            // For identical or near-identical points, rounding can push the acos argument just
            // past 1, which gives NaN; such pairs are reported as 0.
            if (double.IsNaN(dist))
            {
                return 0;
            }
            // Scales radians by a 6367000 m sphere radius, so 1° of latitude is about 111125 m.
            dist = dist * 6367000;

            return dist;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double MeterToDegree(double distancemeter)
        {
            // Metres per full circle; 111125 m maps to about 1.0°, in line with
            // CalcDistanceMeter's radius.
            double circmeter = 40005040.85081243d;
            return (distancemeter / circmeter) * 360;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistanceDegree(double lat1, double lon1, double lat2, double lon2)
        {
            // Same central angle as CalcDistanceMeter, returned in degrees instead of metres.
            double radlat1 = Math.PI * lat1/180;
            double radlat2 = Math.PI * lat2/180;
            double theta = lon1-lon2;
            double radtheta = Math.PI * theta/180;
            double dist = Math.Acos(Math.Sin(radlat1) * Math.Sin(radlat2) + Math.Cos(radlat1) * Math.Cos(radlat2) * Math.Cos(radtheta));
            if (double.IsNaN(dist))
            {
                return 0;
            }
            dist = dist * 180 / Math.PI;

            return dist;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcCourse(Coordinate p1, Coordinate p2)
        {
            return CalcCourse(p1.Latitude, p1.Longitude, p2.Latitude, p2.Longitude);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcCourse(double lat1, double lon1, double lat2, double lon2)
        {
            lat1 = lat1 * Math.PI / 180;
            lat2 = lat2 * Math.PI / 180;
            lon1 = lon1 * Math.PI / 180;
            lon2 = lon2 * Math.PI / 180;

            double dLon = lon2 - lon1;
            // Difference of Mercator-projected latitudes, so the bearing is the constant
            // rhumb-line course rather than the initial great-circle course.
            double dPhi = Math.Log(Math.Tan(lat2 / 2 + Math.PI / 4) / Math.Tan(lat1 / 2 + Math.PI / 4));

            // Atan2 returns -180..180; negative values are shifted into 0..360. A point due east
            // on the equator gives dPhi = 0 and dLon > 0, so the course is 90.
            double bearing1 = Math.Atan2(dLon, dPhi) * 180 / Math.PI;
            if (bearing1 < 0)
            {
                bearing1 = 360 + bearing1;
            }

            return bearing1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcAngleBetween(double ang1, double ang2)
        {
            double fDif = 0;
            // For inputs in 0..360 the result is the smaller angle, 0..180: 350 and 10 give 340,
            // which is folded to 20.
            fDif = Math.Abs(ang1 - ang2);
            if (fDif > 180)
            {
                fDif = 360 - fDif;
            }

            return fDif;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsPointInArea(Coordinate point, LocationArea area)
        {
            // All four bounds are inclusive, so points on the edge count as inside; longitude is
            // compared directly, without any wrap across ±180.
            return (point.Latitude <= area.North
               && point.Latitude >= area.South
               && point.Longitude >= area.West
               && point.Longitude <= area.East);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistancePointLine(double llat1, double llon1, double llat2, double llon2, double lat, double lon, ref int outside, ref double plat, ref double plon)
        {
            // The helper takes x before y, so longitude is passed as x and latitude as y; its
            // planar return value is ignored, and the distance is recomputed in metres from the
            // point to the foot found.
            dist_point_to_line_Double(llon1, llat1, llon2, llat2, lon, lat, ref plon, ref plat, ref outside);
            Coordinate coofrom = new Coordinate(lat, lon);
            Coordinate cooto = new Coordinate(plat, plon);
            return CalcDistanceMeter(coofrom, cooto);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcDistancePointLine(Coordinate l1, Coordinate l2, Coordinate p, ref int outside, ref Coordinate pointonline)
        {
            // Seeds the foot point with l1 because the helper leaves plat and plon untouched when
            // l1 equals l2 or p equals l1; in those cases the result is the distance from p to l1,
            // and outside keeps the caller's value.
            double plat = l1.Latitude, plon = l1.Longitude;
            double dist = CalcDistancePointLine(l1.Latitude, l1.Longitude, l2.Latitude, l2.Longitude, p.Latitude, p.Longitude, ref outside, ref plat, ref plon);
            pointonline = new Coordinate(plat, plon);
            return dist;
        }



        /// <summary>
        /// Projects a point onto the infinite line through two points in flat x/y space. The foot
        /// point is not clamped to the segment; outside reports the side instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double dist_point_to_line_Double(double lx1, double ly1, double lx2, double ly2, double px, double py, ref double plx, ref double ply, ref int outside)
        {
            double dist = 0;
            double dx = 0;
            double dy = 0;
            double ox = 0;
            double oy = 0;
            double length = 0;
            double u = 0;

            dist = 0;
            dx = lx2 - lx1;
            dy = ly2 - ly1;

            // With a zero-length line the projection is undefined, so the method returns 0 and
            // leaves plx, ply and outside unchanged.
            if ((dx == 0 && dy == 0)) // its a point not a line segment.
            {
                return dist;
            }

            length = Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
            ox = px - lx1;
            oy = py - ly1;

            // The point lies on the first endpoint; the method returns 0 without writing the foot
            // point.
            if ((ox == 0 && oy == 0))
            {
                return dist;
            }


            // u is the projection parameter along the line: 0 at the first point and 1 at the
            // second. Line (0,0)-(2,0) with point (1,1) gives u = 2/4 = 0.5.
            u = (ox * dx + oy * dy) / Math.Pow(length, 2);

            // -1 means before the start, 1 means beyond the end and 0 means within the segment;
            // point (3,1) on the line above gives u = 1.5, so outside = 1 and the foot is (3,0).
            if (u <= 0)
            {
                outside = -1;
            }
            else
            {
                if (u >= 1)
                {
                    outside = 1;
                }
                else
                {
                    outside = 0;
                }
            }
            plx = u * dx + lx1;
            ply = u * dy + ly1;
            dist = Math.Sqrt(Math.Pow(px - plx, 2) + Math.Pow(py - ply, 2));

            // A point lying on the line gets a small positive distance rather than 0.
            if (dist == 0)
            {
                dist = 0.0001; // to remedy divide by zero
            }

            return dist;

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double DistToLineInside(double lx1, double ly1, double lx2, double ly2, double px, double py)
        {
            // double.MaxValue marks "no usable distance", so callers can take a minimum over
            // several segments and ignore these cases.
            double dist = double.MaxValue;
            double dx = 0;
            double dy = 0;
            double ox = 0;
            double oy = 0;
            double length = 0;
            double u = 0;

            dx = lx2 - lx1;
            dy = ly2 - ly1;

            if ((dx == 0 && dy == 0)) // its a point not a line segment.
            {
                return dist;
            }

            ox = px - lx1;
            oy = py - ly1;

            if ((ox == 0 && oy == 0))
            {
                return dist;
            }

            length = Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
            u = (ox * dx + oy * dy) / Math.Pow(length, 2);

            // Only projections strictly inside the segment count; line (0,0)-(2,0) with point
            // (1,1) gives 1, and with point (3,1) it gives MaxValue.
            if (u <= 0 || u >= 1)
            {
                return double.MaxValue;
            }
            double plx = u * dx + lx1;
            double ply = u * dy + ly1;
            dist = Math.Sqrt(Math.Pow(px - plx, 2) + Math.Pow(py - ply, 2));

            return dist;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool TracklogResolutionNewPosition(Coordinate newpos, int resolution_percent)
        {
            bool isok = false;

            // Zero or negative resolution turns filtering off: every position is accepted, and
            // lastpos is not updated.
            if (resolution_percent <= 0)
            {
                return true;
            }

            if (newpos.IsOk == false)
            {
                return false;
            }

            // The first valid position is always kept and becomes the reference for later
            // comparisons.
            if (lastpos == null)
            {
                lastpos = newpos.Clone();
                return true;
            }

            try
            {
                // Scales all thresholds by the percentage: 50 gives 30 s, 1000 m and 15°.
                double multi = ((double)resolution_percent) / 100.0;

                double timemax = 60 * multi;
                double meterdistancemax = 2000 * multi;
                double coursemax = 30 * multi;
                double speedmultifactormax = 10;

                double secdif = (newpos.Datetime - lastpos.Datetime).TotalSeconds;
                // A position is kept if any one threshold is exceeded since the last kept
                // position. The course test uses the raw absolute difference, so 350 against 10
                // counts as 340.
                if (secdif > timemax)
                {
                    isok = true;
                }
                if (Math.Abs(newpos.Course - lastpos.Course) > coursemax)
                {
                    isok = true;
                }
                if (CalcDistanceMeter(newpos, lastpos) > meterdistancemax)
                {
                    isok = true;
                }
                // A kept position is rejected again if the speed changes by more than 10 units per
                // second. The +0.1 avoids division by zero; a jump of 30 over 2 s gives 30/2.1 ≈
                // 14.3, so it is dropped.
                if ((isok == true) && (Math.Abs(newpos.Speed - lastpos.Speed) / (secdif + 0.1)) > speedmultifactormax)
                {
                    isok = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is only logged; isok keeps the value it had reached, and that
                // decides the result.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }

            if (isok)
            {
                // The reference moves only on acceptance, so rejected points are compared against
                // the last kept one.
                lastpos = newpos.Clone();
            }
            return isok;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double LonClip180(double lon)
        {
            // Removes one period only: 190 gives -170 and -200 gives 160, but values beyond ±540
            // stay out of range.
            if (lon < -180)
            {
                return lon + 360;
            }
            else if (lon > 180)
            {
                return lon - 360;
            }
            else
            {
                return lon;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcGreatCircleLatFromLon(double lon, double lat1, double lon1, double lat2, double lon2)
        {
            lon = lon * Math.PI / 180;
            lat1 = lat1 * Math.PI / 180;
            lat2 = lat2 * Math.PI / 180;
            lon1 = lon1 * Math.PI / 180;
            lon2 = lon2 * Math.PI / 180;
            try
            {
                // Latitude at the given longitude on the great circle through the two points, from
                // the standard intersection formula; the result is converted back to degrees.
                double lat = Math.Atan((Math.Sin(lat1) * Math.Cos(lat2) * Math.Sin(lon - lon2) - Math.Sin(lat2) * Math.Cos(lat1) * Math.Sin(lon - lon1)) / (Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(lon1 - lon2)));
                return lat * 180 / Math.PI;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CalcGreatCircleNessesary(double lat1, double lon1, double lat2, double lon2, ref double d)
        {
            // A coordinate of exactly 0 is taken as unset, so the method returns false.
            if (lat1 == 0d || lon1 == 0d || lat2 == 0d || lon2 == 0d)
            {
                return false;
            }
            // d is in kilometres. When it is 0, it is computed here and written back through ref,
            // so the caller can reuse it.
            if (d == 0)
            {
                d = CalcDistanceMeter(lat1, lon1, lat2, lon2) / 1000;
            }
            // Worth a great-circle path only beyond 500 km, with neither point at a pole and with
            // more than 1° of longitude between them.
            return (d > 500 && Math.Abs(lat1) < 90 && Math.Abs(lat2) < 90 && Math.Abs(lon1 - lon2) > 1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CalcGreatCircleNessesary(Coordinate coo1, Coordinate coo2, ref double d)
        {
            return CalcGreatCircleNessesary(coo1.Latitude, coo1.Longitude, coo2.Latitude, coo2.Longitude, ref d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Coordinate CalcPointDistCourseRough(Coordinate center, double dist_meter, double course_deg)
        {
            double angler = course_deg * (Math.PI / 180.0);

            // dx is the east component and dy the north component, using compass courses: course
            // 90 puts the whole distance into dx.
            double dx = dist_meter * Math.Sin(angler);
            double dy = dist_meter * Math.Cos(angler);

            // The latitude is converted to radians for Math.Cos. dx is the east and dy the north
            // component in metres, so course 0 moves north.
            // The "latdif" is added to longitude and the "londif" to latitude.
            double latdif = dx / (111320d * Math.Cos(center.Latitude * (Math.PI / 180.0)));
            // About 110540 m per degree of latitude, taken as constant.
            double londif = dy / 110540d;

            Coordinate ret = new Coordinate(center.Latitude + londif, center.Longitude + latdif);
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Coordinate CalcPointDistCourse(Coordinate center, double dist_meter, double course_deg)
        {
            double angler = (course_deg) * (Math.PI / 180.0);
            double lat1 = center.Latitude * (Math.PI / 180.0);
            double lon1 = center.Longitude * (Math.PI / 180.0);

            // Uses the WGS84 equator radius, not the 6367000 m used by CalcDistanceMeter.
            double Re = 6378137; //earth radius
            double d = dist_meter / Re;

            // Spherical destination-point formula for a given initial bearing and angular distance
            // d; the resulting longitude is not wrapped into -180..180.
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(angler));
            double lon2 = lon1 + Math.Atan2(Math.Sin(angler) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));

            return new Coordinate(lat2 * 180.0 / Math.PI, lon2 * 180.0 / Math.PI);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Coordinate CalcMiddleVector(Coordinate p1, Coordinate p2)
        {
            // Takes half the great-circle distance along the rhumb-line course from p1, then
            // stores that course on the result so the midpoint carries a heading.
            double dist = CalcDistanceMeter(p1, p2) / 2;
            double course = CalcCourse(p1, p2);
            var ord = CalcPointDistCourse(p1, dist, course);
            ord.Course = course;
            return ord;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double SichtweiteMeter(double earth_radius_meter, double my_altitude_meter)
        {
            // Horizon distance as arc length: the angle at the earth's centre, acos(R/(R+h)),
            // times R. With R = 6378137 and h = 100 m this is about 35.7 km.
            return Math.Acos(earth_radius_meter / (earth_radius_meter + my_altitude_meter)) * (earth_radius_meter);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double SichtweiteDegree(double earth_radius_meter, double my_altitude_meter)
        {
            // The same horizon angle, in degrees: about 0.32° for 100 m.
            return Math.Acos(earth_radius_meter / (earth_radius_meter + my_altitude_meter)) * (180 / Math.PI);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double HoheAusSichtweiteMeter(double sichtweite_meter)
        {
            // Inverse of the usual rule of thumb, distance in km = 3.57·√(height in m): 35700 m
            // gives (10)² = 100 m.
            return Math.Pow(sichtweite_meter / 1000 / 3.57, 2);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double AltToSeeArea(LocationArea area, double fov, float radius = 6378137)
        {
            // Takes the north-south angular span of the area, measured along its west edge.
            double widthangle =CalcDistanceDegree(area.North, area.West, area.South, area.West);

            // Spans over 100° return a fixed altitude of one earth radius instead of using the
            // triangle.
            if (widthangle > 100)
            {
                return 6378137d;
            }

            // Law of sines in the triangle formed by the earth's centre, the camera and the area's
            // edge: the angle at the centre is half the span and the angle at the camera is half
            // the field of view. The result is the distance from the earth's centre to the camera.
            double sidelenght = Math.Sin((180 - widthangle / 2 - fov / 2) * (Math.PI / 180)) / Math.Sin(fov * (Math.PI / 180) / 2) * radius;
           
            // Subtracting the radius turns the distance from the earth's centre into an altitude
            // above the surface.
            return sidelenght-radius;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AltToSeeAreaTest()
        {
            LocationArea testarea = LocationArea.World;

            // Calls AltToSeeArea on 100 areas, each scaled to 0.95 of the previous one; the
            // results are not kept.
            for (int t = 0; t < 100; t++)
            {
            AltToSeeArea(testarea, 70, 6378137f);
                testarea = testarea.Scale(0.95, false);
            }

        }

    }
}
