// Part of the SharpKml replacement (see Base.cs): turns KML 2.2 XML into the SharpKml.Dom types and back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using SharpKml.Dom;

namespace SharpKml.Base
{
    /// <summary>
    /// Converts between KML 2.2 XML and the SharpKml.Dom objects. Read walks an XElement tree
    /// recursively and builds kml, Document, Folder, Placemark, Point, LineString, MultiGeometry,
    /// Style and StyleMap objects, with feature and container parts shared through ReadFeature and
    /// ReadContainer. The static Write turns those same types back into elements in the KML 2.2
    /// namespace. When the namespaces flag is set, children outside that namespace are skipped
    /// while reading. Coordinates are read as white-space-separated lon,lat[,alt] tuples and
    /// written back with round-trip invariant formatting.
    /// </summary>
    internal sealed class KmlXml
    {
        internal static readonly XNamespace Ns = "http://www.opengis.net/kml/2.2";

        private readonly bool namespaces;

        internal KmlXml(bool namespaces)
        {
            this.namespaces = namespaces;
        }

        // ---------------------------------------------------------------- reading

        private IEnumerable<XElement> Children(XElement e)
        {
            return e.Elements().Where(c => !namespaces || c.Name.Namespace == Ns);
        }

        private XElement Child(XElement e, string name)
        {
            return Children(e).FirstOrDefault(c => c.Name.LocalName == name);
        }

        private string Text(XElement e, string name)
        {
            return Child(e, name)?.Value;
        }

        private static Uri ToUri(string text)
        {
            if (text == null)
            {
                return null;
            }
            Uri.TryCreate(text.Trim(), UriKind.RelativeOrAbsolute, out Uri uri);
            return uri;
        }

