/*
 * Handles the Modbus RTU variant of a serial request. It only supplies a ModbusRtuFrame and keeps
 * the base class's slave-id check and its CRC16 check of the reply.
 */
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Logging.Logger;
using Siemens.Automation.PMC.Utils.ModbusLogger;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    internal class ModbusRtuRequest : ModbusSerialRequest
    {
        public ModbusRtuRequest(object asyncState, WriteThroughStream network, IModbusRequest request)
            : base(asyncState, network, request)
        { }

        protected override ISerialFrame GetFrame(IModbusRequest request)
        {
            return new ModbusRtuFrame(request);
        }
    }
}
