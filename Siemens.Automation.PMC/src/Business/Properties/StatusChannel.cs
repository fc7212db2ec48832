/*
 * Describes a status channel of a parameter set, carrying MODBUS register and PROFIBUS data-set
 * addresses plus device-side flags that are serialized as XML attributes and shown by category in
 * a property grid. New channels come from NewItem, which gives them a fresh identity and a
 * parameter set; the constructor only fills defaults. Activation is passed down to every child
 * item.
 */
using Siemens.Automation.PMC.Protocols;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Properties
{
  [Serializable]
  [Localized("Text", "Description")]
  public class StatusChannel : ParameterSetItem, IRegisterAddress
  {
    /// <summary>
    /// Image index handed to the base constructor.
    /// </summary>
    private const int STATCH_IMAGE_INDEX = 21;

    public StatusChannel()
      : base(STATCH_IMAGE_INDEX)
    {
      StatusType = StatusType.Status;

      SlotAssignment = SlotAssignment.Device;
      SupportedModules = "";
      Active = true;
    }

    public static StatusChannel NewItem()
    {
      StatusChannel item = new StatusChannel();
      item.ID = Guid.NewGuid();
      // The name starts as the GUID text, so each new channel gets a distinct name.
      item.m_Name = item.ID.ToString();
      item.ParameterSet = Business.Properties.ParameterSet.GetFactory();

      return item;
    }

    /// <summary>
    /// Always Scale, whatever the channel's settings.
    /// </summary>
    public DisplayFormatType DisplayFormat
    {
      get
      {
        return DisplayFormatType.Scale;
      }
    }

    [XmlAttribute]
    [Browsable(true)]
    public StatusType StatusType { get; set; }

    [XmlAttribute]
    [Category("Device Interface")]
    [DefaultValue(true)]
    public virtual bool Active { get; set; }

    [XmlAttribute]
    [Category("Device Interface")]
    public bool CanSend { get; set; }

    [XmlAttribute]
    [Category("Device Interface")]
    public bool CanReceive { get; set; }

    /// <summary>
    /// With XmlSerializer, a value equal to its DefaultValue is not written, so a zero address is
    /// left out of the XML.
    /// </summary>
    [XmlAttribute]
    [Category("MODBUS Interface")]
    [DefaultValue(0)]
    public ushort RegisterAddress { get; set; }

    [XmlAttribute]
    [Category("MODBUS Interface")]
    [DefaultValue(0)]
    public ushort RegisterAddress2 { get; set; }

    [XmlAttribute]
    [Category("MODBUS Interface")]
    public ushort RegisterCount { get; set; }

    [XmlAttribute]
    [Category("PROFIBUS Interface")]
    [DefaultValue(0)]
    public ushort DataSet { get; set; }

    [XmlAttribute]
    [Category("PROFIBUS Interface")]
    [DefaultValue(0)]
    public ushort Offset { get; set; }

    [XmlAttribute]
    [Category("Support")]
    [DisplayName("Module")]
    [global::Siemens.Automation.PMC.Business.Properties.ExtendedDropDownListTypeEditor.DropDownListAttribute("PluggedModule")]
    [Editor("Siemens.Automation.PMC.Business.Properties.ExtendedDropDownListTypeEditor", typeof(System.Drawing.Design.UITypeEditor))]
    public string SupportedModules { get; set; }

    [XmlAttribute]
    [Category("Channel Specific")]
    [DisplayName("Slot Assignment")]
    public SlotAssignment SlotAssignment { get; set; }

    public override void SetActive(bool active)
    {
      Active = active;
      foreach (ParameterSetItem subItem in Items)
      {
        subItem.SetActive(active);
      }
    }

    public override bool ResourceNameExist(string name)
    {
      // Also treats a name as taken when the parameter set has a resource called name plus
      // "_Description", e.g. "Temp_Description" for "Temp".
      return base.ResourceNameExist(name) ||
             (this.ParameterSet.ResourceContainsKey(name + "_Description"));
    }
  }
}
