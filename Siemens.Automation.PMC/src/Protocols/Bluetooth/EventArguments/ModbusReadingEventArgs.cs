/*
 * Two plain argument types for reading a file over Modbus, neither deriving from EventArgs: one
 * carries the finished file's bytes and an error flag, the other a progress percentage.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.EventArguments
{
    public class ModbusReadingFileFinishedEventArgs
    {
        /// <summary>
        /// The constructor always replaces the initial empty list and the true flag with its
        /// arguments, even when the list passed is null.
        /// </summary>
        public List<byte> FileBytes { get; private set; } = new List<byte>();
        public bool HasErrorOccured { get; private set; } = true;

        public ModbusReadingFileFinishedEventArgs(List<byte> fileBytes, bool hasErrorOccured)
        {
            FileBytes = fileBytes;
            HasErrorOccured = hasErrorOccured;
        }
    }

    public class ModbusReadingProgressEventArgs
    {
        public int ProgressPercentage { get; private set; }

        public ModbusReadingProgressEventArgs(int progressPercentage)
        {
            ProgressPercentage = progressPercentage;
        }
    }
}
