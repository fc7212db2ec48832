using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Command to create new specific breaker and configure it an test data slave.
    /// </summary>
    public class CommandCreateMappedBreakerTd2 : CommandBase
    {
        private readonly IMCCBCreator m_DeviceCreator;
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly IProjectItemHandle m_TdDevice;

        public CommandCreateMappedBreakerTd2(ObjectHandlerProject objectHandler, IMCCBCreator element, IProjectItemHandle tdDevice)
            : base(() => Resources.CommandNewItem_Text)
        {
            m_ObjectHandler = objectHandler;
            m_DeviceCreator = element;
            m_TdDevice = tdDevice;
        }

        protected override CommandResult Do()
        {
            // The breaker is added under the test-data device first, so the sync can link it there
            // with the creator's lookup.
            CommandResult commandResult = ((ICommand)new CommandSyncTdBreaker(m_ObjectHandler.AddProjectItem(m_DeviceCreator.CreateDevice(), InsertPosition.AsChild, m_TdDevice), m_TdDevice, m_DeviceCreator.DeviceLookup)).Do();
            // Update td mapping to ensure that new devices get actual data
            ((TDDevice) m_TdDevice.GetBody()).TestData.UpdateDeviceMapping(m_TdDevice.GetBody().Project);
            return commandResult;
        }
    }
}
