namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    using Siemens.Automation.PMC.Business.Devices;

    /// <summary>
    /// State of the toolbar items that reset or set the energy counters; without a name the item
    /// is "ResetEnergyCounters".
    /// </summary>
    class EnergyCountersDeviceDisplayItemStateProvider : IToolbarDisplayItemEnabledStateProvider
    {
        private readonly string m_ToolbarDisplayItemName;
        private Device m_Device;

        public EnergyCountersDeviceDisplayItemStateProvider(string toolbarDisplayItemName = "ResetEnergyCounters")
        {
            m_ToolbarDisplayItemName = toolbarDisplayItemName;
        }

        public string ToolbarDisplayItemName
        {
            get { return m_ToolbarDisplayItemName; }
        }

        public event EnabledStateChangedEventHandler EnableStatusChanged;

        public void Open(Device device)
        {
            m_Device = device;
            EnableStatusChanged?.Invoke(this, new EnabledStateChangedEventArgs(OffersCommand(device, m_ToolbarDisplayItemName)));
        }

        public void Dispose()
        {
            m_Device = null;
        }

        /// <summary>
        /// An item is enabled while the device offers the command of its name, as the Device menu
        /// shows it.
        /// </summary>
        internal static bool OffersCommand(Device device, string commandName)
        {
            Item item;
            Command command = device != null && device.ParameterSet.DictionaryCommands.TryGetValue(commandName, out item) ? item as Command : null;
            return command != null && !command.FilteredBySupportedTags(device) && !command.FilteredBySupportedFirmware(device);
        }
    }
}
