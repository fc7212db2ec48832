/*
 * Carries a byte count for the stream's DataAvailableEvent, whose first notification lets a
 * pending RTU request start reading its reply.
 */
using System;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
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
