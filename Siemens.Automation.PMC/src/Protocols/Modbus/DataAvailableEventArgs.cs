using System;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public class DataAvailableEventArgs : EventArgs
    {
        public readonly int NumberOfBytes;

        public DataAvailableEventArgs(int numberOfBytes)
        {
            this.NumberOfBytes = numberOfBytes;
        }
    }
}
