/*
 * Base for errors that correspond to a Modbus call state. Each subclass names its matching
 * CallStateEnum value.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public abstract class ModbusRelatedDeviceActionError : DeviceActionError
    {
        public abstract CallStateEnum CallStateEquivalent { get; }
    }
}
