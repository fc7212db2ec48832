namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Names of parameter set properties; ToString gives the property name.
    /// </summary>
    public enum PropertiesEnum
    {
        DeviceFirmware,
        Color_on,
        Color_off,
        ColorOnProp,
        ColorOffProp
    }
}