        private static double Number(string text)
        {
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>The element for e, or null when e is no KML element read here.</summary>
        internal Element Read(XElement e)
        {
            if (namespaces && e.Name.Namespace != Ns)
            {
                return null;
            }
            switch (e.Name.LocalName)
            {
                case "kml":
                    return new Kml { Feature = Children(e).Select(Read).OfType<Feature>().FirstOrDefault() };
                case "Document":
                    return ReadContainer(new Document(), e);
                case "Folder":
                    return ReadContainer(new Folder(), e);
                case "Placemark":
                    Placemark placemark = ReadFeature(new Placemark(), e);
                    placemark.Geometry = Children(e).Select(Read).OfType<Geometry>().FirstOrDefault();
                    return placemark;
                case "Point":
                    return new Point { Coordinate = ReadCoordinates(Text(e, "coordinates")).FirstOrDefault() };
                case "LineString":
                    string tessellate = Text(e, "tessellate")?.Trim();
                    return new LineString
                    {
                        Tessellate = tessellate == null ? (bool?)null : (tessellate == "1" || tessellate == "true"),
                        Coordinates = ReadCoordinates(Text(e, "coordinates"))
                    };
                case "MultiGeometry":
                    MultipleGeometry multi = new MultipleGeometry();
                    foreach (Geometry g in Children(e).Select(Read).OfType<Geometry>())
                    {
                        multi.AddGeometry(g);
                    }
                    return multi;
                case "Style":
                    XElement icon = Child(e, "IconStyle");
                    XElement line = Child(e, "LineStyle");
                    return new Style
                    {
                        Id = (string)e.Attribute("id"),
                        Icon = icon == null ? null : new IconStyle
                        {
                            Color = ReadColor(icon),
                            Icon = Child(icon, "Icon") is XElement link ? new IconStyle.IconLink(ToUri(Text(link, "href"))) : null
                        },
                        Line = line == null ? null : new LineStyle
                        {
                            Color = ReadColor(line),
                            Width = Text(line, "width") is string w ? Number(w) : (double?)null
                        }
                    };
                case "StyleMap":
                    StyleMapCollection map = new StyleMapCollection { Id = (string)e.Attribute("id") };
                    foreach (XElement pair in Children(e).Where(c => c.Name.LocalName == "Pair"))
                    {
                        string key = Text(pair, "key")?.Trim();
                        map.Add(new Pair
                        {
                            State = key == "normal" ? StyleState.Normal : key == "highlight" ? StyleState.Highlight : (StyleState?)null,
                            StyleUrl = ToUri(Text(pair, "styleUrl"))
                        });
                    }
                    return map;
                default:
                    // Elements not handled here are dropped. SharpKml's own parser keeps such
                    // elements as unknown elements instead.
                    return null;
            }
        }

        private T ReadFeature<T>(T feature, XElement e) where T : Feature
        {
            feature.Name = Text(e, "name");
            string description = Text(e, "description");
            feature.Description = description == null ? null : new Description { Text = description };
            feature.StyleUrl = ToUri(Text(e, "styleUrl"));
            foreach (StyleSelector style in Children(e).Select(Read).OfType<StyleSelector>())
            {
                feature.AddStyle(style);
            }
            return feature;
        }

        private Container ReadContainer(Container container, XElement e)
        {
            ReadFeature(container, e);
            foreach (Feature child in Children(e).Select(Read).OfType<Feature>())
            {
                container.AddFeature(child);
            }
            return container;
        }

        private Color32? ReadColor(XElement e)
        {
            string text = Text(e, "color");
            return text == null ? (Color32?)null : Color32.Parse(text);
        }

        /// <summary>"lon,lat[,alt]" tuples separated by white space.</summary>
        private static CoordinateCollection ReadCoordinates(string text)
        {
            CoordinateCollection points = new CoordinateCollection();
            foreach (string tuple in (text ?? string.Empty).Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = tuple.Split(',');
                points.Add(new Vector(Number(v[1]), Number(v[0]), v.Length > 2 && v[2].Length > 0 ? Number(v[2]) : (double?)null));
            }
            return points;
        }

        // ---------------------------------------------------------------- writing

        private static string Format(double v)
        {
            return v.ToString("R", CultureInfo.InvariantCulture);
        }

        internal static XElement Write(Element element)
        {
            switch (element)
            {
                case Kml kml:
                    return new XElement(Ns + "kml", kml.Feature == null ? null : Write(kml.Feature));
                case Feature feature:
                    XElement e = new XElement(Ns + (feature is Document ? "Document" : feature is Folder ? "Folder" : "Placemark"));
                    if (feature.Name != null)
                    {
                        e.Add(new XElement(Ns + "name", feature.Name));
                    }
                    if (feature.Description?.Text != null)
                    {
                        e.Add(new XElement(Ns + "description", feature.Description.Text));
                    }
                    if (feature.StyleUrl != null)
                    {
                        e.Add(new XElement(Ns + "styleUrl", feature.StyleUrl.OriginalString));
                    }
                    e.Add(feature.Styles.Select(Write));
                    if (feature is Placemark placemark && placemark.Geometry != null)
                    {
                        e.Add(Write(placemark.Geometry));
                    }
                    if (feature is Container container)
                    {
                        e.Add(container.Features.Select(Write));
                    }
                    return e;
                case Point point:
                    return new XElement(Ns + "Point", WriteCoordinates(new[] { point.Coordinate }));
                case LineString line:
                    return new XElement(Ns + "LineString",
                        line.Tessellate.HasValue ? new XElement(Ns + "tessellate", line.Tessellate.Value ? "1" : "0") : null,
                        WriteCoordinates(line.Coordinates ?? new CoordinateCollection()));
                case MultipleGeometry multi:
                    return new XElement(Ns + "MultiGeometry", multi.Geometry.Select(Write));
                case Style style:
                    return new XElement(Ns + "Style", style.Id == null ? null : new XAttribute("id", style.Id),
                        style.Icon == null ? null : new XElement(Ns + "IconStyle",
                            WriteColor(style.Icon.Color),
                            style.Icon.Icon?.Href == null ? null : new XElement(Ns + "Icon", new XElement(Ns + "href", style.Icon.Icon.Href.OriginalString))),
                        style.Line == null ? null : new XElement(Ns + "LineStyle",
                            WriteColor(style.Line.Color),
                            style.Line.Width.HasValue ? new XElement(Ns + "width", Format(style.Line.Width.Value)) : null));
                case StyleMapCollection map:
                    return new XElement(Ns + "StyleMap", map.Id == null ? null : new XAttribute("id", map.Id),
                        map.Select(p => new XElement(Ns + "Pair",
                            p.State.HasValue ? new XElement(Ns + "key", p.State == StyleState.Normal ? "normal" : "highlight") : null,
                            p.StyleUrl == null ? null : new XElement(Ns + "styleUrl", p.StyleUrl.OriginalString))));
                default:
                    throw new NotSupportedException("KML element " + element.GetType().Name);
            }
        }

        private static XElement WriteColor(Color32? color)
        {
            return color.HasValue ? new XElement(Ns + "color", color.Value.ToString()) : null;
        }

        private static XElement WriteCoordinates(IEnumerable<Vector> points)
        {
            StringBuilder b = new StringBuilder();
            foreach (Vector v in points)
            {
                if (b.Length > 0)
                {
                    b.Append(' ');
                }
                b.Append(Format(v.Longitude)).Append(',').Append(Format(v.Latitude));
                if (v.Altitude.HasValue)
                {
                    b.Append(',').Append(Format(v.Altitude.Value));
                }
            }
            return new XElement(Ns + "coordinates", b.ToString());
        }
    }
}
