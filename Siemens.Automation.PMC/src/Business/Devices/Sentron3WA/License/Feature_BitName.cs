/*
 * Holds string keys for licensable features in two parallel sets: names ending in _Availability,
 * and one matching _Capability name per feature. The two sets are paired only by the shared member
 * prefix, such as ProtectionLT. ModuleVTap is the sole availability key without a capability
 * partner. Every key is const, so its text is copied into calling assemblies at compile time, and
 * changing it means rebuilding those assemblies.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    public static class Feature_BitName
    {
        /// <summary>
        /// Several values differ from their member names: ModuleVTap holds "ModuleVTAP" and
        /// FeatureEnergies_Availability holds "FeatureEnergy". String == in C# is ordinal and
        /// case-sensitive, so the exact spelling matters wherever these keys are compared that way.
        /// </summary>
        public const string ModuleVTap = "ModuleVTAP";
        public const string ProtectionN_Availability = "ProtectionN";
        public const string ProtectionLT_Availability = "ProtectionLT";
        public const string ProtectionST_Availability = "ProtectionST";
        public const string ProtectionI_Availability = "ProtectionI";
        public const string ProtectionGFHiz_Availability = "ProtectionGFHiz";
        public const string ProtectionDST_Availability = "ProtectionDST";
        public const string ProtectionRP_Availability = "ProtectionRP";
        public const string ProtectionIU_Availability = "ProtectionIU";
        public const string ProtectionVU_Availability = "ProtectionVU";
        public const string ProtectionUV_Availability = "ProtectionUV";
        public const string ProtectionOV_Availability = "ProtectionOV";
        public const string ProtectionNPE_Availability = "ProtectionNPE";
        public const string ProtectionRPE_Availability = "ProtectionRPE";
        public const string ProtectionUF_Availability = "ProtectionUF";
        public const string ProtectionOF_Availability = "ProtectionOF";
        public const string ProtectionPRD_Availability = "ProtectionPRD";
        public const string ProtectionOTHDI_Availability = "ProtectionOTHDI";
        public const string ProtectionOTHDV_Availability = "ProtectionOTHDV";
        public const string ProtectionDAS_Availability = "ProtectionDAS";
        public const string FeatureParameterSetB_Availability = "FeatureParameterSetB";
        public const string ProtectionGFAlarm_Availability = "ProtectionGFAlarm";
        public const string FeaturePower_Availability = "FeaturePower";
        public const string FeatureFreqTempAsymCos_Availability = "FeatureFreqTempAsymCos";
        public const string FeatureTHD_Availability = "FeatureTHD";
        public const string FeatureEnergies_Availability = "FeatureEnergy";

        /// <summary>
        /// Capability values carry short codes that don't follow the member names. For example,
        /// ProtectionIU_Capability ends in ExtProt_CU and ProtectionNPE_Capability ends in
        /// ExtProt_FP, so pair keys by member name, not by value suffix.
        /// </summary>
        public const string ProtectionN_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_Neutral";
        public const string ProtectionLT_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_LongTime";
        public const string ProtectionST_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ShortTime";
        public const string ProtectionI_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_Instantaneous";
        public const string ProtectionGFHiz_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_GF_HiZ";
        public const string ProtectionDST_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_dST";
        public const string ProtectionRP_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_RP";
        public const string ProtectionIU_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_CU";
        public const string ProtectionVU_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_VU";
        public const string ProtectionUV_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_UV";
        public const string ProtectionOV_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_OV";
        public const string ProtectionNPE_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_FP";
        public const string ProtectionRPE_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_RP";
        public const string ProtectionUF_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_UF";
        public const string ProtectionOF_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_OF";
        public const string ProtectionPRD_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_PR";
        public const string ProtectionOTHDI_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_OTC";
        public const string ProtectionOTHDV_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ExtProt_OTV";
        /// <summary>
        /// This value ends in DAS_PLUS, not DAS.
        /// </summary>
        public const string ProtectionDAS_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_DAS_PLUS";
        public const string FeatureParameterSetB_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_ParaSet";
        public const string ProtectionGFAlarm_Capability = "Etu_BREAKER_PROTECTION_CAPABILITIES_GF_Alarm";
        /// <summary>
        /// The last four capability values switch from the PROTECTION prefix to the APPLICATION
        /// prefix, so a prefix check on PROTECTION alone misses these four.
        /// </summary>
        public const string FeaturePower_Capability = "Etu_BREAKER_APPLICATION_CAPABILITIES_P_S_Q_PF";
        public const string FeatureFreqTempAsymCos_Capability = "Etu_BREAKER_APPLICATION_CAPABILITIES_COS_f_ASYM_T";
        public const string FeatureTHD_Capability = "Etu_BREAKER_APPLICATION_CAPABILITIES_THD";
        public const string FeatureEnergies_Capability = "Etu_BREAKER_APPLICATION_CAPABILITIES_Energies";
    }
}
