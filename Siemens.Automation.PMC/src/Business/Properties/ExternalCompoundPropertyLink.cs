/*
 * Makes a compound property in one parameter set stand in for a compound property held in another
 * device's parameter set, found by name. The link stores only the source's name (written to XML as
 * the "CompoundProperty" attribute) and a device type. The cached source object is not serialized,
 * so after loading it is null. The ExternalCompoundProperty getter looks the source up lazily in
 * the parameter set that the device type selects, and caches it. Nearly every overridden property
 * then reads from and writes to that source while it resolves, and falls back to the inherited
 * value while it does not.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <devdoc>
    /// A CompoundProperty
    /// </devdoc>
    [Serializable()]
    public class ExternalCompoundPropertyLink : CompoundProperty, IExternalLink
    {
        #region Fields (1) 

        // Fields
        private const int COMPPROP_IMAGE_INDEX = 40;
        /// <summary>
        /// Chooses which parameter set the stored source name is looked up in. Only BDS is handled,
        /// so with any other value, resolving a stored name throws.
        /// </summary>
        [XmlIgnore()]
        private SupportedExternalParameterSetDeviceType m_ExternalParamterSetDeviceType;
        /// <summary>
        /// Cache of the resolved source. It is skipped by binary serialization, and the property
        /// that exposes it is XmlIgnore, so after loading it starts as null and is rebuilt from
        /// m_ExternalCompoundPropertyName on the first read.
        /// </summary>
        [NonSerialized]
        private CompoundProperty m_ExternalCompoundProperty;

        #endregion Fields 

        #region Constructors (2) 

        /// <devdoc>
        /// CTor
        /// </devdoc>
        public ExternalCompoundPropertyLink()
            : this(COMPPROP_IMAGE_INDEX)
        { }

        /// <devdoc>
        /// CTor for inherited classes
        /// </devdoc>
        protected ExternalCompoundPropertyLink(int imageIndex)
            : base(imageIndex)
        { }

        #endregion Constructors 

        #region Properties (25) 

        /// <devdoc>
        /// Property for the ExternalParameterSetDeviceType
        /// </devdoc>
        [XmlIgnore, Category("ExternalLink"), DisplayName("SourceDeviceType")]
        public SupportedExternalParameterSetDeviceType ExternalParameterSetDeviceType
        {
            get
            {
                return this.m_ExternalParamterSetDeviceType;
            }
            set
            {
                this.m_ExternalParamterSetDeviceType = value;
            }
        }

        /// <devdoc>
        /// Proeprty to get the correct ParameterSet from KernelDevice
        /// </devdoc>
        ParameterSet IExternalLink.ParameterSet
        {
            get
            {
                // BDS maps to the static BDSDevice.ParameterSet, and every other value falls
                // through to the exception. The device type must therefore be set before any read
                // of ExternalCompoundProperty while a source name is stored.
                switch (this.ExternalParameterSetDeviceType)
                {
                    case SupportedExternalParameterSetDeviceType.BDS:
                        return Siemens.Automation.PMC.Business.Devices.BDS.BDSDevice.ParameterSet;
                }

                throw new Exception("Unknown device type");
            }
        }

        /// <devdoc>
        /// Property for the ExternalCompoundProperty which is linked to the same ExternalParameterSetDeviceType
        /// </devdoc>
        [XmlIgnore, Category("ExternalLink"), TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(CompoundProperty))]
        [Tree("Property"), DisplayName("SourceCompoundProperty")]
        public CompoundProperty ExternalCompoundProperty
        {
            get
            {
                // if it is null because the project is deserialized and the property set is not loaded yet
                if (this.m_ExternalCompoundProperty == null && this.m_ExternalCompoundPropertyName.IsNotNullOrEmpty())
                {
                    var ParameterSet = ((IExternalLink)this).ParameterSet;

                    // The lookup runs only while the cache is null and a name is stored. If the
                    // name is missing from DictionaryProperties, the cache stays null, every
                    // delegating property falls back to base, and each later read repeats the
                    // lookup.
                    if (ParameterSet.DictionaryProperties.ContainsKey(this.m_ExternalCompoundPropertyName))
                    {
                        // The "as" cast gives null when the entry exists but is not a
                        // CompoundProperty, so that case behaves like a missing name.
                        this.m_ExternalCompoundProperty = ParameterSet.DictionaryProperties[this.m_ExternalCompoundPropertyName] as CompoundProperty;
                    }
                }

                return this.m_ExternalCompoundProperty;
            }
            set
            {
                // The object is stored first and the name second, so the name setter also renames
                // this link. Assigning null stores "", which still renames the link to its path
                // prefix plus "_Link".
                this.m_ExternalCompoundProperty = value;
                this.ExternalCompoundPropertyName = value != null ? this.m_ExternalCompoundProperty.Name : "";
            }
        }


        /// <summary>
        /// The persisted key of the source. It starts as "", so a fresh link skips the lazy lookup
        /// and reports the inherited values.
        /// </summary>
        private String m_ExternalCompoundPropertyName = "";
        /// <devdoc>
        /// Helper property to store and retrieve the linked ExternalCompoundPropertyName
        /// </devdoc>
        [XmlAttribute("CompoundProperty"), Browsable(false)]
        public string ExternalCompoundPropertyName
        {
            get { return this.m_ExternalCompoundPropertyName; }
            set
            {
                // The value must be a string. The ExternalCompoundProperty setter passes "" rather
                // than null when the link is cleared.
                m_ExternalCompoundPropertyName = value;

                // Only the last path segment of the source name is kept. For example,
                // "Drive/Motor/Speed" gives "Speed", and "" gives "".
                string CompPropertyName = m_ExternalCompoundPropertyName.Split('/').Last();

                string PathPrefix = "";

                // Keeps the folder part of this link's current name, so the link stays in its own
                // folder while taking the source's leaf name. The prefix comes from whatever Name
                // holds when this setter runs.
                if (this.Name != null && this.Name.Split('/').Length > 1)
                {
                    // For example, Name "Group/Sub/Old_Link" splits into three parts. The first
                    // two are joined back as "Group/Sub" and a trailing "/" is added, which gives
                    // "Group/Sub/".
                    PathPrefix = this.Name.Split('/').Take<string>(this.Name.Split('/').Length - 1).Aggregate((x, y) => x + "/" + y) + "/";
                }

                // Continuing the example, Name becomes "Group/Sub/Speed_Link". A Name without '/'
                // gives no prefix, so the result is just "Speed_Link".
                this.Name = PathPrefix + CompPropertyName + "_Link";
            }
        }


        /// <devdoc>
        /// Active override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true), Category("Device Interface"), DefaultValue(true)]
        public override bool Active
        {
            // Delegation pattern used by most overrides below. Reading ExternalCompoundProperty
            // may trigger the lazy lookup, and a missing source yields the inherited value.
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.Active;
                }

                return ExternalCompoundProperty.Active;
            }
            set
            {
                // The write goes straight to the source. When nothing is linked the value is
                // dropped and base is not updated, so values set before linking are lost.
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.Active = value;
                }
            }
        }

        /// <devdoc>
        /// CanReceive override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override bool CanReceive
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.CanReceive;
                }

                return ExternalCompoundProperty.CanReceive;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.CanReceive = value;
                }
            }
        }

        /// <devdoc>
        /// CanSend override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override bool CanSend
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.CanSend;
                }

                return ExternalCompoundProperty.CanSend;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.CanSend = value;
                }
            }
        }

        /// <devdoc>
        /// CompareId override for ExternalLink
        /// </devdoc>
        [XmlIgnore]
        public override string CompareId
        {
            // Unlike most forwarded members, this one is not marked ReadOnly. Editing it on the
            // link therefore changes the source's CompareId.
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.CompareId;
                }

                return ExternalCompoundProperty.CompareId;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.CompareId = value;
                }
            }
        }

        /// <devdoc>
        /// Default override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override string Default
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.Default;
                }

                return ExternalCompoundProperty.Default;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.Default = value;
                }
            }
        }

        /// <devdoc>
        /// Description from external has to be taken, cause we can change the formating
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]        
        public override string Description
        {
            // There is no setter. When unlinked, the description comes from this link's own
            // parameter set; when linked, from the source's parameter set. In both cases the link
            // itself is passed to GetDescription.
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return ParameterSet.GetDescription(this);
                }

                return ExternalCompoundProperty.ParameterSet.GetDescription(this);
            }
        }

        /// <devdoc>
        /// ReadOnly override for ExternalLink
        /// </devdoc>
        [XmlAttribute, ReadOnly(true), Category("Parameter Set"), DefaultValue(false)]
        public override bool ReadOnly
        {
            // This one is an XmlAttribute, so the value written out is the source's while the
            // source resolves. When loaded, it reaches the source only if the source resolves at
            // the moment the setter runs; otherwise it is discarded.
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.ReadOnly;
                }

                return ExternalCompoundProperty.ReadOnly;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.ReadOnly = value;
                }
            }
        }

        /// <devdoc>
        /// DataSet override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override ushort DataSet
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.DataSet;
                }

                return ExternalCompoundProperty.DataSet;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.DataSet = value;
                }
            }
        }

        /// <devdoc>
        /// Format for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]       
        public override PropertyFormat Format
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.Format;
                }

                return ExternalCompoundProperty.Format;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.Format = value;
                }
            }
        }

        /// <devdoc>
        /// Max value override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override float MaxValue
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.MaxValue;
                }

                return ExternalCompoundProperty.MaxValue;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.MaxValue = value;
                }
            }
        }

        /// <devdoc>
        /// Min value override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override float MinValue
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.MinValue;
                }

                return ExternalCompoundProperty.MinValue;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.MinValue = value;
                }
            }
        }

        /// <devdoc>
        /// Offset override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override ushort Offset
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.Offset;
                }

                return ExternalCompoundProperty.Offset;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.Offset = value;
                }
            }
        }

        /// <devdoc>
        /// RegisterAddress override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true), Category("MODBUS Interface"), DefaultValue(0)]
        public override ushort RegisterAddress
        {
            // RegisterAddress, RegisterAddress2 and RegisterCount are all taken from the source,
            // so a linked item reports the source's register layout rather than its own.
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.RegisterAddress;
                }

                return ExternalCompoundProperty.RegisterAddress;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.RegisterAddress = value;
                }
            }
        }

        /// <devdoc>
        /// RegisterAddress2 override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true), Category("MODBUS Interface"), DefaultValue(0)]
        public override ushort RegisterAddress2
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.RegisterAddress2;
                }

                return ExternalCompoundProperty.RegisterAddress2;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.RegisterAddress2 = value;
                }
            }
        }

        /// <devdoc>
        /// RegisterCount override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true), Category("MODBUS Interface")]
        public override ushort RegisterCount
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.RegisterCount;
                }

                return ExternalCompoundProperty.RegisterCount;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.RegisterCount = value;
                }
            }
        }


        /// <devdoc>
        /// Scale override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override int Scale
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.Scale;
                }

                return ExternalCompoundProperty.Scale;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.Scale = value;
                }
            }
        }

        /// <devdoc>
        /// SelectorAddress override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override ushort SelectorAddress
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.SelectorAddress;
                }

                return ExternalCompoundProperty.SelectorAddress;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.SelectorAddress = value;
                }
            }
        }


        /// <devdoc>
        /// SelectorId override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override ushort SelectorId
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.SelectorId;
                }

                return ExternalCompoundProperty.SelectorId;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.SelectorId = value;
                }
            }
        }

        /// <devdoc>
        /// SourceID override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override int SourceID
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.SourceID;
                }

                return ExternalCompoundProperty.SourceID;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.SourceID = value;
                }
            }
        }

        /// <devdoc>
        /// ModbusAddress override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override int ModbusAddress
        {
            // This is not forwarded. It always reports the inherited value, and no setter is
            // overridden here.
            get
            {
                return base.ModbusAddress;
            }
        }

        /// <devdoc>
        /// PreSelectorId override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override ushort PreSelectorId
        {
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    // PreSelectorId is read from the base here and from the source below.
                    return base.PreSelectorId;
                }

                return ExternalCompoundProperty.PreSelectorId;
            }
        }


        /// <devdoc>
        /// ByteCount override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override ushort ByteCount
        {
            // Getter-only, like PreSelectorId, so the inherited setter (if any) is not redirected
            // to the source.
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.ByteCount;
                }

                return ExternalCompoundProperty.ByteCount;
            }
        }

        /// <devdoc>
        /// Text override for ExternalLink
        /// </devdoc>
        [XmlIgnore,  Browsable(false)]
        public override string Text
        {
            // Hidden from the property grid but still forwarded, so setting Text on a linked item
            // rewrites the source's text.
            get
            {
                if (ExternalCompoundProperty == null)
                {
                    return base.Text;
                }

                return ExternalCompoundProperty.Text;
            }
            set
            {
                if (ExternalCompoundProperty != null)
                {
                    ExternalCompoundProperty.Text = value;
                }
            }
        }
        #endregion Properties 

        #region Methods (1) 

        // Public Methods 

        /// <devdoc>
        /// Creates a new item
        /// </devdoc>
        public static ExternalCompoundPropertyLink NewItem()
        {
            // Every new link gets a fresh Guid as its ID.
            ExternalCompoundPropertyLink item = new ExternalCompoundPropertyLink() { ID = Guid.NewGuid() };

            // The name is set through the backing field to the Guid string. Since that name has no
            // '/', choosing a source later renames the link to just the leaf plus "_Link", for
            // example "Speed_Link".
            item.m_Name = item.ID.ToString();

            // The factory result is stored and tested in one step. If it is null, the item is
            // returned with no parameter set and no resources.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                // Empty text and description resources are registered under keys built from the
                // Guid name the item has at this moment.
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
                item.ParameterSet.AddResource(item.m_Name + "_Description", "");
            }

            return item;
        }

        #endregion Methods 

    }
}
