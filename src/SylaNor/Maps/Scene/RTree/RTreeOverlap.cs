/*
 * Keeps string-tagged boxes in an in-memory R-tree, to test whether a new rectangle hits ones
 * already stored. IsOverlap builds the box, searches the index, and stores the box when no hit
 * counts under the chosen mode. InsertOverlap stores a box without any test, treating x and y as
 * its corner.
 */
namespace SylaNor.Maps.Scene.RTree
{
    public class RTreeOverlap : RTreeMemoryIndex<string>
    {
        public enum eCheckMode
        {
            None = 0,
            OnlySelf = 1,
            NoSelf = 2
        }

        /// <summary>
        /// With isCenter, x and y are the box centre: x=10, y=10, w=4, h=2 gives the box
        /// (8,9)-(12,11). None counts any hit. OnlySelf counts hits whose ident differs, and NoSelf
        /// counts hits with the same ident. The box is added only when no hit counts and add is
        /// true.
        /// </summary>
        public bool IsOverlap(double x, double y, double w, double h, string ident, eCheckMode mode, bool isCenter = true, bool add = true)
        {
            BoxF2D b1;
            if (isCenter)
            {
                var x1 = x - w / 2;
                var y1 = y - h / 2;
                b1 = new BoxF2D(x1, y1, x1 + w, y1 + h);
            }
            else
            {
                b1 = new BoxF2D(x, y, x + w, y + h);
            }

            // The search is skipped on an empty index, so the first box is added without any
            // check.
            if (Count > 0) // use memory index
                foreach (var i in Search(b1))
                {
                    switch (mode)
                    {
                        case eCheckMode.None:
                            return true;
                        case eCheckMode.OnlySelf:
                            if (i != ident)
                                return true;
                            break;
                        case eCheckMode.NoSelf:
                            if (i == ident)
                                return true;
                            break;
                    }
                }
            if (add)
                Add(b1, ident);
            return false;
        }

        public void InsertOverlap(double x, double y, double w, double h, string ident = "")
        {
            var b1 = new BoxF2D(x, y, x + w, y + h);
            Add(b1, ident);
        }
    }
}
