/*
 * Finds RS485 devices that share a Modbus address on the same gateway parent and PC interface, and
 * reports each colliding group as one message. Check filters and groups the handles, and each
 * group becomes a message.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckMessageRs485DuplicateAddress : CheckMessage
    {
        /// <summary>
        /// Reading the address from the first handle is enough, because every handle in a group
        /// shares the grouping key's ModbusAddress.
        /// </summary>
        public override string Message => string.Format(Siemens.Automation.PMC.Properties.Resource.CheckMessageRs485DuplicateAddress, Handles.First().Communication.ModbusAddress, Handles.Select(x => x.Name).ToString(", "));

        /// <summary>
        /// Private, so instances come only from Check.
        /// </summary>
        private CheckMessageRs485DuplicateAddress(IProjectItemHandle[] handles)
        {
            SetHandles(handles);
        }

        /// <summary>
        /// Front-interface connections are left out, and groups of one are dropped, so every
        /// message lists at least two handles.
        /// </summary>
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            // Devices on the same gateway parent, PC interface and Modbus address collide; "---"
            // and empty interfaces mean none is set and are skipped.
            return handles
                    .Where(handle => handle.Communication.DeviceInterface != (int)DeviceIdentifier.FrontInterface)
                    .Where(handle => handle.Communication.IsRs485)
                    .Where(handle => handle.Communication.PCInterface.IsNotNullOrEmpty() && handle.Communication.PCInterface != "---")
                    .GroupBy(handle => new { ParentDevice = handle.GetGatewayParent(), handle.Communication.PCInterface, ModbusAddress = handle.Communication.ModbusAddress })
                    .Where(g => g.Count() > 1 && g.Key.PCInterface != "---")
                    .Select(g => new CheckMessageRs485DuplicateAddress(g.ToArray()));
        }
    }
}
