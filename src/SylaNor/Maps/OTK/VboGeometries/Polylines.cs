/*
 * Builds OpenGL vertex and index buffers for map polylines, and draws them. Each builder turns
 * segment coordinates into world positions through the world shape and adds its Offset. It then
 * fills a VertexBuffer, sets the index list and primitive mode, and wraps the buffer in a
 * VertexArray tagged with the shader type that reads it. PolylinesOpen splits a line's LatLons
 * into segments and hands them to PolylinesThick. The thick builders emit LinesAdjacency
 * primitives of four indices each, and DrawPolylines renders a built array with a style in an
 * optional outline pass and a main colour pass.
 */
using SylaNor.Maps.World.Shape;
using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK.Graphics.OpenGL;
using LanraVia.Geo;
using LanraVia.Cyterix;
using OpenTK;
using LanraVia.Db;
using LanraVia.Db.Style;
using QvxAppShared;

namespace SylaNor.Maps.OTK.VboGeometries
{
    public class Polylines
    {
        #region Vertices

        /// <summary>
        /// Turns a line into Segments. Without OuterInnerIdx, all points form one segment;
        /// otherwise each pair of neighbouring indices bounds a segment, with the start included
        /// and the end excluded. For indices {0, 5, 9}, the segments hold points 0–4 and 5–8.
        /// </summary>
        internal static VertexArray<UniVertex> PolylinesOpen(Line line, IWorldShape wg)
        {
            var lls = line.LatLons;

            var segs = new Segments();

            if (lls.OuterInnerIdx == null)
            {
                var s1 = new Segment();

                segs.Add(s1);

                foreach (var l in lls)
                {
                    s1.Add(new LL { Lat =l.Lat , Lon = l.Lon });
                }
            }
            else
            {
                for (var j = 1; j < lls.OuterInnerIdx.Length; j++)
                {
                    var s1 = new Segment();
                    segs.Add(s1);
                    for (var i = lls.OuterInnerIdx[j - 1]; i < lls.OuterInnerIdx[j]; i++)
                    {
                        s1.Add(new LL { Lat = lls[i].Lat, Lon = lls[i].Lon });
                    }
                }
            }

            return PolylinesThick (segs, wg);
        }

        /// <summary>
        /// Adds one vertex per point, indexed 0, 1, 2 … across all segments in order. The flag
        /// picks Points mode when set; otherwise one LineStrip runs over every index.
        /// </summary>
        internal static VertexArray<UniVertex> PolylinesPoints(Segments segs, IWorldShape wg, bool skipLastPoint)
        {
            var db = new VertexBuffer<UniVertex>(UniVertex.SizeInBytes, segs.CountPoints, sizeof(uint));

            var va = new List<uint>();

            // Starts at -1 and is raised before each use, so the first vertex gets index 0.
            var counter = -1;
            foreach (var seg in segs)
            {
                var cn = seg.Count - 1;
                for (var p = 0; p <= cn; p++)
                {
                    var v = wg.CoordinateToWorld(seg[p].Coordinate) + wg.Offset;

                    db.Add(new UniVertex(v));
                    counter++;
                    va.Add((uint)counter);
                }
            }

            db.SetDrawElements(va.ToArray(), skipLastPoint?BeginMode.Points:BeginMode.LineStrip );

            var vi = new VertexArray<UniVertex>(db,
                new VertexAttribute("aPosition", 3, VertexAttribPointerType.Float, UniVertex.SizeInBytes, 0));
            vi.IShaderType = typeof(ShaderPointsLinesPlain);

            return vi;
        }

