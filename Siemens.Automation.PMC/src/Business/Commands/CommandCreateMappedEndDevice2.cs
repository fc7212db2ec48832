/*
 * Creates one project item for an overview device, then runs a macro that adds the device with its
 * gateway and syncs it from the overview data, including its Modbus address. The item type is
 * resolved from the communication order number. The item name is that type's default text, with
 * the ETU serial number appended when one exists. The creator command is shared by both macro
 * steps, and its handles are what this command exposes.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    using Siemens.Automation.PMC.Controls.Cockpits;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;
    using System.Linq;

    public class CommandCreateMappedEndDevice2 : CreatorCommandBase
    {
        /// <summary>
        /// Copies the creator command's handles into a new array on each read.
        /// </summary>
        protected override IProjectItemHandle[] Handles
        {
            get { return m_CreatorCommand.Handles.ToArray(); }
        }

        private readonly ICreatorCommand m_CreatorCommand;
        private readonly ICommand m_Commands;
        private readonly EndDeviceDetails m_endDevice;
        private readonly IFeedbackProgressToken m_ProgressToken;

        public CommandCreateMappedEndDevice2(ObjectHandlerProject objectHandler, IProjectItemHandle parent, CdcOverviewDevice cdcEndDevice
            , IFeedbackProgressToken progressToken = null)
            : base(() => Resources.CommandNewItem_Text, CommandType.Normal)
        {
            // A serial of "123" gives the suffix "_123", while a null or empty serial gives no
            // suffix.
            string etuSerial = cdcEndDevice.SerialNumberEtu.IsNullOrEmpty() ? "" : "_" + cdcEndDevice.SerialNumberEtu;
            m_endDevice = new EndDeviceDetails();
            var typeId = m_endDevice.GetEndDeviceTypeId(cdcEndDevice.OrderNumberComCan);
            var deviceName = typeId.GetDefaultText() + etuSerial;

            // The overview device gets the plain default text, without the serial suffix used for
            // the project item name.
            cdcEndDevice.EndDeviceName = typeId.GetDefaultText();
            m_ProgressToken = progressToken;
            // The new item is inserted as a child of parent.
            m_CreatorCommand = new CommandNewProjectItem(objectHandler, typeId, InsertPosition.AsChild, parent, deviceName, false);
            var addDeviceCommand = new CommandAddDeviceAndSetGateway(m_CreatorCommand, parent);
            var syncDeviceCommand = new CommandSyncCdcEndDevice(m_CreatorCommand, parent, cdcEndDevice, cdcEndDevice.ModbusAddress);
            m_Commands = new CommandMacro(() => Resources.CommandNewItem_Text, CommandType.Normal)
            {
                addDeviceCommand,
                syncDeviceCommand
            };
        }

        protected override CommandResult Do()
        {
            var returnVal = m_Commands.Do();
            // The token is optional, and progress is reported whether or not the macro succeeded.
            if (m_ProgressToken != null)
                m_ProgressToken.Progress(1);
            return returnVal;
        }
    }
}
