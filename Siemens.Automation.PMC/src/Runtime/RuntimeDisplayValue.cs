namespace Siemens.Automation.PMC.Runtime
{
    using System;

    [Flags]
    public enum RuntimeDisplayValue
    {
        Default = 0,
        RawValue = 1
    }
}
