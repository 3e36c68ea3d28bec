// Replacement for the Itinero routing library (not served by any registry): a calculated route.
using Itinero.Attributes;
using Itinero.LocalGeo;
using Itinero.Profiles;

namespace Itinero
{
    public class Route
    {
        public Coordinate[] Shape { get; set; }

        /// <summary>One entry for each shape point: the tags of the piece that ends there (the first piece's for
        /// point 0) and the meters and seconds from the start up to the point.</summary>
        public Meta[] ShapeMeta { get; set; }

        public Stop[] Stops { get; set; }

        /// <summary>Meters.</summary>
        public float TotalDistance { get; set; }

        /// <summary>Seconds.</summary>
        public float TotalTime { get; set; }

        internal Profile Profile { get; set; }

        /// <summary>The graph vertex of each shape point, -1 for a point inside an edge.</summary>
        internal int[] ShapeVertices { get; set; }

        public class Meta
        {
            public int Shape { get; set; }
            public IAttributeCollection Attributes { get; set; }
            public float Distance { get; set; }
            public float Time { get; set; }
        }

        public class Stop
        {
            public int Shape { get; set; }
            public Coordinate Coordinate { get; set; }
        }
    }
}
