namespace Siemens.Automation.PMC.Business.Devices.PAC3220
{
    /// <summary>
    /// Names of PAC3220 parameter set properties.
    /// </summary>
    public static class Params
    {
        public const string CommunicationPassword = "CommunicationPassword";
        public const string DisplayProtection = "DisplayProtection";
        public const string HarwareWriteProtection = "HarwareWriteProtection";
        public const string SubnetFirewallProtection = "SubnetFirewallProtection";
        public const string PasswordProtection = "PasswordProtection";
        public const string DHCP = "DHCP";
        public const string Port = "Port";
        public const string Slot1_ModuleInfo_OrderNumber = "Slot1_ModuleInfo_OrderNumber";
        public const string Slot2_ModuleInfo_OrderNumber = "Slot2_ModuleInfo_OrderNumber";
        public const string DeviceInterface = "DeviceInterface";
    }
}
