/*
 * Describes one breaker current bar display on a cockpit and links it to thirteen parameter set
 * items. Each link is kept twice: as a name string saved as an XML attribute, and as a
 * [NonSerialized] ParameterSetItem reference. The reference is filled in lazily from the inherited
 * ParameterSet, searching DictionaryChannels and, for all links but the nominal current,
 * DictionaryProperties. The name properties report a resolved item's Name, so saving writes the
 * linked item's name at that moment. NewItem builds a display with a fresh ID and registers its
 * text resource, and CreateControl hands the display to a BreakerCurrentBarDisplayControl.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    using log4net;

    using Siemens.Automation.PMC.Business.Communication;
    using Siemens.Automation.PMC.Controls.Cockpits;
    using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
    using Siemens.Automation.PMC.Controls.TreeSelector;

    /// <summary>   The breaker current bar display. </summary>
    [Serializable]
    [Localized("Text")]
    public class BreakerCurrentBarDisplay : Display
    {
        #region Private fields

        /// <summary>   Name of the channel nominal current. </summary>
        private string m_ChannelNominalCurrentName = string.Empty;

        /// <summary>   Name of the channel time to trip. </summary>
        private string m_ChannelTimeToTripName = string.Empty;

        /// <summary>   The channel status circuit breaker. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelStatusCB;

        /// <summary>   The channel warning trip unit. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelWarningTripUnit;

        /// <summary>   The channel trip trip unit. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelTripTripUnit;

        /// <summary>   The channel setpoints. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelSetpoints;

        /// <summary>   The channel position in frame. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelPositionInFrame;

        /// <summary>   The channel position in frame is available. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelPositionInFrameIsAvailable;

        /// <summary>   The channel maximum current. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelMaxCurrent;

        /// <summary>   The channel maximum current phase. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelMaxCurrentPhase;

        /// <summary>   The channel para ir a. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelParaIrA;

        /// <summary>   The channel para ir b. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelParaIrB;

        /// <summary>   The channel active para set. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelActiveParaSet;

        /// <summary>   The channel time to trip. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelTimeToTrip;

        /// <summary>   The channel nominal current. </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelNominalCurrent;

        /// <summary>   The channel status circuit breaker name. </summary>
        private string m_ChannelStatusCBName = string.Empty;

        /// <summary>   Name of the channel warning trip unit. </summary>
        private string m_ChannelWarningTripUnitName = string.Empty;

        /// <summary>   Name of the channel trip trip unit. </summary>
        private string m_ChannelTripTripUnitName = string.Empty;

        /// <summary>   Name of the channel setpoints. </summary>
        private string m_ChannelSetpointsName = string.Empty;

        /// <summary>   Name of the channel position in frame. </summary>
        private string m_ChannelPositionInFrameName = string.Empty;

        /// <summary>   Name of the channel position in frame is available. </summary>
        private string m_ChannelPositionInFrameIsAvailableName = string.Empty;

        /// <summary>   Name of the channel maximum current. </summary>
        private string m_ChannelMaxCurrentName = string.Empty;

        /// <summary>   Name of the channel maximum current phase. </summary>
        private string m_ChannelMaxCurrentPhaseName = string.Empty;

        /// <summary>   Name of the channel para ir a. </summary>
        private string m_ChannelParaIrAName = string.Empty;

        /// <summary>   Name of the channel para ir b. </summary>
        private string m_ChannelParaIrBName = string.Empty;

        /// <summary>   Name of the channel active para set. </summary>
        private string m_ChannelActiveParaSetName = string.Empty;
        #endregion Private fields

        #region Properties

        /// <summary>
        /// Name of the breaker.
        /// </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(BitCrumb))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelStatusCB
        {
            // Resolves the link on demand. While no item is cached, the stored name is looked up
            // first in ParameterSet.DictionaryChannels and then in
            // ParameterSet.DictionaryProperties. A match is cached in m_ChannelStatusCB, so later
            // reads skip the lookup. After XML loading only the name is set, so the first read
            // here is what turns it back into an object.
            get
            {
                if (this.m_ChannelStatusCB == null)
                {
                    // An empty or null name returns null before ParameterSet is touched. A display
                    // whose link was never set can therefore be read with no ParameterSet
                    // assigned, while a non-empty name needs ParameterSet to be set.
                    if (string.IsNullOrEmpty(this.m_ChannelStatusCBName))
                    {
                        return null;
                    }

                    // Channels win over properties: a name present in both dictionaries resolves
                    // to the channel entry.
                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelStatusCBName))
                    {
                        // The as cast leaves the cache null when the entry is not a
                        // ParameterSetItem, so the link reads as unresolved.
                        this.m_ChannelStatusCB = this.ParameterSet.DictionaryChannels[this.m_ChannelStatusCBName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelStatusCBName))
                    {
                        // Fallback for names that are not in DictionaryChannels.
                        this.m_ChannelStatusCB = this.ParameterSet.DictionaryProperties[this.m_ChannelStatusCBName] as ParameterSetItem;
                    }
                }

                // When neither dictionary has the name, null is returned and the cache stays
                // empty. Each later read repeats both lookups, so an entry added afterwards is
                // picked up on the next read.
                return this.m_ChannelStatusCB;
            }

            set
            {
                // Only the object is replaced; m_ChannelStatusCBName keeps its old text. Assigning
                // null therefore does not clear the link for good: the next read resolves the old
                // name again if it still exists.
                this.m_ChannelStatusCB = value;
            }
        }

        /// <summary>
        /// Name of the breaker.
        /// </summary>
        [XmlAttribute("ChannelStatusCB")]
        [Browsable(false)]
        public string ChannelStatusCBName
        {
            get
            {
                // Reading this goes through ChannelStatusCB and may trigger its dictionary lookup.
                if (this.ChannelStatusCB != null)
                {
                    // A resolved item supplies the name, so the XML attribute carries the item's
                    // Name at save time rather than the text loaded earlier.
                    return this.ChannelStatusCB.Name;
                }

                // An unresolved link keeps its loaded text, so saving does not drop a name whose
                // item is missing from the parameter set.
                return this.m_ChannelStatusCBName;
            }

            set
            {
                // This takes effect only while no item is cached; once ChannelStatusCB holds an
                // item, both getters ignore this field. For example, after loading "A" and reading
                // ChannelStatusCB, setting "B" here still yields the item named "A" until the
                // object is set to null.
                this.m_ChannelStatusCBName = value;
            }
        }

        /// <summary>
        /// Name of the trip unit.
        /// </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(BitCrumb))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelWarningTripUnit
        {
            // Same lazy lookup as ChannelStatusCB, checking channels before properties and caching
            // into m_ChannelWarningTripUnit. An empty m_ChannelWarningTripUnitName yields null
            // without touching ParameterSet.
            get
            {
                if (this.m_ChannelWarningTripUnit == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelWarningTripUnitName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelWarningTripUnitName))
                    {
                        this.m_ChannelWarningTripUnit = this.ParameterSet.DictionaryChannels[this.m_ChannelWarningTripUnitName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelWarningTripUnitName))
                    {
                        this.m_ChannelWarningTripUnit = this.ParameterSet.DictionaryProperties[this.m_ChannelWarningTripUnitName] as ParameterSetItem;
                    }
                }

                // This is null while the name is in neither dictionary, and the lookup runs again
                // on the next read.
                return this.m_ChannelWarningTripUnit;
            }

            set
            {
                // Leaves m_ChannelWarningTripUnitName unchanged, so after setting null the next
                // read re-resolves the old name.
                this.m_ChannelWarningTripUnit = value;
            }
        }

        /// <summary>
        /// Name of the channel warning trip unit.
        /// </summary>
        [XmlAttribute("ChannelWarningTripUnit")]
        [Browsable(false)]
        public string ChannelWarningTripUnitName
        {
            get
            {
                // Prefers the resolved item's Name, which also forces resolution, and falls back
                // to the stored text.
                if (this.ChannelWarningTripUnit != null)
                {
                    return this.ChannelWarningTripUnit.Name;
                }

                return this.m_ChannelWarningTripUnitName;
            }

            set
            {
                // Ignored by both getters while an item is cached in m_ChannelWarningTripUnit.
                this.m_ChannelWarningTripUnitName = value;
            }
        }

        /// <summary>
        /// Name of the channel trip trip unit.
        /// </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(BitCrumb))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelTripTripUnit
        {
            // Resolves m_ChannelTripTripUnitName into m_ChannelTripTripUnit on first read,
            // checking DictionaryChannels before DictionaryProperties.
            get
            {
                if (this.m_ChannelTripTripUnit == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelTripTripUnitName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelTripTripUnitName))
                    {
                        this.m_ChannelTripTripUnit = this.ParameterSet.DictionaryChannels[this.m_ChannelTripTripUnitName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelTripTripUnitName))
                    {
                        this.m_ChannelTripTripUnit = this.ParameterSet.DictionaryProperties[this.m_ChannelTripTripUnitName] as ParameterSetItem;
                    }
                }

                // A failed lookup leaves the cache null, so it is retried on every read.
                return this.m_ChannelTripTripUnit;
            }

            set
            {
                // The name field is not touched here, so a null assignment can be undone by the
                // next read resolving the old name.
                this.m_ChannelTripTripUnit = value;
            }
        }

        /// <summary>
        /// Name of the channel trip trip unit.
        /// </summary>
        [XmlAttribute("ChannelTripTripUnit")]
        [Browsable(false)]
        public string ChannelTripTripUnitName
        {
            get
            {
                // The serialized ChannelTripTripUnit attribute comes from this getter, so it
                // reflects the linked item's Name once resolved.
                if (this.ChannelTripTripUnit != null)
                {
                    return this.ChannelTripTripUnit.Name;
                }

                return this.m_ChannelTripTripUnitName;
            }

            set
            {
                this.m_ChannelTripTripUnitName = value;
            }
        }

        /// <summary>   Name of the channel setpoints. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(BitCrumb))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelSetpoints
        {
            // Lazy lookup of m_ChannelSetpointsName, cached in m_ChannelSetpoints, with channels
            // taking precedence over properties.
            get
            {
                if (this.m_ChannelSetpoints == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelSetpointsName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelSetpointsName))
                    {
                        this.m_ChannelSetpoints = this.ParameterSet.DictionaryChannels[this.m_ChannelSetpointsName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelSetpointsName))
                    {
                        this.m_ChannelSetpoints = this.ParameterSet.DictionaryProperties[this.m_ChannelSetpointsName] as ParameterSetItem;
                    }
                }

                // Null here means either no name was set or the name matched nothing usable in
                // either dictionary.
                return this.m_ChannelSetpoints;
            }

            set
            {
                this.m_ChannelSetpoints = value;
            }
        }

        /// <summary>
        /// Name of the channel setpoints.
        /// </summary>
        [XmlAttribute("ChannelSetpoints")]
        [Browsable(false)]
        public string ChannelSetpointsName
        {
            get
            {
                // Falls back to m_ChannelSetpointsName only when ChannelSetpoints resolves to
                // null.
                if (this.ChannelSetpoints != null)
                {
                    return this.ChannelSetpoints.Name;
                }

                return this.m_ChannelSetpointsName;
            }

            set
            {
                // Has no effect on either getter while m_ChannelSetpoints already holds an item.
                this.m_ChannelSetpointsName = value;
            }
        }

        /// <summary>   Name of the channel position in frame. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(BitCrumb))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelPositionInFrame
        {
            // Resolves the frame position link the same way: DictionaryChannels first, then
            // DictionaryProperties, with the result cached.
            get
            {
                if (this.m_ChannelPositionInFrame == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelPositionInFrameName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelPositionInFrameName))
                    {
                        this.m_ChannelPositionInFrame = this.ParameterSet.DictionaryChannels[this.m_ChannelPositionInFrameName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelPositionInFrameName))
                    {
                        this.m_ChannelPositionInFrame = this.ParameterSet.DictionaryProperties[this.m_ChannelPositionInFrameName] as ParameterSetItem;
                    }
                }

                return this.m_ChannelPositionInFrame;
            }

            set
            {
                // Assigning null keeps m_ChannelPositionInFrameName, so the link can reappear on
                // the next read.
                this.m_ChannelPositionInFrame = value;
            }
        }

        /// <summary>   Name of the channel position in frame. </summary>
        [XmlAttribute("ChannelPositionInFrame")]
        [Browsable(false)]
        public string ChannelPositionInFrameName
        {
            get
            {
                // Forces resolution, then reports the item's Name or the stored text.
                if (this.ChannelPositionInFrame != null)
                {
                    return this.ChannelPositionInFrame.Name;
                }

                return this.m_ChannelPositionInFrameName;
            }

            set
            {
                this.m_ChannelPositionInFrameName = value;
            }
        }

        /// <summary>   Name of the channel position in frame available. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel), typeof(ExternalChannelLink))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelPositionInFrameIsAvailable
        {
            // Resolves like the other links. Its Item attribute lists Channel and
            // ExternalChannelLink, but the getter itself checks the found entry only through the
            // ParameterSetItem cast.
            get
            {
                if (this.m_ChannelPositionInFrameIsAvailable == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelPositionInFrameIsAvailableName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelPositionInFrameIsAvailableName))
                    {
                        this.m_ChannelPositionInFrameIsAvailable = this.ParameterSet.DictionaryChannels[this.m_ChannelPositionInFrameIsAvailableName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelPositionInFrameIsAvailableName))
                    {
                        this.m_ChannelPositionInFrameIsAvailable = this.ParameterSet.DictionaryProperties[this.m_ChannelPositionInFrameIsAvailableName] as ParameterSetItem;
                    }
                }

                return this.m_ChannelPositionInFrameIsAvailable;
            }

            set
            {
                // A non-null value leaves the stored name as it is, since the name getter then
                // reads the name from the item.
                this.m_ChannelPositionInFrameIsAvailable = value;
                // Unlike the other link setters, assigning null here also clears the stored name.
                // The link then stays empty on later reads and is saved as an empty attribute
                // instead of reappearing from the old name.
                if (value == null)
                {
                    this.m_ChannelPositionInFrameIsAvailableName = string.Empty;
                }
            }
        }

        /// <summary>   Name of the channel position in frame available. </summary>
        [XmlAttribute("ChannelPositionInFrameIsAvailable")]
        [Browsable(false)]
        public string ChannelPositionInFrameIsAvailableName
        {
            get
            {
                // Goes through the object getter, so a cleared link reports string.Empty here.
                if (this.ChannelPositionInFrameIsAvailable != null)
                {
                    return this.ChannelPositionInFrameIsAvailable.Name;
                }

                return this.m_ChannelPositionInFrameIsAvailableName;
            }

            set
            {
                // While an item is cached this text is ignored; clearing the object with null also
                // clears it.
                this.m_ChannelPositionInFrameIsAvailableName = value;
            }
        }

        /// <summary>
        /// Do not care of communication state.
        /// </summary>
        [XmlAttribute]
        public bool DoNotCareOfCommunicationState { get; set; }

        /// <summary>
        /// Parameter set for this breaker stat.
        /// </summary>
        public ParameterSet ParentParameterSet
        {
            // Public read-only view of the inherited ParameterSet that every link getter searches;
            // with no setter, callers cannot replace that set through it.
            get
            {
                return this.ParameterSet;
            }
        }

        /// <summary>   Name of the channel maximum current. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelMaxCurrent
        {
            // Lazy lookup for m_ChannelMaxCurrentName in the usual order, DictionaryChannels
            // first, caching into m_ChannelMaxCurrent.
            get
            {
                if (this.m_ChannelMaxCurrent == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelMaxCurrentName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelMaxCurrentName))
                    {
                        this.m_ChannelMaxCurrent = this.ParameterSet.DictionaryChannels[this.m_ChannelMaxCurrentName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelMaxCurrentName))
                    {
                        this.m_ChannelMaxCurrent = this.ParameterSet.DictionaryProperties[this.m_ChannelMaxCurrentName] as ParameterSetItem;
                    }
                }

                // Stays null, with the lookup repeated on later reads, until a matching
                // ParameterSetItem exists.
                return this.m_ChannelMaxCurrent;
            }

            set
            {
                this.m_ChannelMaxCurrent = value;
            }
        }

        /// <summary>   Name of the channel maximum current. </summary>
        [XmlAttribute("ChannelMaxCurrent")]
        [Browsable(false)]
        public string ChannelMaxCurrentName
        {
            get
            {
                // The serialized ChannelMaxCurrent attribute is taken from the resolved item when
                // one is found.
                if (this.ChannelMaxCurrent != null)
                {
                    return this.ChannelMaxCurrent.Name;
                }

                return this.m_ChannelMaxCurrentName;
            }

            set
            {
                this.m_ChannelMaxCurrentName = value;
            }
        }

        /// <summary>   Name of the channel maximum current phase. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel), typeof(BitCrumb))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelMaxCurrentPhase
        {
            // Resolves m_ChannelMaxCurrentPhaseName with channels before properties; its Item
            // attribute lists both Channel and BitCrumb.
            get
            {
                if (this.m_ChannelMaxCurrentPhase == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelMaxCurrentPhaseName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelMaxCurrentPhaseName))
                    {
                        this.m_ChannelMaxCurrentPhase = this.ParameterSet.DictionaryChannels[this.m_ChannelMaxCurrentPhaseName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelMaxCurrentPhaseName))
                    {
                        this.m_ChannelMaxCurrentPhase = this.ParameterSet.DictionaryProperties[this.m_ChannelMaxCurrentPhaseName] as ParameterSetItem;
                    }
                }

                // Null when the name is empty or matches nothing usable.
                return this.m_ChannelMaxCurrentPhase;
            }

            set
            {
                this.m_ChannelMaxCurrentPhase = value;
            }
        }

        /// <summary>   Name of the channel maximum current phase. </summary>
        [XmlAttribute("ChannelMaxCurrentPhase")]
        [Browsable(false)]
        public string ChannelMaxCurrentPhaseName
        {
            get
            {
                // Triggers resolution of ChannelMaxCurrentPhase before choosing between the item's
                // Name and the stored text.
                if (this.ChannelMaxCurrentPhase != null)
                {
                    return this.ChannelMaxCurrentPhase.Name;
                }

                return this.m_ChannelMaxCurrentPhaseName;
            }

            set
            {
                this.m_ChannelMaxCurrentPhaseName = value;
            }
        }

        /// <summary>   Name of the channel para ir. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelParaIrA
        {
            // Resolves m_ChannelParaIrAName. ChannelParaIrB keeps its own name and cache, so the
            // two links resolve independently even if both names match the same item.
            get
            {
                if (this.m_ChannelParaIrA == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelParaIrAName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelParaIrAName))
                    {
                        this.m_ChannelParaIrA = this.ParameterSet.DictionaryChannels[this.m_ChannelParaIrAName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelParaIrAName))
                    {
                        this.m_ChannelParaIrA = this.ParameterSet.DictionaryProperties[this.m_ChannelParaIrAName] as ParameterSetItem;
                    }
                }

                return this.m_ChannelParaIrA;
            }

            set
            {
                // Name field is left as is; see ChannelStatusCB for the effect of assigning null.
                this.m_ChannelParaIrA = value;
            }
        }

        /// <summary>   Name of the channel para ir. </summary>
        [XmlAttribute("ChannelParaIrA")]
        [Browsable(false)]
        public string ChannelParaIrAName
        {
            get
            {
                if (this.ChannelParaIrA != null)
                {
                    return this.ChannelParaIrA.Name;
                }

                return this.m_ChannelParaIrAName;
            }

            set
            {
                this.m_ChannelParaIrAName = value;
            }
        }

        /// <summary>   Name of the channel para ir. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelParaIrB
        {
            // Same lookup for m_ChannelParaIrBName, caching into m_ChannelParaIrB.
            get
            {
                if (this.m_ChannelParaIrB == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelParaIrBName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelParaIrBName))
                    {
                        this.m_ChannelParaIrB = this.ParameterSet.DictionaryChannels[this.m_ChannelParaIrBName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelParaIrBName))
                    {
                        this.m_ChannelParaIrB = this.ParameterSet.DictionaryProperties[this.m_ChannelParaIrBName] as ParameterSetItem;
                    }
                }

                // Retried on each read while unresolved.
                return this.m_ChannelParaIrB;
            }

            set
            {
                this.m_ChannelParaIrB = value;
            }
        }

        /// <summary>   Name of the channel para ir. </summary>
        [XmlAttribute("ChannelParaIrB")]
        [Browsable(false)]
        public string ChannelParaIrBName
        {
            get
            {
                if (this.ChannelParaIrB != null)
                {
                    return this.ChannelParaIrB.Name;
                }

                return this.m_ChannelParaIrBName;
            }

            set
            {
                this.m_ChannelParaIrBName = value;
            }
        }

        /// <summary>   Name of the channel active para set. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(BitCrumb))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelActiveParaSet
        {
            // Resolves m_ChannelActiveParaSetName, checking DictionaryChannels and then
            // DictionaryProperties.
            get
            {
                if (this.m_ChannelActiveParaSet == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelActiveParaSetName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelActiveParaSetName))
                    {
                        this.m_ChannelActiveParaSet = this.ParameterSet.DictionaryChannels[this.m_ChannelActiveParaSetName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelActiveParaSetName))
                    {
                        this.m_ChannelActiveParaSet = this.ParameterSet.DictionaryProperties[this.m_ChannelActiveParaSetName] as ParameterSetItem;
                    }
                }

                return this.m_ChannelActiveParaSet;
            }

            set
            {
                this.m_ChannelActiveParaSet = value;
            }
        }

        /// <summary>   Name of the channel active para set. </summary>
        [XmlAttribute("ChannelActiveParaSet")]
        [Browsable(false)]
        public string ChannelActiveParaSetName
        {
            get
            {
                // Reports the resolved item's Name so the saved attribute follows the item.
                if (this.ChannelActiveParaSet != null)
                {
                    return this.ChannelActiveParaSet.Name;
                }

                return this.m_ChannelActiveParaSetName;
            }

            set
            {
                this.m_ChannelActiveParaSetName = value;
            }
        }

        /// <summary>   Name of the channel time to trip. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelTimeToTrip
        {
            // Lazy lookup for m_ChannelTimeToTripName, cached in m_ChannelTimeToTrip once found.
            get
            {
                if (this.m_ChannelTimeToTrip == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelTimeToTripName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelTimeToTripName))
                    {
                        this.m_ChannelTimeToTrip = this.ParameterSet.DictionaryChannels[this.m_ChannelTimeToTripName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(this.m_ChannelTimeToTripName))
                    {
                        this.m_ChannelTimeToTrip = this.ParameterSet.DictionaryProperties[this.m_ChannelTimeToTripName] as ParameterSetItem;
                    }
                }

                return this.m_ChannelTimeToTrip;
            }

            set
            {
                this.m_ChannelTimeToTrip = value;
            }
        }

        /// <summary>   Name of the channel time to trip. </summary>
        [XmlAttribute("ChannelTimeToTrip")]
        [Browsable(false)]
        public string ChannelTimeToTripName
        {
            get
            {
                // Falls back to m_ChannelTimeToTripName when the item cannot be resolved, keeping
                // the text for the next save.
                if (this.ChannelTimeToTrip != null)
                {
                    return this.ChannelTimeToTrip.Name;
                }

                return this.m_ChannelTimeToTripName;
            }

            set
            {
                this.m_ChannelTimeToTripName = value;
            }
        }

        /// <summary>   Name of the channel nominal current. </summary>
        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel")]
        public ParameterSetItem ChannelNominalCurrent
        {
            // Unlike every other link here, only DictionaryChannels is searched. A name that
            // exists only in DictionaryProperties leaves this null and is retried on each read.
            get
            {
                if (this.m_ChannelNominalCurrent == null)
                {
                    if (string.IsNullOrEmpty(this.m_ChannelNominalCurrentName))
                    {
                        return null;
                    }

                    if (this.ParameterSet.DictionaryChannels.ContainsKey(this.m_ChannelNominalCurrentName))
                    {
                        this.m_ChannelNominalCurrent = this.ParameterSet.DictionaryChannels[this.m_ChannelNominalCurrentName] as ParameterSetItem;
                    }
                }

                // Null unless the name matched a channel that is a ParameterSetItem.
                return this.m_ChannelNominalCurrent;
            }

            set
            {
                this.m_ChannelNominalCurrent = value;
            }
        }

        /// <summary>   Name of the channel nominal current. </summary>
        [XmlAttribute("ChannelNominalcurrent")]
        [Browsable(false)]
        public string ChannelNominalCurrentName
        {
            get
            {
                // The XML attribute behind this value is spelled "ChannelNominalcurrent", and
                // saved documents carry that exact spelling for this link.
                if (this.ChannelNominalCurrent != null)
                {
                    return this.ChannelNominalCurrent.Name;
                }

                return this.m_ChannelNominalCurrentName;
            }

            set
            {
                this.m_ChannelNominalCurrentName = value;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>   Adds a new item. </summary>
        /// <returns>   An Item. </returns>
        public static Item NewItem()
        {
            // ID is set in the initializer because the name below is derived from it.
            var item = new BreakerCurrentBarDisplay
            {
                ID = Guid.NewGuid()
            };

            // The display's name is the ID's text, so each new display gets its own name and its
            // own resource key.
            item.m_Name = item.ID.ToString();
            item.Visible = true;

            // The factory result is assigned even when null; only the resource step is then
            // skipped. A display with a null ParameterSet still reads its links as null, because
            // every name field starts empty and empty names return before any lookup.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                // Registers an empty string under the key formed from the name plus "_Text"; for a
                // name N the key is "N_Text". The suffix matches the "Text" given to the Localized
                // attribute on the class.
                item.ParameterSet.AddResource(item.m_Name + "_Text", string.Empty);
            }

            return item;
        }

        /// <summary>   Creates a control. </summary>
        /// <param name="configurationMode">
        /// true to configuration mode.
        /// </param>
        /// <returns>   A Siemens.Automation.PMC.Controls.Cockpits.DisplayControl. </returns>
        public override DisplayControl CreateControl(bool configurationMode)
        {
            // Builds a new BreakerCurrentBarDisplayControl on every call, passing this display and
            // the configurationMode flag through unchanged.
            return new BreakerCurrentBarDisplayControl(this, configurationMode);
        }
        #endregion Methods
    }
}
