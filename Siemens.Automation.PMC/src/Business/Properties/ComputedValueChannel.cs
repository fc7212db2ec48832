using System;
using System.ComponentModel;
using System.Drawing.Design;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Utils;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// A configuration item whose value is computed from two operand channels with one operator.
    /// The operands are kept both as a resolved item and as a name, so they can be serialized by
    /// name and resolved lazily against the parameter set.
    /// </summary>
    [Serializable]
    [Localized("Text","Description")]
    public class ComputedValueChannel : ParameterSetItem
    {
        /// <summary>
        /// Image index in parametrization tool for channel images (resource).
        /// </summary>
        private const int CHNL_IMAGE_INDEX = 5;
        /// <summary>
        /// Member variable for DisplayFormat property.
        /// </summary>
        private DisplayFormatType m_DisplayFormat = DisplayFormatType.Scale;
        /// <summary>
        /// Member variable for PhaseType property.
        /// </summary>
        private PhaseType m_PhaseType = PhaseType.Any;

        /// <summary>
        /// Member variable to specify the name of the CockpitValueInfo of the first operand of the ComputedValueChannel.
        /// </summary>
        private string m_OperandACockpitValueInfoName;
        /// <summary>
        /// Member variable to reference the CockpitValueInfo of the first operand of the ComputedValueChannel.
        /// </summary>
        private ParameterSetItem m_OperandACockpitValueInfo;

        /// <summary>
        /// Member variable to specify the name of the CockpitValueInfo of the second operand of the ComputedValueChannel.
        /// </summary>
        private string m_OperandBCockpitValueInfoName;
        /// <summary>
        /// Member variable to reference the CockpitValueInfo of the second operand of the ComputedValueChannel.
        /// </summary>
        private ParameterSetItem m_OperandBCockpitValueInfo;

        /// <summary>
        /// Member variable to specify the operation of the ComputedValueChannel.
        /// </summary>
        private ComputedValueOperator m_Operator = ComputedValueOperator.Addition;

        /// <summary>
        /// Member variable to keep the name of the dropdown list
        /// </summary>
        private string m_DropDownListName = "";

        /// <summary>
        /// Member variable for the unit of the Siemens.Automation.PMC.Architecture.ComputedValueChannel.
        /// </summary>
        private string m_Unit = "";

        /// <summary>
        /// Determines the if this channel can be measured by DAS.
        /// </summary>
        private bool m_Active = true;

        /// <summary>
        /// Member variable to store the source id of this channel, which is used
        /// in order to find this channel at runtime in the data communication tags, which contain a list of source ids.
        /// </summary>
        private int m_SourceID = -1;

        /// <summary>
        /// Format type is used for calculation of channels.
        /// </summary>
        private MeasurementFormatType m_FormatType;

        /// <summary>
        /// The m_MeasurementType of the Siemens.Automation.PMC.Architecture.ComputedValueChannel.
        /// </summary>
        private MeasurementType m_MeasurementType;

        /// <summary>
        /// Not serialized. It is resolved from Operator on first read of ComputedChannelCalculator
        /// and is not reset when Operator changes later, so a channel keeps the calculator of the
        /// operator it had at first use.
        /// </summary>
        private IComputedChannelCalculator m_ComputedChannelCalculator;

        /// <summary>
        /// Initializes a new instance of the ComputedValueChannel class.
        /// </summary>
        public ComputedValueChannel()
            : base(CHNL_IMAGE_INDEX)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ComputedValueChannel class.
        /// </summary>
        protected ComputedValueChannel(int imageIndex) : base(imageIndex)
        {
            
        }

        #region Public methods

        /// <summary>
        /// Create new Siemens.Automation.PMC.Architecture.ComputedValueChannel.
        /// </summary>
        public static ComputedValueChannel NewItem()
        {
            // The ID doubles as the item name, so each new channel gets a unique name without
            // asking the user.
            ComputedValueChannel ctimeChannel = new ComputedValueChannel { ID = Guid.NewGuid() };

            // m_Name is set before any resource is added, because the resource keys are built from
            // it.
            ctimeChannel.m_Name = ctimeChannel.ID.ToString();

            // The assignment and the null test are one step. Without a factory the channel is
            // still returned, but with no text or description resources.
            if ((ctimeChannel.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                // The key pattern "<name>_Text" and "<name>_Description" matches what
                // ResourceNameExist checks. For example, the name "abc" gives the keys "abc_Text"
                // and "abc_Description".
                ctimeChannel.ParameterSet.AddResource(ctimeChannel.m_Name + "_Text", "");
                ctimeChannel.ParameterSet.AddResource(ctimeChannel.m_Name + "_Description", "");
            }

            return ctimeChannel;
        }

        #endregion

        #region IParameterSetItem interface

        #region IDisplay interface

        #region IDisplayItem interface

        /// <summary>
        /// Activate or deactivate the item
        /// </summary>
        /// <param name="active">
        ///     true  item is enabled
        ///     false item is disabled
        /// </param>
        public override void SetActive(bool active)
        {
            // The flag is set on this channel first and then passed to every child item, so the
            // whole subtree ends up with the same Active value.
            Active = active;

            foreach (ParameterSetItem item in Items)
            {
                item.SetActive(active);
            }
        }
        /// <summary>
        /// This method is called to indicate if the given resource name is already used in the parameter set,
        /// regardless of type or article type.
        /// </summary>
        /// <param name="name">Resource name to be checked.</param>
        /// <returns>True if resource name exists.</returns>
        public override bool ResourceNameExist(string name)
        {
            // The base check is extended with the "_Description" key. A name whose description
            // resource is already taken counts as used even if the base check finds nothing.
            return base.ResourceNameExist(name) || ParameterSet.ResourceContainsKey(name + "_Description");
        }
        #endregion
        #endregion
        #endregion

        #region Unit

        /// <summary>
        /// Gets or sets the unit which is used for displaying the channel values.
        /// Normally it is possible to specify NominalUserValue and RatedUserValue with the unit Amper in the parameterization tool. With this property it is
        /// possible to specify another unit, e.g. % which is used for displaying the application values.<br />
        /// If  Siemens.Automation.PMC.Architecture.Channel.Unit is an empty string, which is the default, then no unit is
        /// displayed.
        ///  Like ChannelLink.Unit and ExternalChannelLink.Unit value of Channel.Unit will be displayed.
        /// <br />
        /// The default value is <c>&quot;&quot;</c>.
        /// </summary>
        /// <devdoc>See: CR005-019</devdoc>
        [XmlAttribute]
        [DefaultValue("")]
        [Category("Device Specific")]
        public virtual string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }
        #endregion
        
        #region Active
        /// <summary>
        /// Gets or sets a value indicating whether this channel will be active for monitoring values in the DAS or not.  By default it is true, which means that
        /// the channel values will be monitored.
        /// </summary>
        /// <devdoc>See: ESR 5.1.7. </devdoc>
        [XmlAttribute]
        [DefaultValue(true)]
        [Category("Device Interface")]
        public virtual bool Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }
        #endregion

        #region SourceID
 
        /// <summary>
        /// ID which assigns the protection device source which contains this channel.
        /// -1 is the default value which means: not asigned.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(-1)]
        [Category("Device Interface")]
        public virtual int SourceID
        {
            get { return m_SourceID; }
            set { m_SourceID = value; }
        }
        #endregion

      
        #region Scale

        /// <summary>
        /// Gets or sets the attribute Scale.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        [Category("Device Interface")]
        public virtual Int32 Scale { get; set; }
        #endregion

        #region LimitMonitoring

        /// <summary>
        /// Gets or sets the attribute LimitMonitoring.
        /// This channel will trigger an alert if its value is not in the specified range.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(false)]
        [Category("Device Interface")]
        public virtual Boolean LimitMonitoring { get; set; }
        #endregion        
        #region FormatType
        /// <summary>
        /// Gets or sets format type of the calculation.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        public virtual MeasurementFormatType FormatType
        {
            get { return m_FormatType; }
            set { m_FormatType = value; }
        }
        #endregion
        #region DisplayFormat
        /// <summary>
        /// Gets or sets the DisplayFormat. This is used in BreakerControl to display bits.
        /// </summary>
        /// <see cref="BinaryStringFormatter"/>
        [XmlAttribute]
        [Category("Channel Specific"), DefaultValue(DisplayFormatType.Scale)]
        public virtual DisplayFormatType DisplayFormat
        {
            get { return m_DisplayFormat; }
            set { m_DisplayFormat = value; }
        }
        #endregion
        #region MeasurementType
        /// <summary>
        /// Gets or sets the type of m_MeasurementType associated with the Siemens.Automation.PMC.Architecture.ComputedValueChannel.
        /// </summary>
        [XmlAttribute]
        [Category("Channel Specific")]
        public virtual MeasurementType MeasurementType
        {
            get { return m_MeasurementType; }
            set { m_MeasurementType = value; }
        }
        #endregion

        #region DropDownListName
        /// <summary>
        /// Gets or sets the name of the Dropdownlist.
        /// </summary>
        /// <value>The drop down list.</value>
        [XmlAttribute]
        [Category("Channel Specific")]
        [Editor(typeof(Controls.DropDownListEditor), typeof(UITypeEditor))]
        public virtual string DropDownListName
        {
            get { return m_DropDownListName; }
            set { m_DropDownListName = value; }
        }
        /// <summary>
        /// Gets the drop down collection depending on DDLName.
        /// </summary>
        /// <value>The drop down collection.</value>
        [XmlIgnore]
        [Browsable(false)]
        public virtual DropDownCollection DropDownCollection
        {
            get
            {
                // Null or empty means no list is configured, and callers get null instead of a
                // lookup with an empty name.
                if (!string.IsNullOrEmpty(DropDownListName))
                    return ParameterSet.GetDropDownCollection(DropDownListName);
                else
                    return null;
            }
        }
        #endregion

        #region PhaseType

        /// <summary>
        /// Gets or sets the phase type of this channel.
        /// <br/> 
        /// The default value is <c>PhaseType.Any</c>.
        /// </summary>
        [XmlAttribute]
        [Category("Channel Specific")]
        public virtual PhaseType PhaseType
        {
            get { return m_PhaseType; }
            set { m_PhaseType = value; }
        }
        #endregion

        #region StatusBitPresent
        /// <summary>
        /// Gets or sets a value indicating whether the status bit of this channel should be handled by the cockpit or not.  By default it is false.
        /// </summary>
        [XmlAttribute]
        [Category("Channel Specific")]
        [DefaultValue(false)]
        public virtual Boolean StatusBitPresent { get; set; }
        #endregion

        #region Operator

        /// <summary>
        /// Gets or sets the mathematical operator to be used by this channel to compute its
        /// value from the operand values.
        /// </summary>
        [XmlAttribute]
        [Category("ComputedValueChannel Specific"), DefaultValue(ComputedValueOperator.Addition)]
        public virtual ComputedValueOperator Operator
        {
            get { return m_Operator; }
            set { m_Operator = value; }
        }

        /// <summary>
        /// Gets or sets the ComputedChannelCalculator which should be used for #Operator.
        /// </summary>
        [XmlIgnore]
        public IComputedChannelCalculator ComputedChannelCalculator
        {
            get
            {
                // This is a lazy lookup shared through the repository. An explicitly set
                // calculator is never replaced here.
                if (m_ComputedChannelCalculator == null)
                {
                    m_ComputedChannelCalculator = ComputedChannelCalculatorRepository.Repository.GetOrAddCalculator(Operator);
                }

                return m_ComputedChannelCalculator;
            }

            set
            {
                m_ComputedChannelCalculator = value;
            }
        }
        #endregion

        #region OperandChannelA
        /// <summary>
        /// Gets or sets the first operand the ComputedValueChannel.
        /// </summary>
        [XmlIgnore]
        [Category("ComputedValueChannel specific")]
        [TypeConverter(typeof(NameTypeConverter))]
        [System.ComponentModel.Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
        [Item(typeof(Channel), typeof(ChannelLink), typeof(Siemens.Automation.PMC.Business.Properties.ExternalChannelLink), typeof(Siemens.Automation.PMC.Business.Properties.StatusChannel), typeof(Siemens.Automation.PMC.Business.Properties.BitCrumbLink))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem OperandChannelA
        {
            get
            {
                // A cached reference wins over the stored name. Once resolved or set, later
                // renames in the dictionary are not looked up again.
                if (m_OperandACockpitValueInfo == null)
                {
                    // With no stored name there is nothing to resolve, and null is returned
                    // without touching ParameterSet.
                    if (m_OperandACockpitValueInfoName.IsNullOrEmpty())
                    {
                        return null;
                    }
                    else
                    {
                        // An unknown name leaves the cache null, so every read retries the lookup
                        // until the channel exists. Items that are not ParameterSetItem also come
                        // back as null.
                        if (ParameterSet.DictionaryChannels.ContainsKey(m_OperandACockpitValueInfoName))
                        {
                            m_OperandACockpitValueInfo = ParameterSet.DictionaryChannels[m_OperandACockpitValueInfoName] as Siemens.Automation.PMC.Business.Properties.ParameterSetItem;
                        }
                    }
                }
                return m_OperandACockpitValueInfo;
            }
            set
            {
                // Setting a non-null item keeps the old name field. The name getter reports the
                // item's Name instead, so both stay consistent on save.
                m_OperandACockpitValueInfo = value;
                if (value == null)
                {
                    // Clearing the operand also clears the name, so it will not be resolved again
                    // from a stale name.
                    m_OperandACockpitValueInfoName = "";
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the channel which should be used as OperandChannelA.
        /// This property is only needed for serialization.
        /// </summary>
        [XmlAttribute("OperandChannelA")]
        [Browsable(false)]
        public string OperandChannelAName
        {

            get
            {
                // When writing, the resolved item's current name is used. If the item cannot be
                // resolved, the name read at load time is written back unchanged, so unresolved
                // links are not lost.
                if (OperandChannelA != null)
                {
                    return OperandChannelA.Name;
                }
                else
                {
                    return m_OperandACockpitValueInfoName;
                }
            }
            set
            {
                // This setter only stores the name for later lazy resolution. The cached item is
                // not cleared, so a name set after resolution is ignored while the cache is set.
                m_OperandACockpitValueInfoName = value;
            }
        }
        #endregion
        #region OperandChannelB

        /// <summary>
        /// Gets or sets the second operand the ComputedValueChannel.
        /// </summary>
        [XmlIgnore]
        [Category("ComputedValueChannel specific")]
        [TypeConverter(typeof(NameTypeConverter))]
        [System.ComponentModel.Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
        [Item(typeof(Channel), typeof(ChannelLink), typeof(Siemens.Automation.PMC.Business.Properties.ExternalChannelLink), typeof(Siemens.Automation.PMC.Business.Properties.StatusChannel), typeof(Siemens.Automation.PMC.Business.Properties.BitCrumbLink))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem OperandChannelB
        {
            get
            {
                // Same lazy resolution as OperandChannelA: the cache wins, an empty name gives
                // null, and an unknown name is retried on every read.
                if (m_OperandBCockpitValueInfo == null)
                {
                    if (m_OperandBCockpitValueInfoName.IsNullOrEmpty())
                    {
                        return null;
                    }
                    else
                    {
                        if (ParameterSet.DictionaryChannels.ContainsKey(m_OperandBCockpitValueInfoName))
                        {
                            m_OperandBCockpitValueInfo = ParameterSet.DictionaryChannels[m_OperandBCockpitValueInfoName] as Siemens.Automation.PMC.Business.Properties.ParameterSetItem;
                        }
                    }
                }
                return m_OperandBCockpitValueInfo;
            }
            set
            {
                // Only a null value resets the name. A non-null item's name is taken from the item
                // when serializing.
                m_OperandBCockpitValueInfo = value;
                if (value == null)
                {
                    m_OperandBCockpitValueInfoName = "";
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the channel which should be used as OperandChannelB.
        /// This property is only needed for serialization.
        /// </summary>
        [XmlAttribute("OperandChannelB")]
        [Browsable(false)]
        public string OperandChannelBName
        {

            get
            {
                // Saving prefers the linked item's current name and falls back to the loaded name
                // when it is unresolved.
                if (OperandChannelB != null)
                {
                    return OperandChannelB.Name;
                }
                else
                {
                    return m_OperandBCockpitValueInfoName;
                }
            }
            set
            {
                m_OperandBCockpitValueInfoName = value;
            }
        }
        #endregion
    }
}
