/*
 * A display that keeps every setting of Display and differs only in the control it creates, a
 * PropertyDisplayControl. NewItem repeats the base recipe so that the created item has this type.
 */
using System;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
  [Serializable]
  [Localized("Text")]
  public class PropertyDisplay : Display
  {
    /// <summary>
    /// Repeated rather than inherited because the base NewItem builds a plain Display.
    /// </summary>
    public new static Item NewItem()
    {
      PropertyDisplay propertyDisplay = new PropertyDisplay();
      propertyDisplay.ID = Guid.NewGuid();
      propertyDisplay.m_Name = propertyDisplay.ID.ToString();
      propertyDisplay.Visible = true;
      propertyDisplay.ParameterSet = ParameterSet.GetFactory();
      if (propertyDisplay.ParameterSet != null)
        propertyDisplay.ParameterSet.AddResource(propertyDisplay.m_Name + "_Text", string.Empty);
      return (Item) propertyDisplay;
    }

    public override DisplayControl CreateControl(bool configurationMode)
    {
      return (DisplayControl) new PropertyDisplayControl(this, configurationMode);
    }
  }
}
