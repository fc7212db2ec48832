/*
 * Creates one Sentron3VA below a parent for a single overview breaker, then runs a macro that
 * first adds the device and sets the parent as its gateway, and then syncs its parameters from the
 * overview breaker using the breaker's Modbus address. Both steps share the same creator, so the
 * sync works on the handles the first step produced.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Command to create new Sentron3VA below its gateway and sync its parameters with the overview breaker.
    /// </summary>
    public class CommandCreateMappedBreakerBds2 : CreatorCommandBase
    {
        private readonly ICreatorCommand m_CreatorCommand;
        private ICommand m_Commands;
        private IFeedbackProgressToken m_ProgressToken;
        /// <summary>
        /// Forwards the inner creator's handles, so a caller reading them after Do sees the devices
        /// the macro created.
        /// </summary>
        protected override IProjectItemHandle[] Handles { get { return m_CreatorCommand.Handles.ToArray(); } }

        public CommandCreateMappedBreakerBds2(ObjectHandlerProject objectHandler, IProjectItemHandle parent, BdsOverviewBreaker bdsOverviewBreaker, IFeedbackProgressToken progressToken = null)
            : base(() => Resources.CommandNewItem_Text)
        {
            // With SerialNumberEtu "123" the name is the Sentron3VA default text plus "_123"; an
            // empty serial gives the default text alone.
            string seriesnumber = bdsOverviewBreaker.SerialNumberEtu.IsNullOrEmpty() ? "" : "_" + bdsOverviewBreaker.SerialNumberEtu;
            string deviceName = TypeId.Sentron3VA.GetDefaultText() + seriesnumber;
            // The chosen name is written back onto the overview breaker.
            bdsOverviewBreaker.DeviceName = deviceName;
            m_ProgressToken = progressToken;
            m_CreatorCommand = new CommandNewProjectItem(objectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, parent, deviceName, false);

            var commandAddDeviceAndSetGateway = new CommandAddDeviceAndSetGateway(m_CreatorCommand, parent);
            var commandSyncParameters = new CommandSyncBdsBreaker(m_CreatorCommand, parent, bdsOverviewBreaker, bdsOverviewBreaker.ModbusAddress);

            var commandMacro = new CommandMacro(() => Resources.CommandNewItem_Text, CommandType.Normal);
            commandMacro.Add(commandAddDeviceAndSetGateway);
            commandMacro.Add(commandSyncParameters);
            m_Commands = commandMacro;
        }

        protected override CommandResult Do()
        {
            var result = m_Commands.Do();
            // The token is optional; when present, Progress(1) is called after the macro, whatever
            // the result.
            if (m_ProgressToken != null)
            {
                m_ProgressToken.Progress(1);
            }

            return result;
        }
    }
}
