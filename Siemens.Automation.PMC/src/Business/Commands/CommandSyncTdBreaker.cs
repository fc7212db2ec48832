/*
 * Assigns the given handle to a gateway parent through CommandSetGatewayDevice and stores its id
 * in the device lookup, or clears the lookup when no handle is given.
 */
using System;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandSyncTdBreaker : CommandMacro
    {
        private readonly IProjectItemHandle m_MccbHandle;
        private readonly IDeviceLookup m_DeviceLookup;
        private readonly IProjectItemHandle m_TdGatewayParent;


        public CommandSyncTdBreaker(IProjectItemHandle mccbHandle, IProjectItemHandle tdGatewayParent, IDeviceLookup deviceLookup) : base(() => Resources.CommandSyncBdsBreaker_Text, CommandType.Normal)
        {
            m_MccbHandle = mccbHandle;
            m_DeviceLookup = deviceLookup;
            m_TdGatewayParent = tdGatewayParent;
        }

        protected override CommandResult Do()
        {
            var result = CommandResult.Success;
            if (m_MccbHandle != null)
            {
                // Calls the gateway command's Do through ICommand; its result becomes this
                // command's result, and the lookup is updated only on success.
                result = ((ICommand)new CommandSetGatewayDevice(m_TdGatewayParent, m_MccbHandle, false, false)).Do();
                if (result.IsSuccess())
                {
                    m_DeviceLookup.DeviceId = m_MccbHandle.ObjectId.ToGuid();
                }
            }
            else
            {
                // new Guid() equals Guid.Empty, so a null handle leaves the lookup with no linked
                // device.
                m_DeviceLookup.DeviceId = new Guid();
            }
            return result;
        }
    }
}
