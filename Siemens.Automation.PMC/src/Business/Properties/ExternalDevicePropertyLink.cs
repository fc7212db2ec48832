using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Stands in a parameter set for a property of another device's set; most device-interface
    /// values are read from and written to that linked property, falling back to the base values
    /// while no link resolves.
    /// </summary>
    [Serializable]
    public class ExternalDevicePropertyLink : DeviceProperty, IAddress, IExternalLink
    {
        private SupportedExternalParameterSetDeviceType m_ExternalParamterSetDeviceType;
        /// <summary>
        /// Not serialized; only the name is persisted, and the property is looked up again from the
        /// name on first access.
        /// </summary>
        [NonSerialized]
        private DeviceProperty m_ExternalProperty;
        private string m_ExternalPropertyName = "";

        public ExternalDevicePropertyLink()
        {
        }

        protected ExternalDevicePropertyLink(int imageIndex) : base(imageIndex)
        {}

        /// <summary>
        /// Device type of the external property
        /// </summary>
        [XmlIgnore]
        [Category("ExternalLink")]
        [DisplayName("SourceDeviceType")]
        public SupportedExternalParameterSetDeviceType ExternalParameterSetDeviceType
        {
            get { return m_ExternalParamterSetDeviceType; }
            set { m_ExternalParamterSetDeviceType = value;}
        }


        /// <summary>
        /// The parameter set of the parameterset device which the linked property is part of
        /// </summary>
        ParameterSet IExternalLink.ParameterSet
        {
            get
            {
                // Only BDS is resolved; any other device type throws, so reading the linked
                // property with a stored name fails for those types.
                switch (ExternalParameterSetDeviceType)
                {
                    case SupportedExternalParameterSetDeviceType.BDS:
                        return BDSDevice.ParameterSet;

                    default:
                        throw new Exception("Unknown device type");
                }
            }
        }

        /// <summary>
        /// Gets the property of the <see cref="IExternalLink.ParameterSet"/> which is linked into this settings structure.
        /// </summary>
        [XmlIgnore]
        [Category("ExternalLink")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(DeviceProperty))]
        [Tree("Property")]
        [DisplayName("SourceDeviceProperty")]
        public DeviceProperty ExternalDeviceProperty
        {
            get
            {
                // Lazy resolution: runs only while nothing is cached and a name exists. A name
                // missing from the dictionary leaves the link null and the lookup is retried on
                // every access.
                if (m_ExternalProperty == null && m_ExternalPropertyName.IsNotNullOrEmpty())
                {
                    var parameterSet = ((IExternalLink) this).ParameterSet;
                    
                    if (parameterSet.DictionaryProperties.ContainsKey(m_ExternalPropertyName))
                        m_ExternalProperty = parameterSet.DictionaryProperties[m_ExternalPropertyName] as DeviceProperty;
                }

                return m_ExternalProperty;
            }
            set 
            { 
                // The name is taken from the new value so the persisted name and the cached
                // property never disagree; null clears both.
                m_ExternalProperty = value;
                //To make sure sure that device property name is updated correctly
                m_ExternalPropertyName = value != null ? m_ExternalProperty.Name : "";
            }
        }
        
        [XmlAttribute("DeviceProperty")]
        [Browsable(false)]
        public string ExternalDevicePropertyName
        {
            get { return m_ExternalPropertyName; }
            set 
            { 
                // Setting the name does not clear a cached property, so the cache is only replaced
                // when it was still null.
                m_ExternalPropertyName = value;
                
                // 2018-04-19 Fix Bug 101129
                // If not changed hierarchical name is not the same then internal DO name => link problems
                // Because only last part is relevant for wanted property DO link name should be the same
                //
                // Before: Morph_*_MorphObjectiveData -> DeviceNAme MorphObjectiveData, Item name: ExternalDevicePropertyName + _link
                // Now:   Morph_*_MorphObjectiveData -> DeviceNAme *_MorphObjectiveData, Item name: ExternalDevicePropertyName + _link;
                string externalDevicePropertyName = m_ExternalPropertyName.Split('/').Last();
                // Keeps this item's own path and replaces only its last segment. Example: Name
                // "A/B/Old" and external name "X/Y/Motor" give "A/B/Motor_Link"; a Name without
                // '/' gives "Motor_Link".
                string startOfName = "";
                if (Name != null && Name.Split('/').Length > 1)
                {
                    startOfName = Name.Split('/').Take(Name.Split('/').Length - 1).Aggregate((x, y) => x + "/" + y) + "/";
                }
                Name = startOfName + externalDevicePropertyName + "_Link";
            }
        }
        
        /// <summary>
        /// Returns or sets the scaling factor of the property.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        [DefaultValue(0)]
        [ReadOnly(true)]
        public override int Scale
        {
            // Setters below write through to the linked property, so editing the link changes the
            // source device's set; with no link they are ignored.
            get { return ExternalDeviceProperty == null ? base.Scale : ExternalDeviceProperty.Scale; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.Scale = value; }
        }

        [XmlAttribute]
        [Category("Device Interface")]
        [DefaultValue(true)]
        [ReadOnly(true)]
        public override bool Active
        {
            // Active is kept locally rather than mirrored; SetActive below forwards to the linked
            // property instead.
            get { return m_Active; }
            set { m_Active = value; }
        }
        
        /// <summary>
        /// Returns or sets the SourceID of the property.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        [DefaultValue(-1)]
        [ReadOnly(true)]
        public override int SourceID
        {
            get { return ExternalDeviceProperty == null ? base.SourceID : ExternalDeviceProperty.SourceID; }
            set 
            { 
                if (ExternalDeviceProperty != null) 
                    ExternalDeviceProperty.SourceID = value;
            }
        }


        /// <summary>
        /// Returns or sets the register address of the property according to
        /// the MODBUS specification.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        [DefaultValue(0)]
        [ReadOnly(true)]
        public override ushort RegisterAddress
        {
            get { return ExternalDeviceProperty == null ? base.RegisterAddress : ExternalDeviceProperty.RegisterAddress; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.RegisterAddress = value; }
        }

        /// <summary>
        /// Returns or sets the register address of the property according to
        /// the MODBUS specification.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        [DefaultValue(0)]
        [ReadOnly(true)]
        public override ushort RegisterAddress2
        {
            get { return ExternalDeviceProperty == null ? base.RegisterAddress2 : ExternalDeviceProperty.RegisterAddress2; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.RegisterAddress2 = value; }
        }

        /// <summary>
        /// Returns or sets the number of the register addresses of the property according to
        /// the MODBUS specification.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        [ReadOnly(true)]
        public override ushort RegisterCount
        {
            get { return ExternalDeviceProperty == null ? base.RegisterCount : ExternalDeviceProperty.RegisterCount; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.RegisterCount = value; }
        }

        /// <summary>
        /// Returns the modbus address of the property.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public override int ModbusAddress
        {
            // Not redirected, so the base computes it, possibly from the redirected register
            // values.
            get { return base.ModbusAddress; }
        }

        /// <summary>
        /// Returns the WesVap24V preselector register address of the property.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public override ushort PreSelectorAddress
        {
            get { return ExternalDeviceProperty == null ? base.PreSelectorAddress : ExternalDeviceProperty.PreSelectorAddress; }
        }

        /// <summary>
        /// Returns the WesVap24V preselector ID of the property.
        /// </summary>
        [XmlIgnore]
        public override ushort PreSelectorId
        {
            get { return ExternalDeviceProperty == null ? base.PreSelectorId : ExternalDeviceProperty.PreSelectorId; }
        }

        /// <summary>
        /// Gets or sets the step size in which a parameter can be varied.
        /// </summary>
        [XmlAttribute]
        [Category("Parameter Set")]
        [DefaultValue(1)]
        [ReadOnly(true)]
        public override float Step { 
            get { return ExternalDeviceProperty == null ? base.Step : ExternalDeviceProperty.Step; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.Step = value; }          
        }

        /// <summary>
        /// Returns or sets the register address of the property 
        /// according to the MODBUS specification.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        ushort IAddress.RegisterAddress
        {
            get { return RegisterAddress; }
            set { RegisterAddress = value; }
        }

        /// <summary>
        /// Returns or sets the register count of the property 
        /// according ot the MODBUS specification.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        ushort IAddress.Count
        {
            get { return RegisterCount; }
            set { RegisterCount = value; }
        }


        /// <summary>
        /// Returns or sets the data set number of the PROFIBUS communications 
        /// as defined by the PNU numbers which the communcations module supports.
        /// </summary>
        [XmlAttribute]
        [Category("PROFIBUS Interface")]
        [DefaultValue(0)]
        [ReadOnly(true)]
        public override ushort DataSet
        {
            get { return ExternalDeviceProperty == null ? base.DataSet : ExternalDeviceProperty.DataSet; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.DataSet = value; }
        }

        /// <summary>
        /// Returns or sets the data set offset of the PROFIBUS communications 
        /// as defined by the PNU numbers which the communcations module supports.
        /// Please note that this number depends on the value type.
        /// </summary>
        [XmlAttribute]
        [Category("PROFIBUS Interface")]
        [DefaultValue(0)]
        [ReadOnly(true)]
        public override ushort Offset
        {
            get { return ExternalDeviceProperty == null ? base.Offset : ExternalDeviceProperty.Offset; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.Offset = value; }
        }

        /// <summary>
        /// Returns the amount of bytes the property takes up in the memory of the device.
        /// </summary>
        [XmlIgnore]
        [Category("PROFIBUS Interface")]
        [ReadOnly(true)]
        public override ushort ByteCount
        {
            get { return ExternalDeviceProperty == null ? base.ByteCount : ExternalDeviceProperty.ByteCount; }
        }

        /// <summary>
        /// Returns or sets whether the property should be send to the servo drive.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        [ReadOnly(true)]
        public override bool CanSend
        {
            get { return ExternalDeviceProperty == null ? base.CanSend : ExternalDeviceProperty.CanSend; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.CanSend = value; }
        }

        /// <summary>
        /// Returns or sets whether the property should be updated from the from servo drive.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        [ReadOnly(true)]
        public override bool CanReceive
        {
            get { return ExternalDeviceProperty == null ? base.CanReceive : ExternalDeviceProperty.CanReceive; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.CanReceive = value; }
        }

        /// <summary>
        /// Returns or sets whether the value of the property is read-only.
        /// </summary>
        [XmlAttribute]
        [Category("Parameter Set")]
        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get { return ExternalDeviceProperty == null ? base.ReadOnly : ExternalDeviceProperty.ReadOnly; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.ReadOnly = value; }
        }
    
       
        /// <summary>
        /// Returns the unique identifier (mnemonic) in the SINAMICS device.
        /// </summary>
        [XmlAttribute]
        [Category("Internal")]
        [DisplayName("Mnemonic")]
        [DefaultValue("")]
        [ReadOnly(true)]
        public override string Mnemonic
        {
            get 
            {
                if (ExternalDeviceProperty == null)
                {
                    return "";
                }
                else
                {
                    // The suffix keeps the mnemonic distinct from the source property's own; an
                    // empty source mnemonic stays empty.
                    return ExternalDeviceProperty.Mnemonic.IsNullOrEmpty() ? "" : ExternalDeviceProperty.Mnemonic + "_Link";
                } 
            }
        }

        /// <summary>
        /// Returns or sets the drop list box name of the property.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public override string DropDownListName
        {
            get { return ExternalDeviceProperty == null ? base.DropDownListName : ExternalDeviceProperty.DropDownListName; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.DropDownListName = value; }
        }

        /// <summary>
        /// Returns or sets the value format in which the parameter
        /// should be displayed.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public override PropertyFormat Format
        {
            get { return ExternalDeviceProperty == null ? base.Format : ExternalDeviceProperty.Format; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.Format = value; }
        }

        [XmlIgnore]
        [ReadOnly(true)]
        public override float MaxValue
        {
            get { return ExternalDeviceProperty == null ? base.MaxValue : ExternalDeviceProperty.MaxValue; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.MaxValue = value; }
        }
        
        [XmlIgnore]
        [ReadOnly(true)]
        public override float MinValue
        {
            get { return ExternalDeviceProperty == null ? base.MinValue : ExternalDeviceProperty.MinValue; }
            set { if (ExternalDeviceProperty != null) ExternalDeviceProperty.MinValue = value; }
        }
        
        [XmlAttribute]
        [Browsable(false)]
        public override string Description { get {return ExternalDeviceProperty == null? base.Description: ExternalDeviceProperty.Description; } }
        
        [XmlIgnore]
        [Browsable(false)]
        public override string Text { get { return ExternalDeviceProperty == null ? base.Text : ExternalDeviceProperty.Text; } }
        

        /// <summary>
        /// Creates a link with a fresh ID used as its initial name, and registers empty text and
        /// description resources when a parameter set factory is available.
        /// </summary>
        public static ExternalDevicePropertyLink NewItem()
        {
            ExternalDevicePropertyLink item = new ExternalDevicePropertyLink();
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();
 
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
                item.ParameterSet.AddResource(item.m_Name + "_Description", "");
            }

            return item;
        }

        /// <summary>
        /// An unlinked property never matches any register values.
        /// </summary>
        public override bool CompareTo(ushort[] toBeCompared)
        {
            if (ExternalDeviceProperty != null)
            {
                return ExternalDeviceProperty.CompareTo(toBeCompared);
            }
            else
            {
                return false;
            }
        }
        public override void SetActive(bool active)
        {
            // scaled properties
            if (ExternalDeviceProperty != null)
            {
                ExternalDeviceProperty.SetActive(active);
            }
        }


    }
}
