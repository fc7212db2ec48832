// Written from its callers (PropertyDictionary's V1..ReactiveEnergy slot entries): shows the measuring point in a slot.
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.ComponentModel;
  using System.Globalization;
  using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

  /// <summary>
  /// Display-only converter: it shows the name of the slot's measuring point; the slot is chosen with DeviceSlotEditor.
  /// </summary>
  public class DeviceSlotConverter : TypeConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return false;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        MeasuringPoint mp = value as MeasuringPoint;
        return (mp != null) ? mp.Name : string.Empty;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
