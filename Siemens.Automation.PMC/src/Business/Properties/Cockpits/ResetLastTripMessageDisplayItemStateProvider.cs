namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    using Siemens.Automation.PMC.Business.Devices;

    /// <summary>
    /// State of the toolbar item "ResetLastTripMessage": it follows the device it is opened for.
    /// </summary>
    class ResetLastTripMessageDisplayItemStateProvider : IToolbarDisplayItemEnabledStateProvider
    {
        private Device m_Device;

        public string ToolbarDisplayItemName
        {
            get { return "ResetLastTripMessage"; }
        }

        public event EnabledStateChangedEventHandler EnableStatusChanged;

        public void Open(Device device)
        {
            m_Device = device;
            EnableStatusChanged?.Invoke(this, new EnabledStateChangedEventArgs(EnergyCountersDeviceDisplayItemStateProvider.OffersCommand(device, ToolbarDisplayItemName)));
        }

        public void Dispose()
        {
            m_Device = null;
        }
    }
}
