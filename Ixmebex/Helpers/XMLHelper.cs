/*
 * Provides static pairs of writers and readers for typed values stored as XML attributes on an
 * element. Every Save formats its value and passes it to the string SaveAttribute. Every typed
 * Load fetches the raw text through the string LoadAttribute with a null default, parses it, and
 * falls back to the caller's default when parsing fails.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace Ixmebex.Helpers
{
  /// <summary>
  /// Reads and writes typed values as XML attributes, culture-invariant. A Load returns its
  /// default when the attribute is missing or cannot be read.
  /// </summary>
  public static class XMLHelper
  {
    #region Save

    public static bool SaveAttribute(ref XmlDocument doc, ref XmlElement e, string sName, string value)
    {
      // This replaces any existing attribute of the same name.
      e.SetAttribute(sName, value);
      return true;
    }

    public static bool SaveAttribute(ref XmlDocument doc, ref XmlElement e, string sName, int value)
    {
      // XmlConvert writes culture-free text, so 1234 becomes "1234" with no group separators and
      // true becomes "true".
      return SaveAttribute(ref doc, ref e, sName, XmlConvert.ToString(value));
    }

    public static bool SaveAttribute(ref XmlDocument doc, ref XmlElement e, string sName, double value)
    {
      // "R" keeps every bit of the double.
      return SaveAttribute(ref doc, ref e, sName, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static bool SaveAttribute(ref XmlDocument doc, ref XmlElement e, string sName, bool value)
    {
      return SaveAttribute(ref doc, ref e, sName, XmlConvert.ToString(value));
    }

    public static bool SaveAttribute(ref XmlDocument doc, ref XmlElement e, string sName, DateTime value)
    {
      // Round-trip format: ticks and Kind survive.
      return SaveAttribute(ref doc, ref e, sName, value.ToString("o", CultureInfo.InvariantCulture));
    }

    public static bool SaveEnumAttribute<T>(ref XmlDocument doc, ref XmlElement e, string sName, T value) where T : struct, Enum
    {
      return SaveAttribute(ref doc, ref e, sName, value.ToString());
    }

    /// <summary>
    /// A named colour is written by name, any other as #AARRGGBB.
    /// </summary>
    public static bool SaveColor(ref XmlDocument doc, ref XmlElement e, string sName, Color value)
    {
      // For example, Color.Red is written as "Red", while a colour built from ARGB 255,16,32,48 is
      // written as "#FF102030".
      string s = value.IsNamedColor ? value.Name : "#" + value.ToArgb().ToString("X8");
      return SaveAttribute(ref doc, ref e, sName, s);
    }

    #endregion

    #region Load

    public static string LoadAttribute(XmlElement e, string sName, string nDefault)
    {
      // A null element counts as missing, so every Load returns its default for it.
      if (e == null || !e.HasAttribute(sName))
      {
        return nDefault;
      }
      return e.GetAttribute(sName);
    }

    public static int LoadAttribute(XmlElement e, string sName, int nDefault)
    {
      int n;
      // The (string)null cast selects the string overload. A missing attribute then fails TryParse
      // and gives the default.
      string s = LoadAttribute(e, sName, (string)null);
      return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : nDefault;
    }

    public static double LoadAttribute(XmlElement e, string sName, double nDefault)
    {
      double d;
      string s = LoadAttribute(e, sName, (string)null);
      return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : nDefault;
    }

    public static bool LoadAttribute(XmlElement e, string sName, bool nDefault)
    {
      string s = LoadAttribute(e, sName, (string)null);
      try
      {
        // XmlConvert accepts only "true", "false", "1" and "0", so "True" or "yes" throws and the
        // default is returned.
        return (s == null) ? nDefault : XmlConvert.ToBoolean(s);
      }
      catch (FormatException)
      {
        return nDefault;
      }
    }

    public static DateTime LoadAttribute(XmlElement e, string sName, DateTime nDefault)
    {
      DateTime dt;
      string s = LoadAttribute(e, sName, (string)null);
      // RoundtripKind restores the Kind written by the "o" format, so a UTC value comes back as
      // UTC.
      return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dt) ? dt : nDefault;
    }

    public static T LoadEnumAttribute<T>(XmlElement e, string sName, T nDefault) where T : struct, Enum
    {
      T value;
      string s = LoadAttribute(e, sName, (string)null);
      // Names match in any letter case, and numeric text is accepted as well. A missing attribute
      // fails the parse and gives the default.
      return Enum.TryParse(s, true, out value) ? value : nDefault;
    }

    public static Color LoadColor(XmlElement e, string sName, Color nDefault)
    {
      string s = LoadAttribute(e, sName, (string)null);
      if (string.IsNullOrEmpty(s))
      {
        return nDefault;
      }
      int argb;
      // HexNumber parsing lets the top digit set the sign bit, so "#FF102030" reads back to the
      // same ARGB int that SaveColor wrote. Text that fails to parse goes on to a name lookup.
      if (s.StartsWith("#") && int.TryParse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
      {
        return Color.FromArgb(argb);
      }
      Color c = Color.FromName(s);
      // FromName does not fail on an unknown name, so IsKnownColor decides whether the default is
      // used instead.
      return c.IsKnownColor ? c : nDefault;
    }

    #endregion
  }
}
