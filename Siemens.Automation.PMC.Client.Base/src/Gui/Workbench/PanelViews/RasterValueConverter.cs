// Written from its caller (PropertyDictionary's Medium.RasterValue entry).
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
  using System;
  using System.ComponentModel;

  /// <summary>
  /// Shows the raster value; it is chosen with RasterValueEditor, not typed.
  /// </summary>
  public class RasterValueConverter : Int32Converter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return false;
    }
  }
}
