/*
 * Maps enum members to and from the text of their DescriptionAttribute by reflecting over the
 * enum's fields. This lets members be shown as readable strings and a chosen string be turned back
 * into a value. Members without a description are left out of every list and can never be found by
 * description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Ixmebex.Helpers
{
  public class EnumSupport
  {
    public static string GetDescriptionAttributeFromEnumValue(Enum value)
    {
      string result = "";

      // The field is looked up by the name that ToString gives, so the value must correspond to a
      // single declared member.
      FieldInfo fi = value.GetType().GetField(value.ToString());
      var attributes = (DescriptionAttribute[]) fi.GetCustomAttributes(typeof (DescriptionAttribute), false);
      if (attributes.Length > 0)
      {
        result = attributes[0].Description.ToString();
      }
      else
      {
        result = "";
      }

      return result;
    }

    public static string[] GetDescriptionAttributesFromEnumType(Type enumType)
    {
      var result = new List<string>();
      // GetFields also returns the enum's instance value field; it carries no description, so the
      // length check skips it.
      FieldInfo[] fields = enumType.GetFields();

      foreach (FieldInfo fi in fields)
      {
        var attributes = (DescriptionAttribute[]) fi.GetCustomAttributes(typeof (DescriptionAttribute), false);
        if (attributes.Length > 0)
        {
          result.Add(attributes[0].Description.ToString());
        }
      }

      return result.ToArray();
    }

    public static string[] GetDescriptionAttributesFromEnumTypeAndRemoveUnwanted(Type enumType, string sUnwanted)
    {
      var result = new List<string>();
      FieldInfo[] fields = enumType.GetFields();

      foreach (FieldInfo fi in fields)
      {
        var attributes = (DescriptionAttribute[]) fi.GetCustomAttributes(typeof (DescriptionAttribute), false);
        if (attributes.Length > 0)
        {
          // The comparison is exact and case-sensitive, and every member whose description equals
          // sUnwanted is left out.
          if (attributes[0].Description.ToString() != sUnwanted)
          {
            result.Add(attributes[0].Description.ToString());
          }
        }
      }

      return result.ToArray();
    }

    public static Enum GetEnumFromDescriptionAttribute(Type enumType, string sDescription)
    {
      Enum result = null;
      try
      {
        // A null or empty description is looked up as "Unknown", so it maps to the member with
        // that description, or to null if there is none.
        if (string.IsNullOrEmpty(sDescription))
        {
          sDescription = "Unknown";
        }
        FieldInfo[] fields = enumType.GetFields();
        foreach (FieldInfo fi in fields)
        {
          var attributes = (DescriptionAttribute[]) fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
          if (attributes.Length > 0)
          {
            // The Literal flag restricts matches to the enum's declared constant members.
            if ((fi.Attributes & FieldAttributes.Literal) == FieldAttributes.Literal)
            {
              if (attributes[0].Description.ToString().Equals(sDescription))
              {
                result = (Enum)Enum.Parse(enumType, fi.Name);
                break;
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        // Any reflection or parse error is logged and returns null, the same result as finding no
        // match.
        WindowsEvent.Log(e, "EnumSupport.GetEnumFromDescriptionAttribute");
        result = null;
      }

      return result;
    }

    public static bool TryParse<T>(string value, out T result) where T : struct
    {
      result = default(T);
      // IsDefined with a string matches member names exactly, so numeric text such as "1" returns
      // false with result left at default(T). A T that is not an enum makes IsDefined throw.
      if (Enum.IsDefined(typeof (T), value))
      {
        result = (T) Enum.Parse(typeof (T), value, false);
        return true;
      }
      else
        return false;
    }
  }
}
