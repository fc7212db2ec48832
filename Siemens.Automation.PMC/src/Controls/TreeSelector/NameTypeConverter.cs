namespace Siemens.Automation.PMC.Controls.TreeSelector
{
  using System;
  using System.ComponentModel;
  using System.Globalization;
  using Siemens.Automation.PMC.Business;

  /// <summary>
  /// Shows an item picked with the NameEditor by its name in the property grid.
  /// </summary>
  public class NameTypeConverter : TypeConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        IItem item = value as IItem;
        return item != null ? item.Name : string.Empty;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
