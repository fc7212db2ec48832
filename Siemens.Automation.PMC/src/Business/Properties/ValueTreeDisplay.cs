/*
 * A display whose ValueTree setting names the value tree to show, defaulting to "Channel", and
 * which chooses its control by the display's name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Features;

namespace Siemens.Automation.PMC.Business.Properties
{
  [Serializable]
  [Localized("Text")]
  public class ValueTreeDisplay : Display
  {
    public ValueTreeDisplay()
    {
      // Set here to match DefaultValue, so an unchanged value is left out of XML.
      this.ValueTree = "Channel";
    }

    [XmlAttribute]
    [Category("Cockpit")]
    [DisplayName("Value Tree")]
    [DefaultValue("Channel")]
    public string ValueTree { get; set; }

    public new static Item NewItem()
    {
      ValueTreeDisplay valueTreeDisplay = new ValueTreeDisplay();
      valueTreeDisplay.ID = Guid.NewGuid();
      valueTreeDisplay.m_Name = valueTreeDisplay.ID.ToString();
      valueTreeDisplay.Visible = true;
      valueTreeDisplay.ParameterSet = ParameterSet.GetFactory();
      if (valueTreeDisplay.ParameterSet != null)
        valueTreeDisplay.ParameterSet.AddResource(valueTreeDisplay.m_Name + "_Text", string.Empty);
      return (Item) valueTreeDisplay;
    }

    public override DisplayControl CreateControl(bool configurationMode)
    {
      // The match is exact and case-sensitive: only a display named FeaturesCockpit gets the
      // Features control. A fresh NewItem display is named by its Guid and so gets a
      // ValueTreeDisplayControl.
      if (this.Name == "FeaturesCockpit")
        return (DisplayControl) new Features(this, configurationMode);
      return (DisplayControl) new ValueTreeDisplayControl(this, configurationMode);
    }
  }
}
