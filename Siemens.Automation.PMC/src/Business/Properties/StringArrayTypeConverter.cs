/*
 * Shows a string array as one semicolon-separated string in a property grid and offers no
 * conversion back.
 */
using System;
using System.ComponentModel;

namespace Siemens.Automation.PMC.Business.Properties
{
  public class StringArrayTypeConverter : TypeConverter
  {
    #region TypeConverter members

    public override object ConvertTo(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      string[] array = value as string[];

      // Joins with "; ": {"A", "B"} becomes "A; B"; null, a non-array or an empty array gives an
      // empty string.
      if ((array != null) && (array.Length > 0))
      {
        string s = array[0];
        for (int i = 1; i < array.Length; i++)
        {
          s += "; " + array[i];
        }

        return s;
      }

      return "";
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      // String conversion is claimed only when a context is given.
      if ((context != null) && destinationType == typeof(string))
      {
        return true;
      }

      return base.CanConvertTo(context, destinationType);
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return false;
    }

    #endregion
  }
}
