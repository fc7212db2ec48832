namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    /// <summary>
    /// Enumerations of available Diagnostics functions. 
    /// </summary>
    public enum DiagnosticsSubFuncCodeEnum : ushort
    {
        /// <summary>
        /// The values are the Diagnostics (0x08) sub-function codes sent in the request. Codes
        /// 0x0005 to 0x0009 and 0x0013 have no entry.
        /// </summary>
        ReturnQueryData = 0x0000,
        RestartCommunicationsOption = 0x0001,
        ReturnDiagnosticRegister = 0x0002,
        ChangeAsciiInputDelimiter = 0x0003,
        ForceListenOnlyMode = 0x0004,
        ClearCountersAndDiagnosticRegister = 0x000A,
        ReturnBusMessageCount = 0x000B,
        ReturnBusCommunicationErrorCount = 0x000C,
        ReturnBusExceptionErrorCount = 0x000D,
        ReturnSlaveMessageCount = 0x000E,
        ReturnSlaveNoResponseCount = 0x000F,
        ReturnSlaveNAKCount = 0x0010,
        ReturnSlaveBusyCount = 0x0011,
        ReturnBusCharacterOverrunCount = 0x0012,
        ClearOverrunCounterAndFlag = 0x0014
    }
}
