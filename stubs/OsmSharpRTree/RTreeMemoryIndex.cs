// Replacement for the in-memory R-tree of the old OsmSharp 4.x (RTreeMemoryIndex<T>, BoxF2D), which no registry serves
// (OsmSharp 7 no longer has it): only the members src/SylaNor/Maps/Scene/RTree/RTreeOverlap.cs calls, in that
// file's namespace (it has no usings). The index work is handed on to RBush.Signed.
using System;
using System.Collections.Generic;
using System.Linq;
using RBush;

namespace SylaNor.Maps.Scene.RTree
{
    /// <summary>An axis-aligned box given by two opposite corners.</summary>
    public class BoxF2D
    {
        public BoxF2D(double x1, double y1, double x2, double y2)
        {
            Envelope = new Envelope(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
        }

        internal Envelope Envelope { get; }
    }

    /// <summary>Items stored under boxes; Search gives the items whose boxes meet a box (touching edges count).</summary>
    public class RTreeMemoryIndex<T>
    {
        private readonly RBush<Item> tree = new RBush<Item>();

        public int Count => tree.Count;

        public void Add(BoxF2D box, T item)
        {
            tree.Insert(new Item(box.Envelope, item));
        }

        public IEnumerable<T> Search(BoxF2D box)
        {
            return tree.Search(box.Envelope).Select(i => i.Value);
        }

        private sealed class Item : ISpatialData
        {
            private readonly Envelope envelope;

            public Item(Envelope envelope, T value)
            {
                this.envelope = envelope;
                Value = value;
            }

            public T Value { get; }

            public ref readonly Envelope Envelope => ref envelope;
        }
    }
}
