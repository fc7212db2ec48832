/*
 * Makes a crumb in one parameter set stand in for a crumb held in another device's parameter set,
 * found by name. Only the source name and the device type are persisted; the resolved crumb is
 * cached without being serialized. The ExternalCrumb getter resolves the name lazily through the
 * parameter set chosen by the device type. Most overridden members forward reads and writes to
 * that crumb while it resolves, and fall back to the inherited values while it does not. A
 * drop-down list named "ChannelsDictionary" is the exception: it is always served from the link's
 * own parameter set.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <devdoc>
    /// A Crumb
    /// </devdoc>
    [Serializable()]
    public class ExternalCrumbLink : Crumb, IExternalLink
    {
        #region Fields (1)

        /// <summary>
        /// Selects the parameter set used to resolve m_ExternalCrumbName. Only BDS is handled, so
        /// any other value makes resolution throw.
        /// </summary>
        private SupportedExternalParameterSetDeviceType m_ExternalParamterSetDeviceType;
        /// <summary>
        /// The resolved crumb is skipped by binary serialization and, through ExternalCrumb, by
        /// XML. After loading it is null until the first read rebuilds it from the stored name.
        /// </summary>
        [NonSerialized]
        private Crumb m_ExternalCrumb;

        #endregion Fields 

        #region Properties (18)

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
                // BDS returns the static BDSDevice.ParameterSet. Every other value reaches the
                // throw, so the device type must be set before ExternalCrumb is read while a name
                // is stored.
                switch (this.ExternalParameterSetDeviceType)
                {
                    case SupportedExternalParameterSetDeviceType.BDS:
                        return Siemens.Automation.PMC.Business.Devices.BDS.BDSDevice.ParameterSet;
                }

                throw new Exception("Unknown device type");
            }
        }

        /// <devdoc>
        /// Property for the ExternalCrumb which is linked to the same ExternalParameterSetDeviceType
        /// </devdoc>
        [XmlIgnore, Category("ExternalLink"), TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Crumb))]
        [Tree("Property"), DisplayName("SourceCrumb")]
        public Crumb ExternalCrumb
        {
            get
            {
                // if it is null because the project is deserialized and the property set is not loaded yet
                if (this.m_ExternalCrumb == null && this.m_ExternalCrumbName.IsNotNullOrEmpty())
                {
                    var ParameterSet = ((IExternalLink)this).ParameterSet;

                    // The lookup runs only while nothing is cached and a name is stored. A name
                    // that is absent, or an entry that is not a Crumb, leaves the cache null, so
                    // each later read tries again.
                    if (ParameterSet.DictionaryProperties.ContainsKey(this.m_ExternalCrumbName))
                    {
                        this.m_ExternalCrumb = ParameterSet.DictionaryProperties[this.m_ExternalCrumbName] as Crumb;
                    }
                }

                return this.m_ExternalCrumb;
            }
            set
            {
                // The object is cached before the name is stored, because storing the name renames
                // this link. Clearing with null stores "" and renames the link to its prefix plus
                // "_Link".
                this.m_ExternalCrumb = value;
                this.ExternalCrumbName = value != null ? this.m_ExternalCrumb.Name : "";
            }
        }


        /// <summary>
        /// The persisted source key. It starts as "", which keeps a fresh link from attempting a
        /// lookup.
        /// </summary>
        private String m_ExternalCrumbName = "";
        /// <devdoc>
        /// Helper property to store and retrieve the linked ExternalCrumbName
        /// </devdoc>
        [XmlAttribute("CompoundProperty"), Browsable(false)]
        public string ExternalCrumbName
        {
            get { return this.m_ExternalCrumbName; }
            set 
            {
                m_ExternalCrumbName = value; 

                // Only the leaf of the source path is used. For example, "Drive/Status/Ready"
                // yields "Ready".
                string CrumbName = m_ExternalCrumbName.Split('/').Last();

                string PathPrefix = "";

                // Keeps the folder part of this link's current name. With Name "Cfg/Old_Link", the
                // prefix is "Cfg/" and the new name is "Cfg/Ready_Link"; a name without '/' gives
                // just "Ready_Link".
                if (this.Name != null && this.Name.Split('/').Length > 1)
                {
                    PathPrefix = this.Name.Split('/').Take<string>(this.Name.Split('/').Length - 1).Aggregate((x, y) => x + "/" + y) + "/";
                }

                this.Name = PathPrefix + CrumbName + "_Link";              
            }
        }

        /// <devdoc>
        /// Active override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true), Category("Device Interface"), DefaultValue(true)]
        public override bool Active
        {
            // Reading ExternalCrumb may perform the lazy lookup. An unresolved source falls back
            // to base, and the same pattern repeats in the overrides below.
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.Active;
                }

                return ExternalCrumb.Active;
            }
            set
            {
                // When unlinked, the assigned value is discarded instead of being stored in base.
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.Active = value;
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
                if (ExternalCrumb == null)
                {
                    return base.CanReceive;
                }

                return ExternalCrumb.CanReceive;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.CanReceive = value;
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
                if (ExternalCrumb == null)
                {
                    return base.CanSend;
                }

                return ExternalCrumb.CanSend;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.CanSend = value;
                }
            }
        }

        /// <devdoc>
        /// CompareId override for ExternalLink
        /// </devdoc>
        [XmlIgnore]
        public override string CompareId
        {
            // Not marked ReadOnly, so an edit made on the link goes to the source's CompareId.
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.CompareId;
                }

                return ExternalCrumb.CompareId;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.CompareId = value;
                }
            }
        }

        /// <devdoc>
        /// CrumbCount override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override int CrumbCount
        {
            // The bit layout, CrumbCount together with CrumbOffset, is taken from the source, so a
            // linked crumb occupies the same bits as its source.
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.CrumbCount;
                }

                return ExternalCrumb.CrumbCount;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.CrumbCount = value;
                }
            }
        }

        /// <devdoc>
        /// CrumbOffset override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override int CrumbOffset
        {
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.CrumbOffset;
                }

                return ExternalCrumb.CrumbOffset;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.CrumbOffset = value;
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
                if (ExternalCrumb == null)
                {
                    return base.Default;
                }

                return ExternalCrumb.Default;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.Default = value;
                }
            }
        }

        /// <devdoc>
        /// DropDownCollection override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override DropDownCollection DropDownCollection
        {
            get
            {
                // DropDownListName is itself forwarded, so a source list named
                // "ChannelsDictionary" is still looked up in this link's own parameter set rather
                // than the source's. Any other list comes from the source, or from base when
                // unlinked.
                if (!string.IsNullOrEmpty(this.DropDownListName) && this.DropDownListName == "ChannelsDictionary")
                {                    
                    return this.ParameterSet.GetDropDownCollection(this.DropDownListName);
                }
                else if (this.ExternalCrumb == null)
                {
                    return base.DropDownCollection;
                }
                else
                {
                    return this.ExternalCrumb.DropDownCollection;
                }
            }
        }

        /// <devdoc>
        /// DropDownListName override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override string DropDownListName
        {
            // The list name is forwarded like the other members, and DropDownCollection above
            // depends on it.
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.DropDownListName;
                }

                return ExternalCrumb.DropDownListName;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.DropDownListName = value;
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
                if (ExternalCrumb == null)
                {
                    return base.Format;
                }

                return ExternalCrumb.Format;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.Format = value;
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
                if (ExternalCrumb == null)
                {
                    return base.MaxValue;
                }

                return ExternalCrumb.MaxValue;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.MaxValue = value;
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
                if (ExternalCrumb == null)
                {
                    return base.MinValue;
                }

                return ExternalCrumb.MinValue;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.MinValue = value;
                }
            }
        }

        /// <devdoc>
        /// Description from external has to be taken, cause we can change the formating
        /// </devdoc>
        [XmlIgnore, ReadOnly(true)]
        public override string Description
        {
            // Read-only. The link is passed to GetDescription, and the parameter set used is the
            // source's when linked and the link's own otherwise.
            get
            {
                if (ExternalCrumb == null)
                {
                    return ParameterSet.GetDescription(this);
                }

                return ExternalCrumb.ParameterSet.GetDescription(this);
            }
        }

        /// <devdoc>
        /// ReadOnly override for ExternalLink
        /// </devdoc>
        [XmlAttribute, ReadOnly(true), Category("Parameter Set"), DefaultValue(false)]
        public override bool ReadOnly
        {
            // Serialized as an XML attribute. The value written comes from the source while it
            // resolves, and a loaded value is kept only if the source resolves when the setter
            // runs.
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.ReadOnly;
                }

                return ExternalCrumb.ReadOnly;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.ReadOnly = value;
                }
            }
        }

        /// <devdoc>
        /// Text override for ExternalLink
        /// </devdoc>
        [XmlIgnore, Browsable(false)]
        public override string Text
        {
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.Text;
                }

                return ExternalCrumb.Text;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.Text = value;
                }
            }
        }

        /// <devdoc>
        /// Visible override for ExternalLink
        /// </devdoc>
        [XmlIgnore, ReadOnly(true), Category("Parameter Set"), DefaultValue(true)]
        public override bool Visible
        {
            // Visibility follows the source crumb, so hiding the link hides the source too.
            get
            {
                if (ExternalCrumb == null)
                {
                    return base.Visible;
                }

                return ExternalCrumb.Visible;
            }
            set
            {
                if (ExternalCrumb != null)
                {
                    ExternalCrumb.Visible = value;
                }
            }
        }

        #endregion Properties 

        #region Methods (1) 
        // Public Methods 

        /// <devdoc>
        /// Creates a new item
        /// </devdoc>
        public static ExternalCrumbLink NewItem()
        {
            // Each new link gets a fresh Guid ID and, below, uses that Guid as its initial name.
            ExternalCrumbLink item = new ExternalCrumbLink() { ID = Guid.NewGuid() };

            item.m_Name = item.ID.ToString();

            // The factory parameter set is assigned and null-checked together. Empty text and
            // description resources are added only when the factory returns one, keyed by the Guid
            // name.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
                item.ParameterSet.AddResource(item.m_Name + "_Description", "");
            }

            return item;
        }

        #endregion Methods 

    }
}
