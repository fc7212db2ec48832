/*
 * Runs a Modbus serial read-exception-status call through the device action's master and stores
 * the call state and the result byte on the object for the caller. Process returns true in both of
 * its paths. When the master is not a ModbusSerialMaster, CallState is set to ModbusException and
 * Result is left unchanged.
 */
#region Using Directives

using System.Diagnostics;
using Siemens.Automation.PMC.Business.Devices;
#endregion

using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;

namespace Siemens.Automation.PMC.Business.Communication
{
    public class ReadExceptionStatus : IRequest
    {
        private readonly DeviceAction m_DeviceAction;

        public CallStateEnum CallState { get; set; }
        public byte Result { get; set; }

        /// <summary>
        /// The parameters array is not used.
        /// </summary>
        public ReadExceptionStatus(DeviceAction deviceAction, object[] parameters)
        {
            m_DeviceAction = deviceAction;
        }

        bool IRequest.ActionSucceed
        {
            get { return false; }
        }

        public bool ActionStoppedByUser
        {
            get { return false; }
        }
        public string ChannelId { get; set; }
        bool IRequest.Process()
        {
            var fixedMaster = m_DeviceAction.Master as ModbusSerialMaster;
            if (fixedMaster == null)
            {
                CallState = CallStateEnum.ModbusException;
                return true;
            }

            var readValueResponse = fixedMaster.ReadExceptionStatus();
            CallState = readValueResponse.CallState;
            Result = readValueResponse.Result;
            return true;
        }
    }
}
