#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.TreeSelector;

#endregion

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// A bit crumb that is a link to another one
    /// </summary>
    [Serializable]
    [Localized("Text", "Description", "0", "1")]
    public class BitCrumbLink : BitCrumb
    {
        #region Constants

        /// <summary>
        /// Image index handed to the base constructor for the tree display of links.
        /// </summary>
        private const int CRUMB_IMAGE_INDEX = 42;

        #endregion

        #region Fields

        /// <summary>
        /// Only the name is persisted (XmlAttribute "BitCrumb"); both cached references are rebuilt
        /// lazily from it.
        /// </summary>
        private string m_BitCrumbName = "";
        private BitCrumb m_ParameterSetBitCrumb;
        private BitCrumb m_Link;

        #endregion

        #region Public Properties

        /// <summary>
        /// Used to store the reference to another BitCrumb
        /// Not used for serialization and therefor can not be used at runtime.
        /// Runtime access is done via BitCrumbName
        /// </summary>
        [XmlIgnore, Category("Cockpit"), DisplayName("BitCrumb"), TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(UITypeEditor))]
        [Item(typeof(BitCrumb), typeof(BitCrumbLink))]
        [Tree(new[] { "Channel", "HardwareChannel" })]
        public BitCrumb ParameterSetBitCrumb
        {
            get
            {
                // If the name cannot be found, the name itself is cleared, so a dangling reference
                // is dropped permanently on first access rather than kept for a later retry.
                if ((m_ParameterSetBitCrumb == null) && (!String.IsNullOrEmpty(m_BitCrumbName)))
                {
                    if (ParameterSet.DictionaryChannels.ContainsKey(m_BitCrumbName))
                        m_ParameterSetBitCrumb = ParameterSet.DictionaryChannels[m_BitCrumbName] as BitCrumb;
                    else
                        m_BitCrumbName = "";
                }

                return m_ParameterSetBitCrumb;
            }
            set
            {
                m_ParameterSetBitCrumb = value;
                // The Link cache is cleared so the next read resolves the new target; without
                // this, Link would keep returning the old crumb.
                m_Link = null;
                if (value != null)
                    m_BitCrumbName = m_ParameterSetBitCrumb.Name;
                else
                    m_BitCrumbName = "";
            }
        }

        /// <summary>
        /// Gets or sets the bit crumb name that points to parameter set.
        /// </summary>       
        [XmlAttribute("BitCrumb"), Browsable(false)]
        public string BitCrumbName
        {
            get
            {
                // The lazy resolve in ParameterSetBitCrumb can itself clear the name to "". An
                // empty name triggers a resolve, and a name found that way is stored back.
                if ((m_BitCrumbName == "") && (ParameterSetBitCrumb != null))
                    return m_BitCrumbName = ParameterSetBitCrumb.Name;

                return m_BitCrumbName;
            }
            // Setting the name does not reset m_ParameterSetBitCrumb or m_Link, so cached targets
            // stay in effect until ParameterSetBitCrumb is assigned.
            set { m_BitCrumbName = value; }
        }

        /// <summary>
        /// Gets tags
        /// </summary>
        [XmlIgnore, Category("Common")]
        public override string Tags
        {
            get
            {
                // Every value below is read from the linked crumb. An unresolved link reports
                // neutral defaults: empty strings, false, 0, null, or None / Scale for the enums.
                if (Link != null)
                    return Link.Tags;
                return "";
            }
        }

        /// <summary>
        /// Gets tag expression
        /// </summary>
        [XmlIgnore, Category("Common")]
        public override string TagExpression
        {
            get
            {
                if (Link != null)
                    return Link.TagExpression;
                return "";
            }
        }

        /// <summary>
        /// Gets visible status.
        /// </summary>
        /// <value>Visible status.</value>
        [XmlIgnore, Browsable(true)]
        public override bool Visible
        {
            get { return Link != null && Link.Visible; }
        }

        /// <summary>
        /// Gets the FormatType
        /// </summary>
        [XmlIgnore, Category("Device Interface")]
        public override MeasurementFormatType FormatType
        {
            get
            {
                if (Link != null)
                    return Link.FormatType;
                return MeasurementFormatType.None;
            }
        }

        /// <summary>
        /// Gets the all read-only flags separated with ","
        /// </summary>
        [XmlIgnore, Category("Common")]
        public override string ReadOnlyTags
        {
            get
            {
                if (Link != null)
                    return Link.ReadOnlyTags;
                return "";
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the linking bit crumb
        /// </summary>
        [XmlIgnore, Browsable(false)]
        private BitCrumb Link
        {
            get
            {
                // Resolves through BitCrumbName, which may use or clear the ParameterSetBitCrumb
                // name first. A missing name is retried on each access, not cached.
                if ((m_Link == null) && (!String.IsNullOrEmpty(BitCrumbName)) &&
                    (ParameterSet.DictionaryChannels.ContainsKey(BitCrumbName)))
                    m_Link = ParameterSet.DictionaryChannels[BitCrumbName] as BitCrumb;

                return m_Link;
            }
        }

        #endregion

        #region ICockpitValueInfo Members

        /// <summary>
        /// Gets the active flags
        /// </summary>
        [XmlIgnore, Category("BitCrumb Interface")]
        public override bool Active
        {
            get { return Link != null && Link.Active; }
        }

        /// <summary>
        /// Gets or sets the Display Format
        /// </summary>
        [XmlIgnore, Category("BitCrumb Specific")]
        public override DisplayFormatType DisplayFormat
        {
            get
            {
                if (Link != null)
                    return Link.DisplayFormat;
                return DisplayFormatType.Scale;
            }
            set
            {
                // Writes are forwarded to the target and dropped when unresolved.
                if (Link != null)
                    Link.DisplayFormat = value;
            }
        }

        /// <summary>
        /// Gets the compound status channel used to calculate the actual reading with
        /// </summary>
        [XmlIgnore, Category("BitCrumb Interface"), DisplayName("CompoundStatus"),
         TypeConverter(typeof(NameTypeConverter)), Editor(typeof(NameEditor), typeof(UITypeEditor))]
        [Item(typeof(CompoundStatus))]
        [Tree(new[] { "Channel", "HardwareChannel" })]
        public override CompoundStatus CompoundStatus
        {
            get
            {
                if (Link != null)
                    return Link.CompoundStatus;
                return null;
            }
        }

        /// <summary>
        /// Gets the name of the compound status channel name
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public override string CompoundStatusName
        {
            get
            {
                if (Link != null)
                    return Link.CompoundStatusName;
                return "";
            }
        }

        /// <summary>
        /// Gets the bit offset in the raw compound status
        /// </summary>
        [XmlIgnore, Category("BitCrumb Interface")]
        public override Int32 BitOffset
        {
            get
            {
                if (Link != null)
                    return Link.BitOffset;
                return 0;
            }
        }

        /// <summary>
        /// Gets the amount of bits the raw status is holding
        /// </summary>
        [XmlIgnore, Category("BitCrumb Interface")]
        public override Int32 BitCount
        {
            get
            {
                if (Link != null)
                    return Link.BitCount;
                return 0;
            }
        }

        /// <summary>
        /// Gets the DropDownlist
        /// </summary>
        [XmlIgnore, Category("BitCrumb Interface")]
        [Editor(typeof(DropDownListEditor), typeof(UITypeEditor))]
        public override String DropDownListName
        {
            get
            {
                if (Link != null)
                    return Link.DropDownListName;
                return "";
            }
        }

        /// <summary>
        /// Gets DropDownCollection for the DropDownListName
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public override DropDownCollection DropDownCollection
        {
            get
            {
                if (Link != null)
                    return Link.DropDownCollection;
                return null;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BitCrumbLink()
            : base(CRUMB_IMAGE_INDEX)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new instance of the class.
        /// </summary>
        /// <returns>New class.</returns>
        public static BitCrumbLink NewItem()
        {
            BitCrumbLink returnValue = new BitCrumbLink()
                {
                    ID = Guid.NewGuid()
                };
            // Here Name is set through the property, unlike ExternalChannelLink, which writes the
            // field.
            returnValue.Name = returnValue.ID.ToString();
            // Visible is set right after creation even though the shown getter reports Link-based
            // visibility.
            returnValue.Visible = true;
            returnValue.ParameterSet = ParameterSet.GetFactory();
            if (returnValue.ParameterSet != null)
            {
                returnValue.ParameterSet.AddResource(returnValue.Name + "_Text", "");
                returnValue.ParameterSet.AddResource(returnValue.Name + "_Description", "");
                // Adds one empty resource each for the two states, "<id>_0" and "<id>_1", matching
                // the "0" and "1" keys in the Localized attribute.
                for (int i = 0; i < 2; i++)
                    returnValue.ParameterSet.AddResource(String.Format("{0}_{1}", returnValue.Name, i), "");
            }

            return returnValue;
        }

        #endregion
    }
}