        /// <summary>
        /// Segments are simplified with a tolerance of 2 metres, converted to degrees, before any
        /// vertex is built.
        /// </summary>
        internal static VertexArray<UniVertex> PolylinesThick(Segments segs, IWorldShape wg)
        {
            var db = new VertexBuffer<UniVertex>(UniVertex.SizeInBytes, segs.CountPoints, sizeof(uint));

            var va = new List<uint>();


            // Before each point is handled, counter holds the global index of the previous vertex,
            // so counter + 1 is the current one. It is raised only at the end of the loop body.
            var counter = -1;

            var threshold = LanraVia.Geo.Calculations.MeterToDegree(2);

            int coun;

            foreach (var seg in segs.ReducedSimple(threshold, out coun))
            {
                var cn = seg.Count - 1;
                for (var p = 0; p <= cn; p++)
                {
                    var v = wg.CoordinateToWorld(seg[p].Coordinate) + wg.Offset;

                    db.Add(new UniVertex(v));

                    // Each point p ≥ 1 closes the piece from seg[p-1] (counter) to seg[p] (counter
                    // + 1) as one primitive: neighbour before, start, end, neighbour after. Where
                    // a neighbour is missing, the piece's other end stands in for it. A lone point
                    // gives four copies of its own index, and p = 0 of a longer segment emits
                    // nothing. For three points at indices 0, 1, 2, p = 1 gives {1, 0, 1, 2} and p
                    // = 2 gives {0, 1, 2, 1}.
                    if (cn == 0) //cn == 0 punkt
                        va.AddRange(new uint[] { (uint)(counter + 1), (uint)(counter + 1), (uint)(counter + 1), (uint)(counter + 1) });
                    else if (p == 1 && cn == 1) //cn == 1 linie
                        va.AddRange(new uint[] { (uint)(counter + 1), (uint)counter, (uint)(counter + 1), (uint)counter });
                    else if (p == 1)
                        va.AddRange(new uint[] { (uint)(counter + 1), (uint)counter, (uint)(counter + 1), (uint)(counter + 2) });
                    else if (p == cn)
                        va.AddRange(new uint[] { (uint)(counter - 1), (uint)counter, (uint)(counter + 1), (uint)counter });
                    else if (p > 1)
                        va.AddRange(new uint[] { (uint)(counter - 1), (uint)counter, (uint)(counter + 1), (uint)(counter + 2) });

                    counter++;
                }
            }

            // LinesAdjacency reads the index list in groups of four: the middle two are the line
            // piece and the outer two are its neighbours.
            var u = BeginMode.LinesAdjacency;
            db.SetDrawElements(va.ToArray(), u);

            var vi = new VertexArray<UniVertex>(db,
               new VertexAttribute("aPosition", 3, VertexAttribPointerType.Float, UniVertex.SizeInBytes, 0));
            vi.IShaderType = typeof(ShaderPolylinesUni);

            return vi;
        }

        /// <summary>
        /// Uses the same index scheme as PolylinesThick but without simplification. Each vertex
        /// also carries a colour, taken from sc by its global point index (counter + 1).
        /// </summary>
        internal static VertexArray<ColouredVertex> PolylinesThickColor(Segments segs, IWorldShape wg, ISegmentColors sc)
        {
            var db = new VertexBuffer<ColouredVertex>(ColouredVertex.SizeInBytes, segs.CountPoints, sizeof(uint));
            var va = new List<uint>();
            var counter = -1;
            foreach (var seg in segs)
            {
                var cn = seg.Count - 1;
                for (var p = 0; p <= cn; p++)
                {
                    var v = wg.CoordinateToWorld(seg[p].Coordinate) + wg.Offset;

                    var color = HelperOGL.StyleColorToColor4(
                        sc.GetColor1(counter + 1)

                        );

                    db.Add(new ColouredVertex(v, color));

                    if (cn == 0) //cn == 0 punkt
                        va.AddRange(new uint[] { (uint)(counter + 1), (uint)(counter + 1), (uint)(counter + 1), (uint)(counter + 1) });
                    else if (p == 1 && cn == 1) //cn == 1 linie
                        va.AddRange(new uint[] { (uint)(counter + 1), (uint)counter, (uint)(counter + 1), (uint)counter });
                    else if (p == 1)
                        va.AddRange(new uint[] { (uint)(counter + 1), (uint)counter, (uint)(counter + 1), (uint)(counter + 2) });
                    else if (p == cn)
                        va.AddRange(new uint[] { (uint)(counter - 1), (uint)counter, (uint)(counter + 1), (uint)counter });
                    else if (p > 1)
                        va.AddRange(new uint[] { (uint)(counter - 1), (uint)counter, (uint)(counter + 1), (uint)(counter + 2) });

                    counter++;
                }
            }

            var u = BeginMode.LinesAdjacency;

            db.SetDrawElements(va.ToArray(), u);
            // The colour follows the three position floats, hence the offset of 3 * 4 bytes within
            // each ColouredVertex.
            var vi = new VertexArray<ColouredVertex>(db,
                new VertexAttribute("aPosition", 3, VertexAttribPointerType.Float, ColouredVertex.SizeInBytes, 0),
                new VertexAttribute("aColor", 4, VertexAttribPointerType.Float, ColouredVertex.SizeInBytes, 3 * 4));
            vi.IShaderType = typeof(ShaderPolylinesColors);

            return vi;
        }

