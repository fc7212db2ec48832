/*
 * Holds the serializable configuration of a breaker-status cockpit display: six channel
 * references, a communication-state flag and a drop-down list name. Each channel is kept twice.
 * One copy is a name string written to XML as an attribute. The other is a non-serialized
 * ParameterSetItem that the getter resolves lazily from the inherited ParameterSet, first in
 * DictionaryChannels and then in DictionaryProperties, and caches. After loading, only the names
 * are set, so items are found on first read. NewItem builds a fresh instance, and CreateControl
 * hands this object to a BreakerStatusDisplayControl.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable]
    [Localized("Text")]
    public class BreakerStatusDisplay : Display
    {
        /// <summary>
        /// Cached resolution of m_ChannelStatusCBName. It is marked NonSerialized so binary
        /// serialization keeps only the name, and it stays null until a lookup succeeds.
        /// </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelStatusCB;

        [NonSerialized]
        private ParameterSetItem m_ChannelWarningTripUnit;

        [NonSerialized]
        private ParameterSetItem m_ChannelTripTripUnit;

        [NonSerialized]
        private ParameterSetItem m_ChannelSetpoints;

        [NonSerialized]
        private ParameterSetItem m_ChannelPositionInFrame;

        [NonSerialized]
        private ParameterSetItem m_ChannelPositionInFrameIsAvailable;

        /// <summary>
        /// Stored channel names. An empty string means no channel is assigned, and the matching
        /// item getter then returns null without searching.
        /// </summary>
        private string m_ChannelStatusCBName = "";
        private string m_ChannelWarningTripUnitName = "";
        private string m_ChannelTripTripUnitName = "";
        private string m_ChannelSetpointsName = "";
        private string m_ChannelPositionInFrameName = "";
        private string m_ChannelPositionInFrameIsAvailableName = "";
        /// <summary>
        /// Name of the drop-down list that BreakerStatusBreakerStatusDisplay resolves; empty means
        /// none.
        /// </summary>
        private string m_DropDownListName = "";

        /// <summary>
        /// Edited in the property grid as an item but excluded from XML; its persisted form is
        /// ChannelStatusCBName.
        /// </summary>
        [Category("Cockpit")]
        [XmlIgnore]
        [Tree("Channel", "HardwareChannel")]
        [Item(typeof (BitCrumb))]
        [TypeConverter(typeof (NameTypeConverter))]
        [Editor(typeof (NameEditor), typeof (UITypeEditor))]
        public ParameterSetItem ChannelStatusCB
        {
            get
            {
                // The search runs only while nothing is cached. A failed lookup leaves the field
                // null, so the next read searches again.
                if (m_ChannelStatusCB == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelStatusCBName))
                        return null;

                    // Channels take precedence: if the name exists in both dictionaries, the
                    // channel entry is used. If that entry is not a ParameterSetItem, the as cast
                    // yields null and the properties dictionary is not tried.
                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelStatusCBName))
                    {
                        m_ChannelStatusCB = ParameterSet.DictionaryChannels[m_ChannelStatusCBName] as ParameterSetItem;
                    }
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelStatusCBName))
                    {
                        m_ChannelStatusCB = ParameterSet.DictionaryProperties[m_ChannelStatusCBName] as ParameterSetItem;
                    }
                }
                return m_ChannelStatusCB;
            }
            // Setting null also clears the stored name, so the channel stays unassigned when
            // saved. A non-null item leaves the old name string in place, but the name getter then
            // reports the item's own Name.
            set
            {
                m_ChannelStatusCB = value;
                if (value == null)
                    m_ChannelStatusCBName = "";
            }
        }

        /// <summary>
        /// Reading this first resolves ChannelStatusCB. On success the item's Name is returned;
        /// otherwise the stored string is kept, so a name that cannot be resolved still round-trips
        /// through XML.
        /// </summary>
        [XmlAttribute("ChannelStatusCB")]
        [Browsable(false)]
        public string ChannelStatusCBName
        {
            get { return (ChannelStatusCB != null ? ChannelStatusCB.Name : m_ChannelStatusCBName); }
            // Assigning a name does not reset a cached item, so the new name affects the channel
            // only while nothing has been resolved yet.
            set { m_ChannelStatusCBName = value; }
        }

        /// <summary>
        /// Same lazy lookup, channel-before-property precedence and null-clearing rules as
        /// ChannelStatusCB, applied to m_ChannelWarningTripUnitName.
        /// </summary>
        [Category("Cockpit")]
        [XmlIgnore]
        [Tree("Channel", "HardwareChannel")]
        [Item(typeof (BitCrumb))]
        [TypeConverter(typeof (NameTypeConverter))]
        [Editor(typeof (NameEditor), typeof (UITypeEditor))]
        public ParameterSetItem ChannelWarningTripUnit
        {
            get
            {
                if (m_ChannelWarningTripUnit == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelWarningTripUnitName))
                        return null;

                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelWarningTripUnitName))
                    {
                        m_ChannelWarningTripUnit = ParameterSet.DictionaryChannels[m_ChannelWarningTripUnitName] as ParameterSetItem;
                    }
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelWarningTripUnitName))
                    {
                        m_ChannelWarningTripUnit = ParameterSet.DictionaryProperties[m_ChannelWarningTripUnitName] as ParameterSetItem;
                    }
                }
                return m_ChannelWarningTripUnit;
            }
            set
            {
                m_ChannelWarningTripUnit = value;
                if (value == null)
                    m_ChannelWarningTripUnitName = "";
            }
        }

        /// <summary>
        /// Returns the resolved item's Name when one is found, otherwise the stored string.
        /// </summary>
        [XmlAttribute("ChannelWarningTripUnit")]
        [Browsable(false)]
        public string ChannelWarningTripUnitName
        {
            get { return (ChannelWarningTripUnit != null ? ChannelWarningTripUnit.Name : m_ChannelWarningTripUnitName); }
            set { m_ChannelWarningTripUnitName = value; }
        }

        /// <summary>
        /// Same resolution and caching rules as ChannelStatusCB, applied to
        /// m_ChannelTripTripUnitName.
        /// </summary>
        [Category("Cockpit")]
        [XmlIgnore]
        [Tree("Channel", "HardwareChannel")]
        [Item(typeof (BitCrumb))]
        [TypeConverter(typeof (NameTypeConverter))]
        [Editor(typeof (NameEditor), typeof (UITypeEditor))]
        public ParameterSetItem ChannelTripTripUnit
        {
            get
            {
                if (m_ChannelTripTripUnit == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelTripTripUnitName))
                        return null;

                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelTripTripUnitName))
                    {
                        m_ChannelTripTripUnit = ParameterSet.DictionaryChannels[m_ChannelTripTripUnitName] as ParameterSetItem;
                    }
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelTripTripUnitName))
                    {
                        m_ChannelTripTripUnit = ParameterSet.DictionaryProperties[m_ChannelTripTripUnitName] as ParameterSetItem;
                    }
                }
                return m_ChannelTripTripUnit;
            }
            set
            {
                m_ChannelTripTripUnit = value;
                if (value == null)
                    m_ChannelTripTripUnitName = "";
            }
        }

        [XmlAttribute("ChannelTripTripUnit")]
        [Browsable(false)]
        public string ChannelTripTripUnitName
        {
            get { return (ChannelTripTripUnit != null ? ChannelTripTripUnit.Name : m_ChannelTripTripUnitName); }
            set { m_ChannelTripTripUnitName = value; }
        }

        /// <summary>
        /// Same resolution and caching rules as ChannelStatusCB, applied to m_ChannelSetpointsName.
        /// </summary>
        [Category("Cockpit")]
        [XmlIgnore]
        [Tree("Channel", "HardwareChannel")]
        [Item(typeof (BitCrumb))]
        [TypeConverter(typeof (NameTypeConverter))]
        [Editor(typeof (NameEditor), typeof (UITypeEditor))]
        public ParameterSetItem ChannelSetpoints
        {
            get
            {
                if (m_ChannelSetpoints == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelSetpointsName))
                        return null;

                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelSetpointsName))
                    {
                        m_ChannelSetpoints = ParameterSet.DictionaryChannels[m_ChannelSetpointsName] as ParameterSetItem;
                    }
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelSetpointsName))
                    {
                        m_ChannelSetpoints = ParameterSet.DictionaryProperties[m_ChannelSetpointsName] as ParameterSetItem;
                    }
                }
                return m_ChannelSetpoints;
            }
            set
            {
                m_ChannelSetpoints = value;
                if (value == null)
                    m_ChannelSetpointsName = "";
            }
        }

        [XmlAttribute("ChannelSetpoints")]
        [Browsable(false)]
        public string ChannelSetpointsName
        {
            get { return (ChannelSetpoints != null ? ChannelSetpoints.Name : m_ChannelSetpointsName); }
            set { m_ChannelSetpointsName = value; }
        }

        /// <summary>
        /// Resolved exactly like ChannelStatusCB, but its Item attribute lists Channel and
        /// ExternalChannelLink instead of BitCrumb.
        /// </summary>
        [Category("Cockpit")]
        [XmlIgnore]
        [Tree("Channel", "HardwareChannel")]
        [Item(typeof (Channel), typeof (ExternalChannelLink))]
        [TypeConverter(typeof (NameTypeConverter))]
        [Editor(typeof (NameEditor), typeof (UITypeEditor))]
        public ParameterSetItem ChannelPositionInFrameIsAvailable
        {
            get
            {
                if (m_ChannelPositionInFrameIsAvailable == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelPositionInFrameIsAvailableName))
                        return null;

                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelPositionInFrameIsAvailableName))
                    {
                        m_ChannelPositionInFrameIsAvailable =
                            ParameterSet.DictionaryChannels[m_ChannelPositionInFrameIsAvailableName] as
                            ParameterSetItem;
                    }
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelPositionInFrameIsAvailableName))
                    {
                        m_ChannelPositionInFrameIsAvailable =
                            ParameterSet.DictionaryProperties[m_ChannelPositionInFrameIsAvailableName] as
                            ParameterSetItem;
                    }
                }
                return m_ChannelPositionInFrameIsAvailable;
            }
            set
            {
                m_ChannelPositionInFrameIsAvailable = value;
                if (value == null)
                    m_ChannelPositionInFrameIsAvailableName = "";
            }
        }

        /// <summary>
        /// Like the other name properties, this prefers the resolved item's Name and falls back to
        /// the stored string.
        /// </summary>
        [XmlAttribute("ChannelPositionInFrameIsAvailable")]
        [Browsable(false)]
        public string ChannelPositionInFrameIsAvailableName
        {
            get
            {
                return (ChannelPositionInFrameIsAvailable != null
                            ? ChannelPositionInFrameIsAvailable.Name
                            : m_ChannelPositionInFrameIsAvailableName);
            }
            set { m_ChannelPositionInFrameIsAvailableName = value; }
        }

        /// <summary>
        /// Written as an XML attribute. It is false for a new instance or when the XML lacks the
        /// attribute, and the IBreakerStatus adapter passes it on unchanged.
        /// </summary>
        [XmlAttribute]
        public bool DoNotCareOfCommunicationState { get; set; }

        /// <summary>
        /// Same lazy lookup and caching rules as ChannelStatusCB, applied to
        /// m_ChannelPositionInFrameName.
        /// </summary>
        [Category("Cockpit")]
        [XmlIgnore]
        [Tree("Channel", "HardwareChannel")]
        [Item(typeof (BitCrumb))]
        [TypeConverter(typeof (NameTypeConverter))]
        [Editor(typeof (NameEditor), typeof (UITypeEditor))]
        public ParameterSetItem ChannelPositionInFrame
        {
            get
            {
                if (m_ChannelPositionInFrame == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelPositionInFrameName))
                        return null;

                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelPositionInFrameName))
                    {
                        m_ChannelPositionInFrame =
                            ParameterSet.DictionaryChannels[m_ChannelPositionInFrameName] as ParameterSetItem;
                    }
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelPositionInFrameName))
                    {
                        m_ChannelPositionInFrame =
                            ParameterSet.DictionaryProperties[m_ChannelPositionInFrameName] as ParameterSetItem;
                    }
                }
                return m_ChannelPositionInFrame;
            }
            set
            {
                m_ChannelPositionInFrame = value;
                if (value == null)
                    m_ChannelPositionInFrameName = "";
            }
        }

        [XmlAttribute("ChannelPositionInFrame")]
        [Browsable(false)]
        public string ChannelPositionInFrameName
        {
            get
            {
                return (ChannelPositionInFrame != null
                            ? ChannelPositionInFrame.Name
                            : m_ChannelPositionInFrameName);
            }
            set { m_ChannelPositionInFrameName = value; }
        }

        /// <summary>
        /// Exposes the inherited ParameterSet so the adapter can return it; XmlIgnore keeps it out
        /// of the saved output.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ParameterSet ParentParameterSet
        {
            get { return ParameterSet; }
        }

        /// <summary>
        /// Kept as a plain string; turning it into a DropDownCollection happens in
        /// BreakerStatusBreakerStatusDisplay.
        /// </summary>
        [XmlAttribute]
        [Editor(typeof (DropDownListEditor), typeof (UITypeEditor))]
        public string DropDownListName
        {
            get { return m_DropDownListName; }
            set { m_DropDownListName = value; }
        }

        /// <summary>
        /// Creates a display with a new GUID as ID and the GUID's string form as name, and marks it
        /// visible. It then registers an empty '&lt;name&gt;_Text' resource. The parameter set is
        /// assigned inside the condition; if the factory returns null, the item is still returned
        /// without the resource.
        /// </summary>
        public static new Item NewItem()
        {
            var retVal = new BreakerStatusDisplay {ID = Guid.NewGuid()};
            retVal.m_Name = retVal.ID.ToString();
            retVal.Visible = true;

            if ((retVal.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                retVal.ParameterSet.AddResource(retVal.m_Name + "_Text", "");
            }

            return retVal;
        }

        /// <summary>
        /// configurationMode is passed to the control unchanged.
        /// </summary>
        public override DisplayControl CreateControl(bool configurationMode)
        {
            return new BreakerStatusDisplayControl(this, configurationMode);
        }
    }
}
