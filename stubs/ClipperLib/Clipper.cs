// Replaces ClipperLib (Angus Johnson's Clipper 6, built with use_xyz), which no registry serves: only the members
// src/LanraVia/Geo/Clipping.cs calls. The clipping itself is handed on to Clipper2 2.0.0 (served).
using System.Collections.Generic;
using Clipper2Lib;

namespace ClipperLib
{
    public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };
    public enum PolyType { ptSubject, ptClip };
    public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };

    /// <summary>Integer point; Z rides along for the caller (Clipper2's package has no Z, so results carry Z = 0).</summary>
    public struct IntPoint
    {
        public long X;
        public long Y;
        public long Z;

        public IntPoint(double x, double y, long z = 0)
        {
            X = (long)x;
            Y = (long)y;
            Z = z;
        }
    }

    /// <summary>A node of the result: an outer ring, a hole or an open path, with the nodes inside it.</summary>
    public class PolyNode
    {
        internal List<IntPoint> m_polygon = new List<IntPoint>();
        internal List<PolyNode> m_Childs = new List<PolyNode>();

        public List<IntPoint> Contour => m_polygon;
        public List<PolyNode> Childs => m_Childs;
        public int ChildCount => m_Childs.Count;
        public bool IsOpen { get; internal set; }
    }

    /// <summary>The root of a clip result: closed results as nested nodes, open paths as direct children.</summary>
    public class PolyTree : PolyNode
    {
    }

    public class Clipper
    {
        readonly Paths64 _subjects = new Paths64();
        readonly Paths64 _openSubjects = new Paths64();
        readonly Paths64 _clips = new Paths64();

        public bool AddPath(List<IntPoint> pg, PolyType polyType, bool Closed)
        {
            var path = new Path64(pg.Count);
            foreach (var p in pg) path.Add(new Point64(p.X, p.Y));
            if (polyType == PolyType.ptClip) _clips.Add(path);
            else if (Closed) _subjects.Add(path);
            else _openSubjects.Add(path);
            return true;
        }

        public bool Execute(ClipType clipType, PolyTree polytree, PolyFillType fillType)
        {
            var c = new Clipper64();
            c.AddSubject(_subjects);
            c.AddOpenSubject(_openSubjects);
            c.AddClip(_clips);
            var tree = new PolyTree64();
            var open = new Paths64();
            if (!c.Execute(ToClipper2(clipType), fillType == PolyFillType.pftEvenOdd ? FillRule.EvenOdd : fillType == PolyFillType.pftNonZero ? FillRule.NonZero : fillType == PolyFillType.pftPositive ? FillRule.Positive : FillRule.Negative, tree, open))
                return false;
            polytree.m_Childs.Clear();
            AddChilds(tree, polytree);
            foreach (var path in open)
            {
                var node = new PolyNode { IsOpen = true };
                foreach (var p in path) node.m_polygon.Add(new IntPoint(p.X, p.Y));
                polytree.m_Childs.Add(node);
            }
            return true;
        }

        static void AddChilds(PolyPath64 from, PolyNode to)
        {
            for (int i = 0; i < from.Count; i++)
            {
                var child = from[i];
                var node = new PolyNode();
                foreach (var p in child.Polygon) node.m_polygon.Add(new IntPoint(p.X, p.Y));
                to.m_Childs.Add(node);
                AddChilds(child, node);
            }
        }

        static Clipper2Lib.ClipType ToClipper2(ClipType ct)
        {
            switch (ct)
            {
                case ClipType.ctUnion: return Clipper2Lib.ClipType.Union;
                case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
                case ClipType.ctXor: return Clipper2Lib.ClipType.Xor;
                default: return Clipper2Lib.ClipType.Intersection;
            }
        }
    }
}
