/*
 * Holds the string names of feature groups as consts, sorted by member prefix into hardware,
 * upgrade, protection and metering sets.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    public static class Sentron3WAFeatureGroupName
    {
        /// <summary>
        /// The hardware GF, LSTN and GFHiZ values start with ProtectionLicense_, the same prefix as
        /// the Prop_Protection set, so only the member name separates them. Note also that
        /// Hardware_LSTN holds "ProtectionLicense_LTSTN".
        /// </summary>
        public const string Hardware_VTap = "VTapModule";
        public const string Hardware_GF = "ProtectionLicense_GF";
        public const string Hardware_LSTN = "ProtectionLicense_LTSTN";
        public const string Hardware_GFHiZ = "ProtectionLicense_GFHiZ";

        public const string Prop_Upgrade_ParaB = "UpgradeLicense_ParaB";
        public const string Prop_Upgrade_GFAlarm = "UpgradeLicense_GFAlarm";

        public const string Prop_Protection_DST = "ProtectionLicense_dST";
        public const string Prop_Protection_Unbalance = "ProtectionLicense_Unbalance";
        public const string Prop_Protection_Voltage = "ProtectionLicense_Voltage";
        public const string Prop_Protection_Power = "ProtectionLicense_Power";
        public const string Prop_Protection_Freq = "ProtectionLicense_Freq";
        public const string Prop_Protection_Phase = "ProtectionLicense_Phase";
        public const string Prop_Protection_THD = "ProtectionLicense_THD";

        /// <summary>
        /// Prop_Metering_Freq holds "MeteringLicense_FreqTempAsymCos", and ActiveEnergy and Energy
        /// are two distinct names, so match on the full string.
        /// </summary>
        public const string Prop_Metering_Current = "MeteringLicense_I";
        public const string Prop_Metering_Voltage = "MeteringLicense_V";
        public const string Prop_Metering_ActiveEnergy = "MeteringLicense_ActiveEnergy";
        public const string Prop_Metering_Energy = "MeteringLicense_Energy";
        public const string Prop_Metering_Freq = "MeteringLicense_FreqTempAsymCos";
        public const string Prop_Metering_Power = "MeteringLicense_Power";
        public const string Prop_Metering_THD = "MeteringLicense_THD";
    }
}
