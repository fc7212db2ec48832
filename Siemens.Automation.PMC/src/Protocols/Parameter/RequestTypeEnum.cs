namespace Siemens.Automation.PMC.Protocols.Parameter
{
    public enum RequestTypeEnum
    {
        Read,
        Write,
        ProtectedWrite,
        ProtectedRead,
        SingleWrite,
        ReadCom32,
        WriteCom32,
        MeasuringValue,
        WriteConfiguration,
        WriteConfigurationWithPassword,
        ChangeSmallParameterSet,
        ChangeLargeParameterSet
    }
}
