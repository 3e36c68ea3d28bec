/*
 * Turns a map file path into a MapItem, reading calibration from a companion BIN file or from a
 * key=format=value BRU/KAL text file. Convert tries the BIN reader first, then the text reader,
 * and falls back to an uncalibrated item. Both readers resolve their input through
 * GetQv7BinMapFilePath and return null on any exception, so an unreadable source just passes
 * control to the next one. Each reader copies non-empty calibration points and maps a stored
 * projection mode onto CalMode, ProjParams and CalPointsAreLatLon before it builds the MapItem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Linq;
using Qv7.Declares;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Maps.Projection;

namespace SylaNor.Maps.Source.Cal
{
    public class CalConverter
    {
        public CalConverter()
        {
        }

        /// <summary>
        /// Converts a full file path of an BRU, KAL or bin/map file to a MapItem nascence.
        /// </summary>
        /// <param name='filename'>
        /// Filename of BRU, KAL or bin/map file.
        /// </param>
        static public MapItem Convert(string filename)
        {
            MapItem item;
            // Try to load Qv7 BIN/MAP file
            item = OpenQv7BinMap(filename);
            // A null here means the BIN file was absent or could not be read; the reason is not
            // kept.
            if (item == null)
                // Try to load BRU/KAL file
                item = OpenBruKal(filename);
            if (item == null)
                // Copy basic map
                item = MapItem.NewMapNotCalibrated(filename);
            // Url is set on whichever item was produced, so the source path is kept in all three
            // cases.
            item.Url = filename;
            return item;
        }

        /// <summary>
        /// Gets the file path of the qv7 bin map.
        /// </summary>
        /// <returns>The file path.</returns>
        /// <param name="filename">Filename.</param>
        /// <param name="ext2">Extension to append.</param>
        static private string GetQv7BinMapFilePath(string filename, string ext2)
        {
            // Setze erweiterung ans ende entfernt die 3.te wobei egal ist ob .map,...
            string path = Path.GetDirectoryName(filename);
            string f = Path.GetFileNameWithoutExtension(filename);
            string ext1 = Path.GetExtension(filename).Replace(".", "");
            // Example: "/maps/a.jpg" with "BIN" gives "/maps/a.jpg.BIN"; with an empty ext2 the
            // result is the input path itself, and that is how OpenBruKal reads the given file
            // directly.
            string neuerPath = Path.Combine(path, f) + "." + ext1 + (ext2.Length > 0 ? "." + ext2 : "");
            // Looks up the built name in its directory without regard to case, so an on-disk
            // "a.jpg.bin" is returned with its real casing; if nothing matches, the built path is
            // kept.
            neuerPath = Directory.GetFiles(path, Path.GetFileName(neuerPath), new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive }).FirstOrDefault() ?? neuerPath;
            // Only for an "image" extension: when the companion file is missing, the first file in
            // the same directory with extension ext2 is used instead, and null is returned if
            // there is none.
            if (ext1.ToLower().Equals("image") && !File.Exists(neuerPath))
            {
                // Try search for map file!
                neuerPath = Directory.GetFiles(path, "*." + ext2, new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive }).FirstOrDefault();
            }
            return neuerPath;
        }

        static private MapItem OpenQv7BinMap(string filename)
        {
            try
            {
                // Reads calibration from the companion file named like the input plus ".BIN".
                string newPath = GetQv7BinMapFilePath(filename, "BIN");
                // File.Exists is false both for a missing file and for a null path, so either case
                // ends in a null result.
                if (File.Exists(newPath))
                {
                    using (FileStream fsBIN = File.OpenRead(newPath))
                    {
                        var bf = new ChangeDeserializationClasses();
                        // The cast throws if the stream holds a different type, and the catch
                        // below turns that into a null result.
                        Qv7.Declares.CalibrationInfo ci = (Qv7.Declares.CalibrationInfo) bf.Deserialize(fsBIN);

                        LanraVia.Maps.Projection.CalibrationInfo calibration = new LanraVia.Maps.Projection.CalibrationInfo();
                        // Only non-empty points are copied, with longitude going into X and
                        // latitude into Y of the geo point.
                        foreach (CalibrationPoint cp in ci.c)
                        {
                            if (!cp.IsEmpty)
                            {
                                calibration.CalibrationPoints.Add(new LanraVia.Maps.Projection.CalibrationInfo.CalibrationPoint()
                                {
                                    GeoPoint = new LanraVia.Maps.Projection.CalibrationInfo.Point()
                                    { X = cp.lon, Y = cp.lat },
                                    MapPoint = new LanraVia.Maps.Projection.CalibrationInfo.Point()
                                    { X = cp.x, Y = cp.y }
                                });
                            }
                        }
                        calibration.Datum = ci.mapdatum.ToQvxGeoDatum();
                        // The mode fixes how the points are read. Proj and Ruler keep lat/lon
                        // points, while Grid and ProjGrid treat them as projected coordinates, and
                        // Grid takes its projection parameters from the converted grid. Any other
                        // mode leaves CalMode and the related fields as the new CalibrationInfo
                        // starts them.
                        if (ci.proj_mode == "Proj")
                        {
                            calibration.CalMode = CalMode.UsingCustomProjection;
                            calibration.ProjParams = ci.projparams;
                            calibration.CalPointsAreLatLon = true;
                        }
                        
                        else if (ci.proj_mode == "Ruler")
                        {
                            calibration.CalMode = CalMode.Ruler;
                            calibration.CalPointsAreLatLon = true;
                        }
                        else if (ci.proj_mode == "Grid")
                        {
                            calibration.Grid7 = ci.mapgrid.ToQvxGeoGrid();
                            calibration.CalMode = CalMode.UsingCustomProjection;
                            calibration.ProjParams = calibration.Grid7.ProjParams;
                            calibration.CalPointsAreLatLon = false;
                        }
                        else if (ci.proj_mode == "ProjGrid")
                        {
                            calibration.CalMode = CalMode.UsingCustomProjection;
                            calibration.ProjParams = ci.projparams;
                            calibration.CalPointsAreLatLon = false;
                        }

                        // The cast to int drops any fractional part of the stored scale.
                        return new MapItem()
                        {
                            Name = ci.Name,
                            Info = ci.header.info,
                            Calibration = calibration,
                            Scale = (int)ci.scale_map,
                            AreaNorth = ci.area.North,
                            AreaWest = ci.area.West,
                            AreaSouth = ci.area.South,
                            AreaEast = ci.area.East,
                        };
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }


        /// <summary>
        /// Opens the file as calibrated map image.
        /// </summary>
        /// <returns>The file as map.</returns>
        /// <param name="filename">Filename.</param> Bru/Kal
        static private MapItem OpenBruKal(string filename)
        {
            try
            {
                string newPath = GetQv7BinMapFilePath(filename, string.Empty);
                if (File.Exists(newPath))
                {
                    Dictionary<string, object> values = new Dictionary<string, object>();
                    foreach (string s in File.ReadAllLines(newPath, Encoding.Latin1))   // ANSI text; UTF-7 took each "+" (proj strings) as a shift
                    {
                        // Splitting into at most three parts keeps any '=' inside the value; lines
                        // with fewer than three parts are skipped.
                        var record = s.Split(new char[] { '=' }, 3);
                        if (record.Length == 3)
                        {
                            for (int i = 0; i <= record.Length - 1; i++)
                                {record[i] = record[i].Trim();}
                            if (string.IsNullOrEmpty(record[2]))
                            {
                                // An empty value is stored as null, and casting such an entry to
                                // double later throws, which rejects the whole file.
                                values.Add(record[0], null);
                            }
                            else
                            {
                                object o = null;
                                // The middle field is a numeric format code. A non-numeric code
                                // makes int.Parse throw, and a code not handled below leaves the
                                // value null.
                                CalFormat format = (CalFormat)int.Parse(record[1]);
                                switch (format)
                                {
                                    case CalFormat.c_boolean:
                                        // Only the exact text "1" counts as true.
                                        o = (record[2] == "1");
                                        break;
                                    case CalFormat.c_byte:
                                        o = System.Convert.ToByte(record[2]);
                                        break;
                                    case CalFormat.c_integer:
                                        o = System.Convert.ToInt64(record[2]);
                                        break;
                                    case CalFormat.c_double:
                                        o = Units.StringToDouble(record[2]);
                                        break;
                                    case CalFormat.c_coord:
                                        o = Units.StringToDouble(record[2]);
                                        break;
                                    case CalFormat.c_string:
                                        o = record[2];
                                        break;
                                    case CalFormat.c_memo:
                                        // Memo values encode line breaks as "<$0D>", and these are
                                        // turned back into Environment.NewLine.
                                        o = record[2].Replace("<$0D>", Environment.NewLine);
                                        break;
                                }
                                // Add throws on a repeated key, so a file with a duplicate key
                                // yields null.
                                values.Add(record[0], o);
                            }
                        }
                    }

					LanraVia.Maps.Projection.CalibrationInfo calibration = new LanraVia.Maps.Projection.CalibrationInfo();

                    var cps = new List<LanraVia.Maps.Projection.CalibrationInfo.CalibrationPoint>();
                    // Reads CalPoint1 to CalPoint9. Each point needs map_x, map_y, lat and lon
                    // entries holding doubles; otherwise the lookup or the unboxing throws and the
                    // file is rejected.
                    for (int i=1; i<=9; i++)
                    {
                        var keyStart = "CalPoint" + i.ToString() + ".";
                        double X = (double)values[keyStart + "map_x"];
                        double Y = (double)values[keyStart + "map_y"];
                        double addNorthing = (double)values[keyStart + "lat"];
                        double addEasting = (double)values[keyStart + "lon"];
                        // The test uses the sum of all four values, so an all-zero slot counts as
                        // unused and is left out. Kept points are packed, so a list index need not
                        // match the CalPoint number.
                        if (X + Y + addNorthing + addEasting != 0)
                        {
                            calibration.CalibrationPoints.Add(new()
                            {
                                GeoPoint = new()
                                { X = addEasting, Y = addNorthing },
                                MapPoint = new()
                                { X = X, Y = Y }
                            });
                        }

                        // Save all 9 calpoints, each at its number. In case of change projection to grid we need the points.
                        cps.Add(new()
                        {
							GeoPoint = new()
							{ X = addEasting, Y = addNorthing },
							MapPoint = new()
							{ X = X, Y = Y }
						});
                    }

                    // It seems here ist MAPDatum in other format - LatLonDatum
                    calibration.Datum = new LanraVia.Maps.Projection.GeoDatum((string)values["LatLonDatum"]);
                    // An unmatched mode keeps the points as read and sets no mode; a missing
                    // CalMode key throws and rejects the file.
                    if ((string)values["CalMode"] == "Proj")
                    {
                        calibration.CalMode = CalMode.UsingCustomProjection;
                        calibration.ProjParams = (string)values["CustomProjLookup"];
                        calibration.CalPointsAreLatLon = true;
                    }
                    else if ((string)values["CalMode"] == "Grid")
                    {
						// Grid coordinates come from the MAPGridSystem and LatLonDatum entries,
						// and the projection parameters are taken from that grid.
						calibration.Grid7 = new LanraVia.Maps.Projection.GeoGrid((string)values["MAPGridSystem"], (string)values["LatLonDatum"]);
						calibration.CalMode = CalMode.UsingCustomProjection;
						calibration.ProjParams = calibration.Grid7.ProjParams;
						calibration.CalPointsAreLatLon = false;

						// Ersetze alle Kalibrierungspunkte für Grid
						calibration.CalibrationPoints[1].GeoPoint.X = cps[2].GeoPoint.X;
						// Together with the line above, this rebuilds points 1 to 3. Point 1 gets
						// CalPoint3's easting, CalPoint1's northing and CalPoint3's map position.
						// Point 2 gets CalPoint1's easting, CalPoint3's northing and CalPoint7's
						// map position. Point 3 gets CalPoint3's easting and northing with
						// CalPoint9's map position. Point 0 stays as read. At least four points
						// must have been kept, or the indexing throws and the file is rejected.
						calibration.CalibrationPoints[2].GeoPoint.X = cps[0].GeoPoint.X;
						calibration.CalibrationPoints[3].GeoPoint.X = cps[2].GeoPoint.X;
						calibration.CalibrationPoints[1].GeoPoint.Y = cps[0].GeoPoint.Y;
						calibration.CalibrationPoints[2].GeoPoint.Y = cps[2].GeoPoint.Y;
						calibration.CalibrationPoints[3].GeoPoint.Y = cps[2].GeoPoint.Y;
						calibration.CalibrationPoints[1].MapPoint.X = cps[2].MapPoint.X;
						calibration.CalibrationPoints[1].MapPoint.Y = cps[2].MapPoint.Y;
						calibration.CalibrationPoints[2].MapPoint.X = cps[6].MapPoint.X;
						calibration.CalibrationPoints[2].MapPoint.Y = cps[6].MapPoint.Y;
						calibration.CalibrationPoints[3].MapPoint.X = cps[8].MapPoint.X;
						calibration.CalibrationPoints[3].MapPoint.Y = cps[8].MapPoint.Y;

						// Bei grid nur den obersten 4. Punkte werden dort nur verwendet?
						calibration.CalibrationPoints = calibration.CalibrationPoints.Take(4).ToList();
					}
                    else if ((string)values["CalMode"] == "Custom" || (string)values["CalMode"] == "Ruler")
                    {
                        // Custom and Ruler are both read as a Ruler calibration on lat/lon points.
                        calibration.CalMode = CalMode.Ruler;
                        calibration.CalPointsAreLatLon = true;
                    }
                    else if ((string)values["CalMode"] == "Proj+Grid")
                    {
                        calibration.CalMode = CalMode.Ruler;
                        calibration.CalPointsAreLatLon = true;
                        
						// Bei Proj+Grid ist die Kalibrierung gemischt Ruler und UTM

						// Verwende die unteren drei Punkte wie bei Ruler
						calibration.CalibrationPoints[3].GeoPoint.X = cps[0].GeoPoint.X;
						// With the line above, geo points 3 to 8 form a three-by-three pattern.
						// Easting cycles through CalPoint1, 2 and 3, and northing is CalPoint2's
						// for points 3 to 5 and CalPoint3's for points 6 to 8. Points 1 and 2 only
						// get CalPoint1's northing, and map positions stay as read. All nine
						// points must have been kept, or index 8 throws.
						calibration.CalibrationPoints[4].GeoPoint.X = cps[1].GeoPoint.X;
						calibration.CalibrationPoints[5].GeoPoint.X = cps[2].GeoPoint.X;
						calibration.CalibrationPoints[6].GeoPoint.X = cps[0].GeoPoint.X;
						calibration.CalibrationPoints[7].GeoPoint.X = cps[1].GeoPoint.X;
						calibration.CalibrationPoints[8].GeoPoint.X = cps[2].GeoPoint.X;
						calibration.CalibrationPoints[8].GeoPoint.Y = cps[2].GeoPoint.Y;
						calibration.CalibrationPoints[7].GeoPoint.Y = cps[2].GeoPoint.Y;
						calibration.CalibrationPoints[6].GeoPoint.Y = cps[2].GeoPoint.Y;
						calibration.CalibrationPoints[5].GeoPoint.Y = cps[1].GeoPoint.Y;
						calibration.CalibrationPoints[4].GeoPoint.Y = cps[1].GeoPoint.Y;
						calibration.CalibrationPoints[3].GeoPoint.Y = cps[1].GeoPoint.Y;
						calibration.CalibrationPoints[2].GeoPoint.Y = cps[0].GeoPoint.Y;
						calibration.CalibrationPoints[1].GeoPoint.Y = cps[0].GeoPoint.Y;
					}
					else if ((string)values["CalMode"] == "ProjGrid")
                    {
                        calibration.CalMode = CalMode.UsingCustomProjection;
                        // The zone is the CGrid2 entry as text, so 32 gives "+proj=utm +zone=32";
                        // a null entry throws and rejects the file.
                        calibration.ProjParams = "+proj=utm +zone=" + (values["CGrid2"].ToString());
												
						// Utm = Grid - Ersetze alle Kalibrierungspunkte für Grid
						calibration.CalibrationPoints[1].GeoPoint.X = cps[2].GeoPoint.X;
						// Uses the same point rewrite and four-point cut as the Grid branch.
						calibration.CalibrationPoints[2].GeoPoint.X = cps[0].GeoPoint.X;
						calibration.CalibrationPoints[3].GeoPoint.X = cps[2].GeoPoint.X;
						calibration.CalibrationPoints[1].GeoPoint.Y = cps[0].GeoPoint.Y;
						calibration.CalibrationPoints[2].GeoPoint.Y = cps[2].GeoPoint.Y;
						calibration.CalibrationPoints[3].GeoPoint.Y = cps[2].GeoPoint.Y;
						calibration.CalibrationPoints[1].MapPoint.X = cps[2].MapPoint.X;
						calibration.CalibrationPoints[1].MapPoint.Y = cps[2].MapPoint.Y;
						calibration.CalibrationPoints[2].MapPoint.X = cps[6].MapPoint.X;
						calibration.CalibrationPoints[2].MapPoint.Y = cps[6].MapPoint.Y;
						calibration.CalibrationPoints[3].MapPoint.X = cps[8].MapPoint.X;
						calibration.CalibrationPoints[3].MapPoint.Y = cps[8].MapPoint.Y;

						// Bei grid nur den obersten 4. Punkte werden dort nur verwendet?
						calibration.CalibrationPoints = calibration.CalibrationPoints.Take(4).ToList();
                    }
                    

					// Convert.ToInt32 accepts an integer or a double entry and rounds a double; a
					// null scale gives 0. The area bounds must be stored as doubles.
					return new MapItem()
                    {
                        Name = (string)values["name"],
                        Info = (string)values["info_caption"],
                        Scale = System.Convert.ToInt32(values["scale_map"]),
                        Calibration = calibration,
                        AreaNorth = (double)values["MapArea.North"],
                        AreaWest = (double)values["MapArea.West"],
                        AreaSouth = (double)values["MapArea.South"],
                        AreaEast = (double)values["MapArea.East"],
                    };
                }
            }
            catch (Exception)
            {
            }
            // Reached when the file is missing or any step above threw.
            return null;
        }
    }
}