        /// <summary>
        /// Each tuple becomes two vertices and one Lines primitive joining them, with 16-bit
        /// indices. Pair k uses indices 2k and 2k + 1.
        /// </summary>
        internal  static VertexArray<UniVertex> PolylinesArrows(List<Tuple<Coordinate, Coordinate>> coords, IWorldShape wg)
        {
            var db = new VertexBuffer<UniVertex>(UniVertex.SizeInBytes, coords.Count * 2, sizeof(ushort));

            var va = new List<ushort>();

            ushort counter = 0;
            foreach (var l in coords)
            {
                var v = wg.CoordinateToWorld(l.Item1) + wg.Offset;
                db.Add(new UniVertex(v));

                v = wg.CoordinateToWorld(l.Item2) + wg.Offset;
                db.Add(new UniVertex(v));

                va.Add(counter);
                va.Add((ushort)(counter + 1));
                counter += 2;
            }

            db.SetDrawElements(va.ToArray(), BeginMode.Lines);
            var vi = new VertexArray<UniVertex>(db,
                new VertexAttribute("aPosition", 3, VertexAttribPointerType.Float, UniVertex.SizeInBytes, 0));
            vi.IShaderType = typeof(ShaderPolylineArrows);

            return vi;
        }

        /// <summary>
        /// Emits every point of every segment, unsimplified, as its own Points primitive, indexed
        /// in order with 16-bit indices.
        /// </summary>
        internal static VertexArray<UniVertex> PolylinesCapDots(Segments segs, IWorldShape wg)
        {
            var db = new VertexBuffer<UniVertex>(UniVertex.SizeInBytes, segs.CountPoints, sizeof(ushort));

            var va = new List<ushort>();

            ushort counter = 0;
            foreach (var seg in segs)
            {
                foreach (var l in seg)
                {
                    var v = wg.CoordinateToWorld(l.Coordinate) + wg.Offset;
                    db.Add(new UniVertex(v));
                    va.Add(counter);
                    counter++;
                }
            }

            db.SetDrawElements(va.ToArray(), BeginMode.Points);
            var vi = new VertexArray<UniVertex>(db,
                new VertexAttribute("aPosition", 3, VertexAttribPointerType.Float, UniVertex.SizeInBytes, 0));
            vi.IShaderType = typeof(ShaderPolylineDots);

            return vi;
        }

        /// <summary>
        /// Line thickness in pixels is the style's Size1 scaled by the render scale factor and by
        /// scaleLocal. A zero thickness returns before the array is bound.
        /// </summary>
        internal static void DrawPolylines(ShaderProgram program, IVertexArray va, IMarkStyle ss, float scaleLocal, float depth)
        {

            var thick = ss.Size1.StyleSizeToLinePixel() * QvxApp.Settings.Maps.RenderScaleFactor * scaleLocal;

            if (thick == 0)
                return;

            va.Assign();

            program.SetUniform("lineSize", thick);
            var outline = ss.Color2.StyleColorToColor4().ToVector4();
            // The outline pass runs only when Color2 has non-zero alpha. It uses the same
            // thickness, and its lineDepth is scaled like the thickness. It runs before the Color1
            // pass, so the main colour is drawn after it.
            if (outline.W > 0)
            {
                program.SetUniform("lineDepth", depth * QvxApp.Settings.Maps.RenderScaleFactor * scaleLocal);

                program.SetUniform("aColor", outline);


                va.Draw();
            }

            var color = ss.Color1.StyleColorToColor4().ToVector4();
            if (color.W > 0)
            {
                // Reset to 0 because the uniform still holds the outline pass value.
                program.SetUniform("lineDepth", 0f);


                program.SetUniform("aColor", color);

                va.Draw();
            }

            // Pairs with Assign above; both passes share one binding.
            va.UnAssign();
        }

        /// <summary>
        /// Minimal IMarkPoint used by PolylinesOpen. Only Lat and Lon are set there; the other
        /// properties keep their defaults.
        /// </summary>
        private class LL : IMarkPoint
        {
            public double Lat
            {
                get; set;
            }

            public double Lon
            {
                get; set;
            }

            public int Pos
            {
                get; set;
            }

            public int Id
            {
                get; set;
            }

            public int IdParent
            {
                get; set;
            }

            public double Alt
            {
                get; set;
            }

            public double Depth
            {
                get; set;
            }

            public double Course
            {
                get; set;
            }

            public double Speed
            {
                get; set;
            }

            public double TotalMeters
            {
                get; set;
            }

            public double TotalSeconds
            {
                get; set;
            }

            public DateTime Datetime
            {
                get; set;
            }

            /// <summary>
            /// Built from Lat and Lon on every read rather than stored; setting it overwrites both.
            /// </summary>
            public Coordinate Coordinate
            {
                get
                {
                    return new Coordinate ( Lat, Lon);
                }

                set
                {
                    Lat = value.Latitude;
                    Lon = value.Longitude;
                }
            }
        }


        #endregion
    }
}
