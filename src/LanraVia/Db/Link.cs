/*
 * Models a named link and a list of links that is stored as an XML string. Link.Create fills in a
 * name taken from the address when none is given. The Links.Create overloads wrap one or more
 * links or read them back from XML, and ToXml writes them out. The static helpers check for JPEG
 * links and compare two lists by address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace LanraVia.Db
{
  /// <summary>
  /// A link with a name.
  /// </summary>
  public class Link
  {
    public enum LinkType { Unknown, Image, Url, Mail, File };

    public string Name { get; set; }
    public string Address { get; set; }

    /// <summary>
    /// Computed from Address on each read, so only Name and Address go into the XML.
    /// </summary>
    [XmlIgnore]
    public LinkType Linktype
    {
      get
      {
        // The web check runs first; Image and File are never returned by this getter.
        if (HelperX.IsWebFile(Address)) return LinkType.Url;
        if (Address.StartsWithCaseInvariant("mailto:")) return LinkType.Mail;

        return LinkType.Unknown;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Link Create(string name, string address)
    {
      // Example: "dir/a.jpg" gives "a.jpg", while "dir/" yields an empty file name and falls back
      // to a shortened address.
      if (string.IsNullOrEmpty(name))
        name = Path.GetFileName(address);

      if (string.IsNullOrEmpty(name))
        name = address.Ellipse(20, false, true);

      return new Link() { Name = name, Address = address };
    }

    public bool IsJpg => Address.EndsWithCaseInvariant(".jpg")
                      || Address.EndsWithCaseInvariant(".jpeg");
    /// <summary>
    /// Case-sensitive; anything not starting with "http", including "mailto:" links, counts as
    /// local.
    /// </summary>
    public bool IsLocal => !Address.StartsWith("http");
  }

  public class Links : List<Link>
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Links Create(string name, string address)
    {
      return Create(new List<Link>() { Link.Create(name, address) });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Links Create(Link singlelink)
    {
      return Create(new List<Link>() { singlelink });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Links Create(IEnumerable<Link> linklist)
    {
      var ret = new Links();
      ret.AddRange(linklist);
      return ret;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Links Create(string linksxml)
    {
      // Null or empty XML gives null rather than an empty list, matching ToXml, which returns null
      // for an empty list.
      if (string.IsNullOrEmpty(linksxml))
        return null;

      // The deserialization exception is discarded; the result is whatever the helper returns.
      return HelperX.DeserialiseXmlString<Links>(linksxml, out Exception ex);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool HasJpg(Links links)
    {
      if (links == null)
        return false;

      // Accepts only ".jpg", while IsJpg also accepts ".jpeg".
      return links.Any(l => l.Address.EndsWithCaseInvariant(".jpg"));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsSame(Links links, Links otherlinks)
    {
      if ((links == null) && (otherlinks == null))
        return true;

      if ((links == null) || (otherlinks == null))
        return false;

      // After the count check, each address in links must occur somewhere in otherlinks; names are
      // ignored. Example: addresses [a, a] against [a, b] return true.
      if (links.Count != otherlinks.Count)
        return false;

      foreach (var l in links)
        if (otherlinks.FirstOrDefault(o => o.Address == l.Address) == null)
          return false;

      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string ToXml()
    {
      // Null instead of an empty XML document.
      if (this.Count == 0)
        return null;

      return HelperX.SerialiseXmlString<Links>(this, out Exception ex);
    }
  }
}
