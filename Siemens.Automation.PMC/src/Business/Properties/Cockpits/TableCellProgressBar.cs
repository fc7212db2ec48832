/*
 * Tracks how far a timed operation has progressed in a cockpit table cell and shows it as a
 * fraction and as readable text. The start, actual and range items are stored by name and resolved
 * lazily from the ParameterSet dictionaries. CheckIn subscribes one value handler to the three
 * channels of the device and listens for the cockpit frame being set, and CheckOut undoes this.
 * Each value event stores a timestamp or the range, may raise YieldForPolling, and invalidates the
 * cell. Progress and ProgressText read that stored state, and both handle only the Seconds type.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.Value;

using Cell = Siemens.Automation.PMC.Controls.Cockpits.Value.Cell;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    /// <summary>
    /// Progress bar visualization for table cells.
    /// </summary>
    [Serializable]
    [Localized("Text")]
    public class TableCellProgressBar : ParameterSetItem, IEventBasedPollingEventPublisher
    {

        /// <summary>
        /// Raised when the cockpit frame is set, and when the computed progress falls below its
        /// previous value.
        /// </summary>
        public event EventHandler<EventArgs> YieldForPolling;

        /// <summary>
        /// Raised at the start of every CheckOut call, even when nothing was checked in.
        /// </summary>
        public event EventHandler<EventArgs> YieldForCheckOut;

        /// <summary>
        /// The name is what gets persisted, and the item it resolves to is cached in the
        /// non-serialized field below.
        /// </summary>
        private string m_ChannelStartValueName = "";

        [NonSerialized] private ParameterSetItem m_ChannelStartValue;

        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel), typeof(ChannelLink), typeof(ExternalChannelLink), typeof(StatusChannel), typeof(Property),
            typeof(DeviceProperty),
            typeof(BitCrumb), typeof(Crumb), typeof(BitCrumbLink))]
        [Tree("Channel", "HardwareChannel", "Property")]
        public ParameterSetItem ChannelStartValue
        {
            get
            {
                // Lookup tries channels first and then properties; if neither has the name, null
                // is returned and the lookup runs again on the next access because the cache stays
                // empty.
                if (m_ChannelStartValue == null)
                {
                    if (m_ChannelStartValueName.IsNullOrEmpty())
                        return null;
                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelStartValueName))
                        m_ChannelStartValue = ParameterSet.DictionaryChannels[m_ChannelStartValueName] as ParameterSetItem;
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelStartValueName))
                        m_ChannelStartValue = ParameterSet.DictionaryProperties[m_ChannelStartValueName] as ParameterSetItem;
                }
                return m_ChannelStartValue;
            }
            set
            {
                m_ChannelStartValue = value;
                // Keeping the name in step with the item means ChannelStartName writes the chosen
                // item's name when saved.
                m_ChannelStartValueName = value == null ? "" : value.Name;
            }
        }

        [XmlAttribute("ChannelStartName")]
        [Category("Cockpit")]
        [Browsable(false)]
        public string ChannelStartName
        {
            // The getter prefers the resolved item's name and falls back to the stored name, so an
            // unresolvable name still round-trips; the setter changes only the name and leaves any
            // cached item in place.
            get { return ChannelStartValue != null ? ChannelStartValue.Name : m_ChannelStartValueName; }
            set { m_ChannelStartValueName = value; }
        }

        private string m_ChannelActualValueName = "";

        [NonSerialized] private ParameterSetItem m_ChannelActualValue;

        [XmlAttribute("ChannelActualName")]
        [Category("Cockpit")]
        [Browsable(false)]
        public string ChannelActualName
        {
            // Same name-or-item rule as ChannelStartName, applied to the actual-value channel.
            get { return ChannelActualValue != null ? ChannelActualValue.Name : m_ChannelActualValueName; }
            set { m_ChannelActualValueName = value; }
        }

        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel), typeof(ChannelLink), typeof(ExternalChannelLink), typeof(StatusChannel), typeof(Property), typeof(DeviceProperty),
            typeof(BitCrumb), typeof(Crumb), typeof(BitCrumbLink))]
        [Tree("Channel", "HardwareChannel", "Property")]
        public ParameterSetItem ChannelActualValue
        {
            get
            {
                if (m_ChannelActualValue == null)
                {
                    if (m_ChannelActualValueName.IsNullOrEmpty())
                        return null;
                    if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelActualValueName))
                        m_ChannelActualValue = ParameterSet.DictionaryChannels[m_ChannelActualValueName] as ParameterSetItem;
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelActualValueName))
                        m_ChannelActualValue = ParameterSet.DictionaryProperties[m_ChannelActualValueName] as ParameterSetItem;
                }
                return m_ChannelActualValue;
            }
            set
            {
                m_ChannelActualValue = value;
                m_ChannelActualValueName = value == null ? "" : value.Name;
            }
        }

        [NonSerialized]
        private ParameterSetItem m_RangeProperty;

        private string m_RangePropertyName = "";

        [XmlAttribute("RangePropertyName")]
        [Category("Cockpit")]
        [Browsable(false)]
        public string RangePropertyName
        {
            // Same name-or-item rule, applied to the item that supplies the range.
            get { return RangeProperty != null ? RangeProperty.Name : m_RangePropertyName; }
            set { m_RangePropertyName = value; }
        }

        [XmlIgnore]
        [Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel), typeof(ChannelLink), typeof(ExternalChannelLink), typeof(StatusChannel), typeof(Property), typeof(DeviceProperty),
            typeof(BitCrumb), typeof(Crumb), typeof(BitCrumbLink))]
        [Tree("Channel", "HardwareChannel", "Property")]
        public ParameterSetItem RangeProperty
        {
            get
            {
                if (m_RangeProperty == null)
                {
                    if (m_RangePropertyName.IsNullOrEmpty())
                        return null;
                    if (ParameterSet.DictionaryChannels.ContainsKey(m_RangePropertyName))
                        m_RangeProperty = ParameterSet.DictionaryChannels[m_RangePropertyName] as ParameterSetItem;
                    else if (ParameterSet.DictionaryProperties.ContainsKey(m_RangePropertyName))
                        m_RangeProperty = ParameterSet.DictionaryProperties[m_RangePropertyName] as ParameterSetItem;
                }
                return m_RangeProperty;
            }
            set
            {
                m_RangeProperty = value;
                m_RangePropertyName = value == null ? "" : value.Name;
            }
        }

        /// <summary>
        /// A non-null handler marks the checked-in state: CheckIn refuses to subscribe twice and
        /// CheckOut skips unsubscribing without it.
        /// </summary>
        [NonSerialized]
        private Siemens.Automation.PMC.Business.Devices.ChannelValueEventHandler m_ValueHandler;

        [NonSerialized]
        private Devices.Device m_Device;

        /// <summary>
        /// Both timestamps come from the last value events of the start and actual channels, so
        /// progress is their difference rather than anything measured against the current clock.
        /// </summary>
        [NonSerialized]
        private DateTime m_StartDateTime;

        [NonSerialized]
        private DateTime m_ActualDateTime;

        [NonSerialized]
        private Cell m_Cell;

        /// <summary>
        /// Only Seconds is handled by Progress and ProgressText; any other value makes them throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private CellProgressBarType m_ProgressType;
        [XmlAttribute]
        [Category("Cockpit")]
        public CellProgressBarType CellInfoType
        {
            get
            {
                return m_ProgressType;
            }
            set
            {
                m_ProgressType = value;
            }
        }

        /// <summary>
        /// Range in seconds, taken from the range item's last value; it stays 0 until such an event
        /// arrives, and a zero range yields zero progress.
        /// </summary>
        [NonSerialized]
        private uint m_Range;
        /// <summary>
        /// Last computed progress, compared with each new one to detect a drop, and reset to 0 by
        /// CheckOut.
        /// </summary>
        private float m_PreviousValue;

        public TableCellProgressBar()
        {
            ImageIndex = 33;
        }

        /// <summary>
        /// Create a new item that is added to the parameter set.
        /// </summary>
        /// <returns>The new item.</returns>
        public static TableCellProgressBar NewItem()
        {
            TableCellProgressBar tableCellProgressBar = new TableCellProgressBar();
            // The name is the new GUID's text, so the empty resource registered under name plus
            // "_Text" gets a key of its own.
            tableCellProgressBar.ID = Guid.NewGuid();
            tableCellProgressBar.m_Name = tableCellProgressBar.ID.ToString();
            tableCellProgressBar.Visible = true;
            tableCellProgressBar.ParameterSet = ParameterSet.GetFactory();
            if (tableCellProgressBar.ParameterSet != null)
                tableCellProgressBar.ParameterSet.AddResource(tableCellProgressBar.m_Name + "_Text", "");
            return tableCellProgressBar;
        }

        public float Progress()
        {
            // Outside a running runtime the bar is always empty.
            if (!Runtime.Runtime.Running) return 0;
            switch (m_ProgressType)
            {
                case CellProgressBarType.Seconds:
                    float progress = 0;
                    if (AreActualAndStartValuesConsistent())
                    {
                        progress = GetProgressBySeconds();
                        // Overshoot is reported as 0 rather than clamped: a range of 60 with 90
                        // seconds between the timestamps gives 1.5, shown as 0.
                        if (progress > 1)
                            progress = 0;
                    }
                    return progress;
                default:
                    throw new ArgumentOutOfRangeException();

            }
        }

        private float GetProgressBySeconds()
        {
            if (m_Range == 0)
                return 0;
            // Example: start 10:00:00, actual 10:00:30 and range 120 give 30 / 120 = 0.25.
            return (float) (m_ActualDateTime - m_StartDateTime).TotalSeconds/m_Range;
        }

        private bool AreActualAndStartValuesConsistent()
        {
            // Only the names are checked, not whether values have arrived; before any event both
            // timestamps are default and the difference is 0.
            if (string.IsNullOrEmpty(m_ChannelActualValueName) || string.IsNullOrEmpty(m_ChannelStartValueName) ||
                m_ActualDateTime < m_StartDateTime)
            {
                return false;
            }
            return true;
        }

        void OnProgressReachedFull(EventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler<EventArgs> handler = YieldForPolling;

            if (handler != null)
                handler(this, e);
        }

        void OnCheckOut(EventArgs e)
        {
            EventHandler<EventArgs> handler = YieldForCheckOut;
            if (handler != null)
                handler(this, e);
        }

        public string ProgressText()
        {
            if (!Runtime.Runtime.Running) return Resource.ChannelDropDownLed_Offline;
            switch (m_ProgressType)
            {
                case CellProgressBarType.Seconds:
                    // Progress times range turns the fraction back into whole seconds, e.g. 0.25 ×
                    // 120 = 30; a zero result gives an empty string.
                    return SecondsToTimePeriod((uint) (Progress()*m_Range));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Called once when the channels are checked in.
        /// </summary>
        /// <param name="device">Device to which the cell is connected.</param>
        /// <param name="cell">The containing cell.</param>
        public void CheckIn(Siemens.Automation.PMC.Business.Devices.Device device, Cell cell)
        {
            // The range name is not tested here and is passed to Get as it stands.
            if (string.IsNullOrEmpty(m_ChannelActualValueName) || string.IsNullOrEmpty(m_ChannelStartValueName) || m_ValueHandler != null)
                return;

            m_Device = device;
            m_Cell = cell;
            m_ValueHandler = OnChannelAfterValueChanged;
            m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_ChannelActualValueName).CheckIn(m_ValueHandler, false);
            m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_ChannelStartValueName).CheckIn(m_ValueHandler, false);
            m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_RangePropertyName).CheckIn(m_ValueHandler, false);
            // When the cockpit frame is set, OnCockpitIsSet raises YieldForPolling.
            m_Cell.ValueGridControl.CockpitFrame.CockpitIsSet += OnCockpitIsSet;
        }

        void OnCockpitIsSet(object sender, EventArgs e)
        {
            OnProgressReachedFull(EventArgs.Empty);
        }


        /// <summary>
        /// Calls once when the channels are checked out.
        /// </summary>
        public void CheckOut()
        {
            // The frame event is removed before the early return, so it is dropped even if the
            // channels were never subscribed.
            if (m_Cell != null)
                m_Cell.ValueGridControl.CockpitFrame.CockpitIsSet -= OnCockpitIsSet;
            OnCheckOut(EventArgs.Empty);
            m_PreviousValue = 0;
            // Channels are released only if CheckIn subscribed; clearing the handler afterwards
            // lets a later CheckIn subscribe again.
            if (string.IsNullOrEmpty(m_ChannelActualValueName) || string.IsNullOrEmpty(m_ChannelStartValueName) || m_ValueHandler == null)
                return;

            m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_ChannelActualValueName).CheckOut(m_ValueHandler);
            m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_ChannelStartValueName).CheckOut(m_ValueHandler);
            m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_RangePropertyName).CheckOut(m_ValueHandler);
            m_ValueHandler = null;
        }

        private string SecondsToTimePeriod(uint value)
        {
            var time = new TimeSpan(0, 0, (int) value);
            var result = "";
            // Each non-zero part is formatted from Resource and joined with single spaces, and
            // zero parts are left out: 90061 seconds gives one day, one hour, one minute and one
            // second, and 0 gives an empty string.
            if ((uint) time.TotalDays > 0)
            {
                result = string.Format(Resource.Days, time.Days);
            }
            if (time.Hours > 0)
            {               
                if (!string.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += string.Format(Resource.Hours, time.Hours);
            }
            if (time.Minutes > 0)
            {                
                if (!string.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += string.Format(Resource.Minutes, time.Minutes);
            }
            if (time.Seconds > 0)
            {                
                if (!string.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += string.Format(Resource.Seconds, time.Seconds);
            }
            return result;
        }

        private void OnChannelAfterValueChanged(object sender, ChannelValueEventArgs e)
        {
            // The sender's name is compared with all three names, so one event can update more
            // than one field if names coincide.
            var senderName = ((IItem) sender).Name;
            if (senderName.Equals(m_ChannelActualValueName))
            {
                m_ActualDateTime = e.Timestamp;
            }
            if (senderName.Equals(m_ChannelStartValueName))
            {
                m_StartDateTime = e.Timestamp;
            }
            if (senderName.Equals(m_RangePropertyName))
            {
                // The event value is cast straight to uint and becomes the range in seconds.
                m_Range = (uint) e.Value;
            }

            // State is updated before the check so the drop test sees the new timestamps, and the
            // cell is invalidated last so it repaints with them.
            TriggerYieldForPollingIfNeeded();
            
            m_Cell.Invalidate();
        }

        private void TriggerYieldForPollingIfNeeded()
        {
            if (!AreActualAndStartValuesConsistent()) return;

            var newValue = GetProgressBySeconds();
            // A fall in progress is taken as the start of a new cycle, e.g. 0.9 followed by 0.05
            // after a new start timestamp raises YieldForPolling; the new value is stored either
            // way.
            if (m_PreviousValue > newValue)
            {
                OnProgressReachedFull(EventArgs.Empty);
            }
            m_PreviousValue = newValue;
        }
    }
}
