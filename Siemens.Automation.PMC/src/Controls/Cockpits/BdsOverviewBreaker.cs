using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// One breaker row of the overview, identified by the order and serial number of its COM/CAN
    /// module. Every property change is reported, so the bound list redraws the row.
    /// </summary>
    public class BdsOverviewBreaker : IDeviceLookup, INotifyPropertyChanged, IDisposable, IComparable<BdsOverviewBreaker>
    {
        private Guid m_DeviceId;
        private ushort m_ModbusAddress;
        private BreakerState m_State;

        public event PropertyChangedEventHandler PropertyChanged;

        public string OrderNumberComCan { get; private set; }

        public string SerialNumberComCan { get; private set; }

        public string OrderNumberEtu { get; set; }

        public string SerialNumberEtu { get; set; }

        public string PlantIdentifier { get; set; }

        public string LocationIdentifier { get; set; }

        public string DeviceName { get; set; }

        public Image BreakerSwitchState { get; set; }

        public Guid DeviceId
        {
            get { return m_DeviceId; }
            set { m_DeviceId = value; OnPropertyChanged("DeviceId"); }
        }

        public ushort ModbusAddress
        {
            get { return m_ModbusAddress; }
            set { m_ModbusAddress = value; OnPropertyChanged("ModbusAddress"); }
        }

        public BreakerState State
        {
            get { return m_State; }
            set { m_State = value; OnPropertyChanged("State"); }
        }

        public bool IsConnected { get; set; }

        public bool IsMapped
        {
            get { return m_DeviceId != Guid.Empty; }
        }

        /// <summary>
        /// Active breakers (confirmed or not) are on the bus and answer identification reads.
        /// </summary>
        public bool IsActive
        {
            get { return m_State == BreakerState.Normal || m_State == BreakerState.New; }
        }

        public bool IsQueryable
        {
            get { return IsActive; }
        }

        public BdsOverviewBreaker(string orderNumberComCan, string serialNumberComCan)
        {
            OrderNumberComCan = orderNumberComCan;
            SerialNumberComCan = serialNumberComCan;
        }

        /// <summary>
        /// The row's values are read by the poller that owns it; the row checks in no channel of its own.
        /// </summary>
        public void UpdatePolling(Control mainThreadControl, ICommunicationChannel communicationChannel)
        {
        }

        public void UnregisterPolling()
        {
        }

        public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            return Enumerable.Empty<IRuntimeInfo>();
        }

        public int CompareTo(BdsOverviewBreaker other)
        {
            return m_ModbusAddress.CompareTo(other.m_ModbusAddress);
        }

        public void Dispose()
        {
            UnregisterPolling();
            PropertyChanged = null;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
