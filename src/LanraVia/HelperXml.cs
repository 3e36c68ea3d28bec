/*
 * Reads XML attributes as text, double or int without throwing. XeAttribute yields "" when the
 * element is null, the name is null or empty, or the attribute is absent, and the numeric readers
 * parse that text with en-US rules, falling back to 0.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace LanraVia
{
  public static class HelperXml
  {
    /// <summary>
    /// A fixed en-US culture keeps the period as decimal separator and the comma as thousands
    /// separator whatever the device culture is.
    /// </summary>
    static CultureInfo ci = new CultureInfo("en-US");

    [MethodImpl(MethodImplOptions.NoInlining)] internal static string XeAttribute(this XElement xe, string attribute_name)
    {
      string retval = "";
      try
      {
        if (xe != null && !string.IsNullOrEmpty(attribute_name))
        {
          var xa = xe.Attribute(attribute_name);
          if (xa != null)
            retval = xa.Value;
        }
      }
#pragma warning disable CA1031 // Do not catch general exception types
      catch (Exception) { }
#pragma warning restore CA1031 // Do not catch general exception types

      return retval;
    }
    [MethodImpl(MethodImplOptions.NoInlining)] internal static double XeAttributeDouble(this XElement xe, string attribute_name)
    {
      double retval = 0;
      try
      {
        // NumberStyles.Any accepts "1,234.5" as 1234.5; TryParse leaves retval at 0 when parsing
        // fails.
        Double.TryParse(HelperXml.XeAttribute(xe, attribute_name), NumberStyles.Any, ci, out retval);
      }
#pragma warning disable CA1031 // Do not catch general exception types
      catch (Exception) { }
#pragma warning restore CA1031 // Do not catch general exception types
      return retval;
    }
    /// <summary>
    /// Unlike the other two, this is not an extension method. "7.0" parses to 7, while "7.5" fails
    /// and gives 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal static int XeAttributeInt(XElement xe, string attribute_name)
    {
      int retval = 0;
      try
      {
        Int32.TryParse(HelperXml.XeAttribute(xe, attribute_name), NumberStyles.Any, ci, out retval);
      }
#pragma warning disable CA1031 // Do not catch general exception types
      catch (Exception) { }
#pragma warning restore CA1031 // Do not catch general exception types
      return retval;
    }
  }
}
