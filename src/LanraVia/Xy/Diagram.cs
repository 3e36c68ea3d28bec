/*
 * Splits a drawing area into a y-axis strip on the left, the graph to its right and an x-axis
 * strip below the graph. Each Curve request is forwarded with the matching part, so curves scale
 * to the graph and labels to their axis.
 */
using LanraVia.Geo;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Xy
{
    public class Diagram
    {
        private DiagramPart _xaxis, _yaxis, _graph;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Diagram(double width_yaxis, double width_graph, double height_graph, double height_xaxis)
        {
            // For example, Diagram(50, 600, 300, 30) gives a y-axis at 0,0 sized 50×300, a graph
            // at 50,0 sized 600×300 and an x-axis at 50,300 sized 600×30.
            _yaxis = new DiagramPart(0, 0, width_yaxis, height_graph);
            _graph = new DiagramPart(width_yaxis, 0, width_graph, height_graph);
            _xaxis = new DiagramPart(width_yaxis, height_graph, width_graph, height_xaxis);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[,] GetCurvePoints(Curve curve)
        {
            return curve.GetCurvePoints(_graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segments GetCurveSegments(Curve curve)
        {
            Segment seg = curve.GetCurveSegment(_graph);

            // The whole curve is returned as a single segment.
            return new Segments() { seg };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<AxisLabel> GetLabelsX(Curve curve)
        {
            return curve.GetLabelsX(_xaxis);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<AxisLabel> GetLabelsY(Curve curve)
        {
            return curve.GetLabelsY(_yaxis);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurvePointInfo GetCurvePointInfo(Curve curve, double uix, double uiy)
        {
            // Only the horizontal position decides the point; uiy is not forwarded.
            return curve.GetCurvePointInfo(uix, _graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurvePointInfo GetCurvePointInfoIndex(Curve curve, int index)
        {
            return curve.GetCurvePointInfoIndex(index, _graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCursor(Curve curve, ref CurvePointInfo cursor)
        {
            curve.UpdateCursor(ref cursor, _graph);
        }
    }
}
