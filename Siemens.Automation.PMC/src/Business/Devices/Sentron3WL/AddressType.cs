namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL
{
    /// <summary>
    /// Values of the 3WL "COM" property that select the register layout of the breaker commands:
    /// SAK115 is the COM35 module (value 3), whose commands sit in data set 161.
    /// </summary>
    public enum AddressType
    {
        SAK115 = 3
    }
}
