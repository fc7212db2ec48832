using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// A PAC3200's configuration as its parameter provider stores it (ToDevConfigData) and reads
    /// it back (FromDevConfigData), and as the device configuration saves and loads it as XML.
    /// </summary>
    [Serializable]
    public class PAC3200SDevConfigData
    {
        public bool Active;
        public DeviceDemoModeEnum DemoMode;
        public string Name;
        public PAC3200ConnectionTypeEnum ConnType;
        public PAC3200VoltageConnectionTypeEnum ConnectionType;
        public UInt64 PTTransformer;
        public UInt64 PTTransformerPrev;
        public UInt64 PTPrimary;
        public UInt64 PTSecondary;
        public UInt64 MeasuredVoltage;
        public UInt64 CTTransformer;
        public UInt64 CTPrimary;
        public UInt64 CTSecondary;
        public UInt64 MeasuredCurrent;
        public UInt64 Polarity;
        public Single ZPSuppress;
        public UInt64 LPPeriodLength;
        public UInt64 SyncViaBusPrev;
        public UInt64 SyncViaBus;
        public UInt64 SyncViaDIPrev;
        public UInt64 SyncViaDI;
        public UInt64 DIActionPrev;
        public UInt64 DIAction;
        public UInt64 InPulseTypeIdx;
        public UInt64 InPulseRatio;
        public UInt64 DoGroupAssign;
        public UInt64 DOAction;
        public UInt64 OLimValIdx;
        public UInt64 OutPulseTypeIdx;
        public UInt64 OutPulseRatio;
        public UInt64 OutPulseLen;
        public UInt64 ActiveLang;
        public UInt64 LangPackVer;
        public UInt64 PhIdent;
        public UInt64 CtrSource;
        public UInt64 DispRefresh;
        public UInt64 DispContrast;
        public UInt64 DispNormal;
        public UInt64 DispDimmed;
        public UInt64 DispDimTime;
        public UInt64 Limit0_OnOff;
        public Single Limit0_Hyst;
        public UInt64 Limit0_PickupDelay;
        public UInt64 Limit0_OpIdx;
        public UInt64 Limit0_DataListIdx;
        public Single Limit0_Limit;
        public UInt64 Limit0_Type;
        public UInt64 Limit1_OnOff;
        public Single Limit1_Hyst;
        public UInt64 Limit1_PickupDelay;
        public UInt64 Limit1_OpIdx;
        public UInt64 Limit1_DataListIdx;
        public Single Limit1_Limit;
        public UInt64 Limit1_Type;
        public UInt64 Limit2_OnOff;
        public Single Limit2_Hyst;
        public UInt64 Limit2_PickupDelay;
        public UInt64 Limit2_OpIdx;
        public UInt64 Limit2_DataListIdx;
        public Single Limit2_Limit;
        public UInt64 Limit2_Type;
        public UInt64 Limit3_OnOff;
        public Single Limit3_Hyst;
        public UInt64 Limit3_PickupDelay;
        public UInt64 Limit3_OpIdx;
        public UInt64 Limit3_DataListIdx;
        public Single Limit3_Limit;
        public UInt64 Limit3_Type;
        public UInt64 Limit4_OnOff;
        public Single Limit4_Hyst;
        public UInt64 Limit4_PickupDelay;
        public UInt64 Limit4_OpIdx;
        public UInt64 Limit4_DataListIdx;
        public Single Limit4_Limit;
        public UInt64 Limit4_Type;
        public UInt64 Limit5_OnOff;
        public Single Limit5_Hyst;
        public UInt64 Limit5_PickupDelay;
        public UInt64 Limit5_OpIdx;
        public UInt64 Limit5_DataListIdx;
        public Single Limit5_Limit;
        public UInt64 Limit5_Type;
        public byte[] MacAddress;
        public long IpAddress;
        public long Subnet;
        public long Gateway;
        public UInt64 Protocol;
        public DateTime ManufDate;
        public char[] Manufacturer;
        public char[] OrderID_PMD;
        public char[] SerialNum_PMD;
        public UInt16 HardwareRevision_PMD;
        public string SoftwareRevision_PMD;
        public string BootloaderRevision;
        public char[] AKZ_PMD;
        public char[] OKZ_PMD;
        public char[] InstallDate_PMD;
        public char[] Descriptor_PMD;
        public char[] Signature_PMD;
        public UInt64 Password;
        public UInt64 PwProtOn;
        // the TCP port and unit address of the configuration's connection (PAC3200Config.Configuration)
        public ushort Port;
        public ushort UnitAddress;
    }
}
