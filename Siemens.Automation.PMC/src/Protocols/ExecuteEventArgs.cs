/*
 * Event data holding a start address and an end address value.
 */
namespace Siemens.Automation.PMC.Protocols
{
    using System;

    public class ExecuteEventArgs : EventArgs
    {
        public IAddress StartAddress { get; set; }

        public ushort EndAddress { get; set; }
    }
}
