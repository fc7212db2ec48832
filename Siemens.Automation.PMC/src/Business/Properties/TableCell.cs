/*
 * Describes one cell of a table display. The cell is bound by name to a channel or property of the
 * parameter set and carries its own font, alignment, info type and drop-down list settings. The
 * bound item is resolved lazily from the stored name and cached. Several support properties copy
 * their value from the bound item on each read and fall back to the locally stored value when
 * nothing is bound. For tags and tag expressions, an empty value on a Property is further filled
 * from its CompoundProperty parent.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Value;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Utils;
using StringExtensions = Siemens.Automation.PMC.Utils.StringExtensions;

namespace Siemens.Automation.PMC.Business.Properties
{
  [Serializable]
  [Localized("Text")]
  public class TableCell : ParameterSetItem
  {
    /// <summary>
    /// Cached resolution of m_CockpitValueInfoName; it is NonSerialized, so only the name is saved
    /// and the link is rebuilt after loading.
    /// </summary>
    [NonSerialized]
    private ParameterSetItem m_CockpitValueInfo;
    private string m_CockpitValueInfoName = "";
    private string m_DropDownListName = "";
    private string m_DropDownListValue = "";
    private string m_SupportedConnectionTypes = "";
    private CellInfoType m_CellInfoType;
    private FontType m_FontType;
    private AlignmentType m_Alignment;
    private System.Drawing.FontStyle m_FontStyle;
    private string m_SupportedFirmware = "";
    private string m_Tags = "";
    private string m_CommonParameter;

    [XmlAttribute]
    [Category("Support")]
    [DisplayName("Firmware Versions")]
    [Editor("Siemens.Automation.PMC.Business.Properties.FirmwareTypeEditor", typeof (UITypeEditor))]
    public override string SupportedFirmware
    {
      get
      {
        // While a bound item is found, its firmware list overwrites the stored one on every read,
        // so a value set here lasts only until the next read.
        if (this.ParameterSetChannel != null)
          this.m_SupportedFirmware = this.ParameterSetChannel.SupportedFirmware;
        return this.m_SupportedFirmware;
      }
      set
      {
        this.m_SupportedFirmware = value;
      }
    }

    [XmlAttribute]
    [Category("Common")]
    [DefaultValue("")]
    [Editor(typeof (StringSelectEditor), typeof (UITypeEditor))]
    [StringArray(new string[] { "SupportedTags" })]
    public override string Tags
    {
      get
      {
        if (this.ParameterSetChannel != null)
        {
          // The bound item's own tags win. Only when they are null or empty does a non-empty Tags
          // of a CompoundProperty parent replace them, and with no bound item the locally set
          // value is returned.
          this.m_Tags = this.ParameterSetChannel.Tags;
          if (this.m_Tags.IsNullOrEmpty())
          {
            Property parameterSetChannel = this.ParameterSetChannel as Property;
            if (parameterSetChannel != null && parameterSetChannel.Parent != null)
            {
              CompoundProperty parent = parameterSetChannel.Parent as CompoundProperty;
              if (parent != null && parent.Tags != null && parent.Tags.IsNotNullOrEmpty())
                this.m_Tags = parent.Tags;
            }
          }
        }
        return this.m_Tags;
      }
      set
      {
        this.m_Tags = value;
      }
    }

    [XmlAttribute]
    [DefaultValue("")]
    [Category("Common")]
    public virtual string CommonParameter
    {
      get
      {
        // Null reads as empty, which matches DefaultValue(""), so XmlSerializer omits the
        // attribute in both cases.
        return this.m_CommonParameter ?? string.Empty;
      }
      set
      {
        this.m_CommonParameter = value;
      }
    }

    [XmlAttribute]
    [DefaultValue("")]
    [Category("Common")]
    public override string TagExpression
    {
      get
      {
        if (this.ParameterSetChannel != null)
        {
          // The expression is kept in TagExpressionParser.Expression rather than a field of this
          // class. The getter writes into it before returning it and uses the same
          // CompoundProperty parent fallback as Tags.
          TagExpressionParser.Expression = this.ParameterSetChannel.TagExpression;
          if (StringExtensions.IsNullOrEmpty(TagExpressionParser.Expression))
          {
            Property parameterSetChannel = this.ParameterSetChannel as Property;
            if (parameterSetChannel != null && parameterSetChannel.Parent != null)
            {
              CompoundProperty parent = parameterSetChannel.Parent as CompoundProperty;
              if (parent != null && (parent.TagExpression != null && StringExtensions.IsNotNullOrEmpty(parent.TagExpression)))
                TagExpressionParser.Expression = parent.TagExpression;
            }
          }
        }
        return TagExpressionParser.Expression;
      }
      set
      {
        TagExpressionParser.Expression = value;
      }
    }

    [XmlIgnore]
    [Category("Cockpit")]
    [TypeConverter(typeof (NameTypeConverter))]
    [Editor(typeof (NameEditor), typeof (UITypeEditor))]
    [Tree("Channel", "HardwareChannel", "ComputedValueChannel", "Property")]
    [Item(new Type[] {typeof (Channel), typeof (ChannelLink), typeof (ExternalChannelLink), typeof (ComputedValueChannel), typeof (StatusChannel), typeof (Property), typeof (DeviceProperty), typeof (BitCrumb), typeof (Crumb), typeof (BitCrumbLink)})]
    public ParameterSetItem ParameterSetChannel
    {
      get
      {
        // The lookup runs on each read until it succeeds. It gives null when the name is empty or
        // is in neither dictionary, and channels take precedence over properties when the name is
        // in both. ParameterSet must be set once a name is present.
        if (this.m_CockpitValueInfo == null)
        {
          if (StringExtensions.IsNullOrEmpty(this.m_CockpitValueInfoName))
            return (ParameterSetItem) null;
          if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_CockpitValueInfoName))
          {
            this.m_CockpitValueInfo = this.ParameterSet.DictionaryChannels[this.m_CockpitValueInfoName] as ParameterSetItem;
          }
          else
          {
            if (!this.ParameterSet.DictionaryProperties.ContainsKey(this.m_CockpitValueInfoName))
              return (ParameterSetItem) null;
            this.m_CockpitValueInfo = this.ParameterSet.DictionaryProperties[this.m_CockpitValueInfoName] as ParameterSetItem;
          }
        }
        return this.m_CockpitValueInfo;
      }
      set
      {
        // Assigning an item does not copy its name, but ChannelName reads the name from the
        // resolved item, so the saved Channel attribute still follows it. Assigning null also
        // clears the name, so the old link is not resolved again.
        this.m_CockpitValueInfo = value;
        if (value != null)
          return;
        this.m_CockpitValueInfoName = "";
      }
    }

    [XmlAttribute("Channel")]
    [Browsable(false)]
    public string ChannelName
    {
      get
      {
        if (this.ParameterSetChannel != null)
          return this.ParameterSetChannel.Name;
        return this.m_CockpitValueInfoName;
      }
      set
      {
        this.m_CockpitValueInfoName = value;
      }
    }

    [XmlIgnore]
    [Browsable(false)]
    public TableDisplay TableDisplay
    {
      get
      {
        // Null when the cell's parent is not a TableDisplay.
        return this.Parent as TableDisplay;
      }
    }

    [XmlAttribute]
    [DefaultValue("")]
    [Category("Cockpit")]
    [Editor(typeof (DropDownListEditor), typeof (UITypeEditor))]
    public virtual string DropDownListName
    {
      get
      {
        return this.m_DropDownListName;
      }
      set
      {
        this.m_DropDownListName = value;
      }
    }

    [XmlAttribute]
    [DefaultValue("")]
    [Category("Cockpit")]
    [Editor(typeof (DropDownListValueEditor), typeof (UITypeEditor))]
    public virtual string DropDownListValue
    {
      get
      {
        return this.m_DropDownListValue;
      }
      set
      {
        this.m_DropDownListValue = value;
      }
    }

    [Browsable(false)]
    [XmlIgnore]
    public virtual DropDownCollection DropDownCollection
    {
      get
      {
        // Null when no list name is set; otherwise the collection is fetched from the parameter
        // set by that name.
        if (!string.IsNullOrEmpty(this.DropDownListName))
          return this.ParameterSet.GetDropDownCollection(this.DropDownListName);
        return (DropDownCollection) null;
      }
    }

    /// <summary>
    /// Edited with the multi-select editor over the NetworkTypeList drop-down, so the value is a
    /// list separated by "; ".
    /// </summary>
    [XmlAttribute]
    [Category("Support")]
    [DisplayName("Connection Types")]
    [Editor("Siemens.Automation.PMC.Business.Properties.ExtendedDropDownListTypeEditor", typeof (UITypeEditor))]
    [ExtendedDropDownListTypeEditor.DropDownList("NetworkTypeList")]
    public string SupportedConnectionTypes
    {
      get
      {
        // Only a bound Channel supplies this value; a bound Property leaves the locally stored
        // string in place.
        Channel parameterSetChannel = this.ParameterSetChannel as Channel;
        if (parameterSetChannel != null)
          this.m_SupportedConnectionTypes = parameterSetChannel.SupportedConnectionTypes;
        return this.m_SupportedConnectionTypes;
      }
      set
      {
        this.m_SupportedConnectionTypes = value;
      }
    }

    [XmlAttribute]
    [Category("Cockpit")]
    public CellInfoType CellInfoType
    {
      get
      {
        return this.m_CellInfoType;
      }
      set
      {
        this.m_CellInfoType = value;
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    public FontType FontType
    {
      get
      {
        return this.m_FontType;
      }
      set
      {
        this.m_FontType = value;
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    public AlignmentType Alignment
    {
      get
      {
        return this.m_Alignment;
      }
      set
      {
        this.m_Alignment = value;
      }
    }

    [XmlAttribute]
    [Category("Cockpit")]
    public System.Drawing.FontStyle FontStyle
    {
      get
      {
        return this.m_FontStyle;
      }
      set
      {
        this.m_FontStyle = value;
      }
    }

    /// <summary>
    /// The drop-down settings start as empty strings to match their DefaultValue attributes.
    /// </summary>
    public TableCell()
    {
      this.ImageIndex = 33;
      this.DropDownListName = "";
      this.DropDownListValue = "";
    }

    /// <summary>
    /// Returns TableCell rather than Item, so TableDisplay uses it without a cast; the name and
    /// resource follow the Display recipe.
    /// </summary>
    public new static TableCell NewItem()
    {
      TableCell tableCell = new TableCell();
      tableCell.ID = Guid.NewGuid();
      tableCell.m_Name = tableCell.ID.ToString();
      tableCell.Visible = true;
      tableCell.ParameterSet = ParameterSet.GetFactory();
      if (tableCell.ParameterSet != null)
        tableCell.ParameterSet.AddResource(tableCell.m_Name + "_Text", string.Empty);
      return tableCell;
    }
  }
}
