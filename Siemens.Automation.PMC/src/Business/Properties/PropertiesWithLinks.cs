/*
 * Defines two link entries that stand in a parameter set for an item kept in an external device's
 * parameter set: one for a bit crumb and one for a compound status. Each entry persists only the
 * linked item's name. It looks the item up lazily in the DictionaryChannels of the parameter set
 * chosen by its device type and caches the result in a non-serialized field. Once resolved, most
 * overridden properties read from and write to the linked item; while unresolved, reads fall back
 * to the entry's own values and writes are dropped. Assigning a link also renames the entry after
 * the linked item, and NewItem builds a fresh entry with a GUID name and empty text and
 * description resources.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Linq;
    using System.Xml.Serialization;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.BDS;
    using Siemens.Automation.PMC.Controls.TreeSelector;
    using Siemens.Automation.PMC.Utils;
    /// <summary>
    /// A bit crumb whose values come from a bit crumb in another device's parameter set. Every
    /// forwarding member goes through ExternalBitCrumb, so any access may trigger the lookup. While
    /// a name is set, the link is unresolved and the device type is not BDS, any of those members
    /// throws.
    /// </summary>
    [Serializable]
    public class ExternalBitCrumbLink : BitCrumb, IExternalLink
    {
        /// <summary>
        /// Name of the linked bit crumb, used as a key into DictionaryChannels. It starts empty,
        /// which means no link and keeps the ExternalBitCrumb getter from looking anything up.
        /// </summary>
        private string m_ExternalBitCrumbName = "";
        /// <summary>
        /// Cache of the resolved item. It is NonSerialized, so after binary deserialization it is
        /// null and is rebuilt from the name on the next read of ExternalBitCrumb.
        /// </summary>
        [NonSerialized]
        private BitCrumb m_ExternalBitCrumb;
        /// <summary>
        /// Selects which device's parameter set the lookup uses. Its property is XmlIgnore, so
        /// XmlSerializer neither writes nor reads it.
        /// </summary>
        private SupportedExternalParameterSetDeviceType m_ExternalParamterSetDeviceType;

        /// <summary>
        /// Passes a fixed image index to the base class; the protected constructor below lets
        /// derived types pass a different one.
        /// </summary>
        public ExternalBitCrumbLink() : base(42)
        {
            // Active is virtual and forwards to the linked item. At construction no link exists,
            // so the entry's own value is set directly.
            base.Active = true;
        }

        protected ExternalBitCrumbLink(int imageIndex) : base(imageIndex)
        {
        }

        [XmlIgnore, Category("ExternalLink"), DisplayName("SourceDeviceType")]
        public SupportedExternalParameterSetDeviceType ExternalParameterSetDeviceType { get { return m_ExternalParamterSetDeviceType; } set { m_ExternalParamterSetDeviceType = value; } }

        /// <internal>
        /// Get parameter set based on device type
        /// </internal>
        ParameterSet IExternalLink.ParameterSet
        {
            get
            {
                // Only BDS is mapped, returning BDSDevice.ParameterSet, and any other value
                // throws. ExternalBitCrumb calls this while resolving, so that exception surfaces
                // from every forwarding property of a named link that is not yet resolved.
                switch (ExternalParameterSetDeviceType)
                {
                    case SupportedExternalParameterSetDeviceType.BDS:
                        return BDSDevice.ParameterSet;
                    default:
                        throw new Exception("Unknown device type");
                }
            }
        }

        [XmlIgnore, Category("ExternalLink"), DisplayName("SourceBitCrumb"), TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(UITypeEditor))]
        [Item(typeof(BitCrumb))]
        [Tree(new[] { "Property", "Channel", "HardwareChannel" })]
        public BitCrumb ExternalBitCrumb
        {
            get
            {
                // The lookup runs only when nothing is cached and a name is set. A name missing
                // from DictionaryChannels, or one that maps to something that is not a BitCrumb,
                // leaves the cache null. The lookup is then retried on the next access, and
                // meanwhile the entry behaves as unlinked.
                if (m_ExternalBitCrumb == null && m_ExternalBitCrumbName.IsNotNullOrEmpty())
                {
                    var parameterSet = ((IExternalLink)this).ParameterSet;

                    if (parameterSet.DictionaryChannels.ContainsKey(m_ExternalBitCrumbName))
                    {
                        m_ExternalBitCrumb = parameterSet.DictionaryChannels[m_ExternalBitCrumbName] as BitCrumb;
                    }
                }

                return m_ExternalBitCrumb;
            }

            set
            {
                m_ExternalBitCrumb = value;
                // Null clears the link by storing an empty name rather than null, which the name
                // setter needs because it splits the string. The entry is still renamed, e.g. an
                // entry named "Group/Speed_Link" becomes "Group/_Link".
                ExternalBitCrumbName = (value != null ? m_ExternalBitCrumb.Name : "");
            }
        }

        /// <summary>
        /// Persisted form of the link, written as the XML attribute CompoundProperty. It is hidden
        /// from the property grid, where ExternalBitCrumb is edited instead.
        /// </summary>
        [XmlAttribute("CompoundProperty"), Browsable(false)]
        public string ExternalBitCrumbName
        {
            get
            {
                return m_ExternalBitCrumbName;
            }

            set
            {
                // link name = path of this item + last segment of the linked name + "_Link"
                this.m_ExternalBitCrumbName = value;
                // Takes the last segment of the linked name, e.g. "Dev/Chan/Speed" gives "Speed";
                // a name without '/' is used whole. The value must not be null, which is why the
                // ExternalBitCrumb setter passes an empty string instead.
                var bitcrumbName = this.m_ExternalBitCrumbName.Split('/').Last();
                string propName = "";
                // A null current name, or one without '/' (such as the GUID string set by
                // NewItem), contributes no path, so the result is just the segment plus "_Link",
                // e.g. "Speed_Link".
                if (this.Name != null && this.Name.Split('/').Length > 1)
                {
                    // Rejoins every segment of the current name except the last, with slashes, and
                    // adds a trailing slash. The length check above guarantees Take keeps at least
                    // one segment, so Aggregate without a seed always has an element to start
                    // from. For "Group/Sub/Old_Link" this gives "Group/Sub/".
                    propName = this.Name.Split('/').Take(this.Name.Split('/').Length - 1).Aggregate((x, y) => x + "/" + y) + "/";
                }

                // Continuing the examples, the entry becomes "Group/Sub/Speed_Link". The rename
                // goes through the Name property, unlike NewItem, which writes m_Name directly.
                Name = propName + bitcrumbName + "_Link";
            }
        }

        /// <summary>
        /// From here on, each override reads the linked item when ExternalBitCrumb resolves and
        /// falls back to the base value otherwise. Setters write only to the linked item, so a
        /// value set while unlinked is discarded and the base value is left as it was. XmlAttribute
        /// members like this one are saved from the forwarded values; on loading, their setters
        /// reach the linked item only if the link already resolves at that moment.
        /// </summary>
        [XmlAttribute, Category("Parameter Set"), DefaultValue(false), ReadOnly(true)]
        public override bool ReadOnly
        {
            get
            {
                return ExternalBitCrumb == null ? base.ReadOnly : ExternalBitCrumb.ReadOnly;
            }

            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.ReadOnly = value;
                }
            }
        }

        /// <summary>
        /// Active is XmlIgnore, so the value the constructor sets is not persisted. Once linked, it
        /// reports and changes the source item's flag.
        /// </summary>
        [XmlIgnore, Category("Device Interface"), ReadOnly(true)]
        public override bool Active
        {
            get
            {
                return ExternalBitCrumb == null ? base.Active : ExternalBitCrumb.Active;
            }

            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.Active = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override bool CanReceive
        {
            get
            {
                return ExternalBitCrumb == null ? base.CanReceive : ExternalBitCrumb.CanReceive;
            }

            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.CanReceive = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override bool CanSend
        {
            get
            {
                return ExternalBitCrumb == null ? base.CanSend : ExternalBitCrumb.CanSend;
            }

            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.CanSend = value;
                }
            }
        }

        /// <summary>
        /// Bit position and width are saved as XML attributes, so a saved link carries the source
        /// crumb's values as they were when it was written.
        /// </summary>
        [XmlAttribute, ReadOnly(true), Category("BitCrumb Interface")]
        public override int BitOffset
        {
            get
            {
                return ExternalBitCrumb == null ? base.BitOffset : ExternalBitCrumb.BitOffset;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.BitOffset = value;
                }
            }
        }

        [XmlAttribute, ReadOnly(true), Category("BitCrumb Interface")]
        public override int BitCount
        {
            get
            {
                return ExternalBitCrumb == null ? base.BitCount : ExternalBitCrumb.BitCount;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.BitCount = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override string CompareId
        {
            get
            {
                return ExternalBitCrumb == null ? base.CompareId : ExternalBitCrumb.CompareId;
            }

            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.CompareId = value;
                }
            }
        }

        [XmlAttribute, Category("Internal"), DisplayName("Mnemonic"), DefaultValue(""), ReadOnly(true)]
        public override string Mnemonic
        {
            get
            {
                // An unlinked entry gives an empty string rather than the base mnemonic. A linked
                // entry gives the source mnemonic with "_Link" appended, e.g. "SPD" becomes
                // "SPD_Link", while an empty source mnemonic stays empty. Only the getter is
                // overridden.
                return ExternalBitCrumb == null ? "" : (ExternalBitCrumb.Mnemonic.IsNullOrEmpty() ? "" : ExternalBitCrumb.Mnemonic + "_Link");
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override string Default
        {
            get
            {
                return ExternalBitCrumb == null ? base.Default : ExternalBitCrumb.Default;
            }

            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.Default = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override DropDownCollection DropDownCollection
        {
            get
            {
                return ExternalBitCrumb == null ? base.DropDownCollection : ExternalBitCrumb.DropDownCollection;
            }
        }

        [XmlAttribute, ReadOnly(true), Category("Device Interface")]
        public override MeasurementFormatType FormatType
        {
            get
            {
                return ExternalBitCrumb == null ? base.FormatType : ExternalBitCrumb.FormatType;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.FormatType = value;
                }
            }
        }

        [XmlAttribute, ReadOnly(true), Category("Device Interface")]
        public override DisplayFormatType DisplayFormat
        {
            get
            {
                return ExternalBitCrumb == null ? base.DisplayFormat : ExternalBitCrumb.DisplayFormat;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.DisplayFormat = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override string DropDownListName
        {
            get
            {
                return ExternalBitCrumb == null ? base.DropDownListName : ExternalBitCrumb.DropDownListName;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.DropDownListName = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override PropertyFormat Format
        {
            get
            {
                return ExternalBitCrumb == null ? base.Format : ExternalBitCrumb.Format;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.Format = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override float MaxValue
        {
            get
            {
                return ExternalBitCrumb == null ? base.MaxValue : ExternalBitCrumb.MaxValue;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.MaxValue = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override float MinValue
        {
            get
            {
                return ExternalBitCrumb == null ? base.MinValue : ExternalBitCrumb.MinValue;
            }
            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.MinValue = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override string Description
        {
            get
            {
                // The link itself is passed in both cases. When linked, the description is looked
                // up in the source item's parameter set rather than this entry's own. When
                // unlinked, it comes from this entry's ParameterSet, not from base.Description.
                return ExternalBitCrumb == null ? ParameterSet.GetDescription(this) : ExternalBitCrumb.ParameterSet.GetDescription(this);
            }
        }

        [XmlIgnore, Browsable(false)]
        public override string Text
        {
            get
            {
                return ExternalBitCrumb == null ? base.Text : ExternalBitCrumb.Text;
            }

            set
            {
                if (ExternalBitCrumb != null)
                {
                    ExternalBitCrumb.Text = value;
                }
            }
        }

        /// <summary>
        /// Create a new ExternalBitCrumbLink and set all required fields
        /// </summary>
        /// <returns>A new external bit crumb link</returns>
        public static ExternalBitCrumbLink NewItem()
        {
            // Each new entry gets a fresh GUID as its ID, and its first name is that GUID's string
            // form. The name is assigned to the field directly, bypassing the Name property.
            var externalBitCrumbLink = new ExternalBitCrumbLink { ID = Guid.NewGuid() };
            externalBitCrumbLink.m_Name = externalBitCrumbLink.ID.ToString();

            // The entry's own parameter set comes from the factory. If that is null, no resources
            // are registered and the entry is returned anyway.
            externalBitCrumbLink.ParameterSet = Business.Properties.ParameterSet.GetFactory();

            if (externalBitCrumbLink.ParameterSet != null)
            {
                // Registers empty text and description resources keyed by the GUID name plus a
                // suffix, e.g. "<guid>_Text" and "<guid>_Description".
                externalBitCrumbLink.ParameterSet.AddResource(externalBitCrumbLink.m_Name + "_Text", "");
                externalBitCrumbLink.ParameterSet.AddResource(externalBitCrumbLink.m_Name + "_Description", "");
            }

            return externalBitCrumbLink;
        }
    }

    /// <summary>
    /// The same link pattern for a compound status. The name is persisted as the XML attribute
    /// CompoundStatus, resolution uses the same device-type switch, and forwarding covers selector,
    /// register, scale, source and measurement settings by the rule described for the bit crumb
    /// link.
    /// </summary>
    [Serializable]
    public class ExternalCompoundStatusLink : CompoundStatus, IExternalLink
    {
        private string m_ExternalCompoundStatusName = "";
        private SupportedExternalParameterSetDeviceType m_ExternalParamterSetDeviceType;
        /// <summary>
        /// Not serialized; the ExternalCompoundStatus getter rebuilds it from
        /// m_ExternalCompoundStatusName.
        /// </summary>
        [NonSerialized]
        private CompoundStatus m_ExternalCompoundStatus;

        /// <summary>
        /// Unlike the bit crumb link, this constructor sets nothing itself and leaves Active as the
        /// base constructor left it.
        /// </summary>
        public ExternalCompoundStatusLink()
        {
        }

        protected ExternalCompoundStatusLink(int imageIndex) : base(imageIndex)
        {
        }

        [XmlIgnore, Category("ExternalLink"), DisplayName("SourceDeviceType")]
        public SupportedExternalParameterSetDeviceType ExternalParameterSetDeviceType { get { return m_ExternalParamterSetDeviceType; } set { m_ExternalParamterSetDeviceType = value; } }

        /// <internal>
        /// Get parameter set based on device type
        /// </internal>
        ParameterSet IExternalLink.ParameterSet
        {
            get
            {
                // Same mapping as for the bit crumb link: only BDS is accepted, and any other
                // value throws whenever a named, unresolved link is resolved.
                switch (ExternalParameterSetDeviceType)
                {
                    case SupportedExternalParameterSetDeviceType.BDS:
                        return BDSDevice.ParameterSet;
                    default:
                        throw new Exception("Unknown device type");
                }
            }
        }


        [XmlIgnore, Category("ExternalLink"), DisplayName("SourceCompoundStatus"), TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(UITypeEditor))]
        [Item(typeof(CompoundStatus))]
        [Tree(new[] { "Property", "Channel", "HardwareChannel" })]
        public CompoundStatus ExternalCompoundStatus
        {
            get
            {
                // Lazy lookup as in ExternalBitCrumb. An unknown name, or an entry that is not a
                // CompoundStatus, leaves the cache null, and the lookup is retried on each access.
                if (m_ExternalCompoundStatus == null && m_ExternalCompoundStatusName.IsNotNullOrEmpty())
                {
                    var parameterSet = ((IExternalLink)this).ParameterSet;

                    if (parameterSet.DictionaryChannels.ContainsKey(m_ExternalCompoundStatusName))
                    {
                        m_ExternalCompoundStatus = parameterSet.DictionaryChannels[m_ExternalCompoundStatusName] as CompoundStatus;
                    }
                }

                return m_ExternalCompoundStatus;
            }

            set
            {
                m_ExternalCompoundStatus = value;
                // Null becomes an empty name, so the entry is renamed to its path plus "_Link",
                // e.g. "Status/_Link".
                ExternalCompoundStatusName = (value != null ? m_ExternalCompoundStatus.Name : "");
            }
        }

        [XmlAttribute("CompoundStatus"), Browsable(false)]
        public string ExternalCompoundStatusName
        {
            get
            {
                return m_ExternalCompoundStatusName;
            }

            set
            {
                // link name = path of this item + last segment of the linked name + "_Link"
                this.m_ExternalCompoundStatusName = value;
                var compoundStatusName = this.m_ExternalCompoundStatusName.Split('/').Last();
                string propName = "";
                if (this.Name != null && this.Name.Split('/').Length > 1)
                {
                    // Path prefix of the current name, e.g. "Status/Old_Link" gives "Status/".
                    // Linking "Dev/Alarm" then makes the entry "Status/Alarm_Link"; a name without
                    // '/' gives just "Alarm_Link".
                    propName = this.Name.Split('/').Take(this.Name.Split('/').Length - 1).Aggregate((x, y) => x + "/" + y) + "/";
                }

                Name = propName + compoundStatusName + "_Link";
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override string Description
        {
            get
            {
                // As for the bit crumb link, the entry itself is passed. The source's parameter
                // set is used when linked, and this entry's own ParameterSet otherwise.
                return ExternalCompoundStatus == null ? ParameterSet.GetDescription(this) : ExternalCompoundStatus.ParameterSet.GetDescription(this);
            }
        }

        [XmlIgnore, Browsable(false)]
        public override string Text
        {
            get
            {
                return ExternalCompoundStatus == null ? base.Text : ExternalCompoundStatus.Text;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.Text = value;
                }
            }
        }

        /// <summary>
        /// Selector and register members are XmlAttribute, so they are saved from the linked item's
        /// values. On loading, they reach the item only if the link already resolves when the
        /// setter runs.
        /// </summary>
        [XmlAttribute, ReadOnly(true), Category("Device Interface")]
        public override ushort SelectorAddress
        {
            get
            {
                return ExternalCompoundStatus == null ? base.SelectorAddress : ExternalCompoundStatus.SelectorAddress;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.SelectorAddress = value;
                }
            }
        }

        [XmlAttribute, ReadOnly(true), Category("Device Interface")]
        public override ushort SelectorId
        {
            get
            {
                return ExternalCompoundStatus == null ? base.SelectorId : ExternalCompoundStatus.SelectorId;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.SelectorId = value;
                }
            }
        }

        [XmlAttribute, ReadOnly(true), Category("Device Interface")]
        public override MeasurementFormatType FormatType
        {
            get
            {
                return ExternalCompoundStatus == null ? base.FormatType : ExternalCompoundStatus.FormatType;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.FormatType = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override ushort PreSelectorAddress
        {
            get
            {
                // Only the getter is overridden and the member is XmlIgnore, so the pre-selector
                // values are neither set through the link nor persisted with it.
                return ExternalCompoundStatus == null ? base.PreSelectorAddress : ExternalCompoundStatus.PreSelectorAddress;
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override ushort PreSelectorId
        {
            get
            {
                return ExternalCompoundStatus == null ? base.PreSelectorId : ExternalCompoundStatus.PreSelectorId;
            }
        }

        [XmlAttribute, ReadOnly(true), Category("MODBUS Interface")]
        public override ushort RegisterAddress
        {
            get
            {
                return ExternalCompoundStatus == null ? base.RegisterAddress : ExternalCompoundStatus.RegisterAddress;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.RegisterAddress = value;
                }
            }
        }

        [XmlAttribute, ReadOnly(true), Category("MODBUS Interface")]
        public override ushort RegisterAddress2
        {
            get
            {
                return ExternalCompoundStatus == null ? base.RegisterAddress2 : ExternalCompoundStatus.RegisterAddress2;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.RegisterAddress2 = value;
                }
            }
        }

        [XmlAttribute, ReadOnly(true), Category("MODBUS Interface")]
        public override ushort RegisterCount
        {
            get
            {
                return ExternalCompoundStatus == null ? base.RegisterCount : ExternalCompoundStatus.RegisterCount;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.RegisterCount = value;
                }
            }
        }

        [XmlIgnore, Category("Device Interface"), ReadOnly(true)]
        public override bool Active
        {
            get
            {
                return ExternalCompoundStatus == null ? base.Active : ExternalCompoundStatus.Active;
            }

            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.Active = value;
                }
            }
        }

        [XmlIgnore, Category("Device Interface"), ReadOnly(true)]
        public override bool CanSend
        {
            get
            {
                return ExternalCompoundStatus == null ? base.CanSend : ExternalCompoundStatus.CanSend;
            }

            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.CanSend = value;
                }
            }
        }

        [XmlIgnore, Category("Device Interface"), ReadOnly(true)]
        public override bool CanReceive
        {
            get
            {
                return ExternalCompoundStatus == null ? base.CanReceive : ExternalCompoundStatus.CanReceive;
            }

            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.CanReceive = value;
                }
            }
        }

        [XmlIgnore, Category("Device Interface"), ReadOnly(true)]
        public override int Scale
        {
            get
            {
                return ExternalCompoundStatus == null ? base.Scale : ExternalCompoundStatus.Scale;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.Scale = value;
                }
            }
        }

        [XmlIgnore, Category("Device Interface"), ReadOnly(true)]
        public override int SourceID
        {
            get
            {
                return ExternalCompoundStatus == null ? base.SourceID : ExternalCompoundStatus.SourceID;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.SourceID = value;
                }
            }
        }

        [XmlAttribute, Category("Parameter Set"), DefaultValue(false), ReadOnly(true)]
        public override bool ReadOnly
        {
            get
            {
                return ExternalCompoundStatus == null ? base.ReadOnly : ExternalCompoundStatus.ReadOnly;
            }

            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.ReadOnly = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override string CompareId
        {
            get
            {
                return ExternalCompoundStatus == null ? base.CompareId : ExternalCompoundStatus.CompareId;
            }

            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.CompareId = value;
                }
            }
        }

        [XmlIgnore, Category("Channel Specific"), ReadOnly(true)]
        public override MeasurementType MeasurementType
        {
            get
            {
                return ExternalCompoundStatus == null ? base.MeasurementType : ExternalCompoundStatus.MeasurementType;
            }
            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.MeasurementType = value;
                }
            }
        }

        [XmlIgnore, ReadOnly(true)]
        public override string TimeInterval
        {
            get
            {
                return ExternalCompoundStatus == null ? base.TimeInterval : ExternalCompoundStatus.TimeInterval;
            }

            set
            {
                if (ExternalCompoundStatus != null)
                {
                    ExternalCompoundStatus.TimeInterval = value;
                }
            }
        }

        /// <summary>
        /// Create a new ExternalCompoundStatusLink and set all required fields
        /// </summary>
        /// <returns>A new external compound status link</returns>
        public static ExternalCompoundStatusLink NewItem()
        {
            // Same construction as the bit crumb link's NewItem: a GUID for both ID and name, a
            // factory parameter set, and two empty resources when that set is not null.
            var externalCompoundStatusLink = new ExternalCompoundStatusLink { ID = Guid.NewGuid() };
            externalCompoundStatusLink.m_Name = externalCompoundStatusLink.ID.ToString();

            externalCompoundStatusLink.ParameterSet = Business.Properties.ParameterSet.GetFactory();

            if (externalCompoundStatusLink.ParameterSet != null)
            {
                externalCompoundStatusLink.ParameterSet.AddResource(externalCompoundStatusLink.m_Name + "_Text", "");
                externalCompoundStatusLink.ParameterSet.AddResource(externalCompoundStatusLink.m_Name + "_Description", "");
            }

            return externalCompoundStatusLink;
        }

        public override bool ResourceNameExist(string name)
        {
            // As with the other members, an unlinked entry falls back to its own resources.
            return ExternalCompoundStatus == null ? base.ResourceNameExist(name) : ExternalCompoundStatus.ResourceNameExist(name);
        }

        public override void SetActive(bool active)
        {
            // Unlike the property overrides, there is no fallback here: an unlinked entry ignores
            // the call instead of calling base.SetActive.
            if (ExternalCompoundStatus != null)
            {
                ExternalCompoundStatus.SetActive(active);
            }
        }
    }
}
