/*
 * Reports the Modbus address that a serial search step has moved on to.
 */
using System;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public class NextParameterEventArgs : EventArgs
    {
        public int ModbusAddress { get; private set; }

        public NextParameterEventArgs(int modbusAddress)
        {
            ModbusAddress = modbusAddress;
        }
    }
}
