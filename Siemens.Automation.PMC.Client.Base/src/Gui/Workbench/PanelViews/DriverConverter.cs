/*
 * Shows the name of the entity behind a PropertyTable as a property's display text; text can never
 * be parsed back, since CanConvertFrom always returns false.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using Siemens.Automation.PMC.Base.DOM.Framework;
  using System;
  using System.ComponentModel;
  using System.Globalization;

  public class DriverConverter : TypeConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return false;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      object lreturn = null;
      ConfigurableElement pointer = null;

      // With several objects selected, only the first PropertyTable's entity is named.
      if (context.Instance is object[])
      {
        PropertyTable p = (PropertyTable)((object[])context.Instance)[0];
        pointer = p.Entity;
      }
      else
      {
        pointer = ((PropertyTable)context.Instance).Entity;
      }
      if (pointer != null)
      {
        lreturn = pointer.Name;
      }
      else
      {
        // Without an entity, the base converter's default conversion is used instead.
        lreturn = base.ConvertTo(context, culture, value, destinationType);
      }
      
      return lreturn;

    }
  }
}
