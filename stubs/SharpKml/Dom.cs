// Replacement for SharpKml (SharpKml.Dom), which no registry serves: the KML elements src/Pe/CUL.cs builds and
// reads, with only the members it calls, plus the id, styleUrl and StyleMap pairs a shared style is found by.
using System;
using System.Collections;
using System.Collections.Generic;
using SharpKml.Base;

namespace SharpKml.Dom
{
    /// <summary>The kml root element.</summary>
    public class Kml : Element
    {
        public Feature Feature { get; set; }
    }

    public class Description : Element
    {
        public string Text { get; set; }
    }

    public abstract class Feature : Element
    {
        private readonly List<StyleSelector> styles = new List<StyleSelector>();

        public string Name { get; set; }

        public Description Description { get; set; }

        /// <summary>Reference to a shared style, e.g. "#id".</summary>
        public Uri StyleUrl { get; set; }

        /// <summary>The styles held inside this feature.</summary>
        public IEnumerable<StyleSelector> Styles => styles;

        public void AddStyle(StyleSelector style)
        {
            styles.Add(style);
        }
    }

    public abstract class Container : Feature
    {
        private readonly List<Feature> features = new List<Feature>();

        public IEnumerable<Feature> Features => features;

        public void AddFeature(Feature feature)
        {
            features.Add(feature);
        }
    }

    public class Folder : Container
    {
    }

    public class Document : Container
    {
    }

    public class Placemark : Feature
    {
        public Geometry Geometry { get; set; }
    }

    public abstract class Geometry : Element
    {
    }

    public class Point : Geometry
    {
        public Vector Coordinate { get; set; }
    }

    public class LineString : Geometry
    {
        public bool? Tessellate { get; set; }

        public CoordinateCollection Coordinates { get; set; }
    }

    /// <summary>The MultiGeometry element.</summary>
    public class MultipleGeometry : Geometry
    {
        private readonly List<Geometry> geometry = new List<Geometry>();

        public IEnumerable<Geometry> Geometry => geometry;

        public void AddGeometry(Geometry item)
        {
            geometry.Add(item);
        }
    }

    public class CoordinateCollection : Element, IEnumerable<Vector>
    {
        private readonly List<Vector> points = new List<Vector>();

        public void Add(Vector point)
        {
            points.Add(point);
        }

        public IEnumerator<Vector> GetEnumerator() => points.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => points.GetEnumerator();
    }

    public abstract class StyleSelector : Element
    {
        public string Id { get; set; }
    }

    public class Style : StyleSelector
    {
        public IconStyle Icon { get; set; }

        public LineStyle Line { get; set; }
    }

    public enum StyleState
    {
        Normal,
        Highlight
    }

    /// <summary>A Pair of a StyleMap: the style used in one state.</summary>
    public class Pair : Element
    {
        public StyleState? State { get; set; }

        public Uri StyleUrl { get; set; }
    }

    /// <summary>The StyleMap element: its pairs.</summary>
    public class StyleMapCollection : StyleSelector, IEnumerable<Pair>
    {
        private readonly List<Pair> pairs = new List<Pair>();

        public void Add(Pair pair)
        {
            pairs.Add(pair);
        }

        public IEnumerator<Pair> GetEnumerator() => pairs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => pairs.GetEnumerator();
    }

    public class LineStyle : Element
    {
        public Color32? Color { get; set; }

        public double? Width { get; set; }
    }

    public class IconStyle : Element
    {
        public Color32? Color { get; set; }

        public IconLink Icon { get; set; }

        /// <summary>The Icon element of an IconStyle.</summary>
        public sealed class IconLink : BasicLink
        {
            public IconLink(Uri href)
            {
                Href = href;
            }
        }
    }

    public class BasicLink : Element
    {
        public Uri Href { get; set; }
    }
}
