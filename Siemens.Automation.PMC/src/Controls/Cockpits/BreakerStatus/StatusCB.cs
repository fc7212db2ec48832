namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using System;

    /// <summary>
    /// Bits of the breaker's StatusCB channel.
    /// </summary>
    [Flags]
    public enum StatusCB
    {
        NotReady = 0x01,
        Closed = 0x02,
        Opened = 0x04,
        Tripped = 0x08,
        InTest = 0x10,
        Isolated = 0x20
    }
}
