using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    /// <summary>
    /// The licence features of a 3WA trip unit, each paired with the availability and capability
    /// bits named in <see cref="Feature_BitName"/>. No licence package is known here: a licence key
    /// matches nothing until a package is added, so no feature is unlocked without one.
    /// </summary>
    public class Sentron3WALicenseData : ILicenseData
    {
        public Sentron3WALicenseData()
        {
            FeaturesList = new List<IFeatureGroup>
            {
                Group(Sentron3WAFeatureGroupName.Hardware_VTap, false, new[] { Feature_BitName.ModuleVTap }),
                Group(Sentron3WAFeatureGroupName.Hardware_GF, false),
                Group(Sentron3WAFeatureGroupName.Hardware_LSTN, false,
                    new[] { Feature_BitName.ProtectionLT_Availability, Feature_BitName.ProtectionST_Availability, Feature_BitName.ProtectionN_Availability },
                    new[] { Feature_BitName.ProtectionLT_Capability, Feature_BitName.ProtectionST_Capability, Feature_BitName.ProtectionN_Capability }),
                Group(Sentron3WAFeatureGroupName.Hardware_GFHiZ, false, new[] { Feature_BitName.ProtectionGFHiz_Availability }, new[] { Feature_BitName.ProtectionGFHiz_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Upgrade_ParaB, true, new[] { Feature_BitName.FeatureParameterSetB_Availability }, new[] { Feature_BitName.FeatureParameterSetB_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Upgrade_GFAlarm, true, new[] { Feature_BitName.ProtectionGFAlarm_Availability }, new[] { Feature_BitName.ProtectionGFAlarm_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Protection_DST, true,
                    new[] { Feature_BitName.ProtectionDST_Availability, Feature_BitName.ProtectionRP_Availability },
                    new[] { Feature_BitName.ProtectionDST_Capability, Feature_BitName.ProtectionRP_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Protection_Unbalance, true,
                    new[] { Feature_BitName.ProtectionIU_Availability, Feature_BitName.ProtectionVU_Availability },
                    new[] { Feature_BitName.ProtectionIU_Capability, Feature_BitName.ProtectionVU_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Protection_Voltage, true,
                    new[] { Feature_BitName.ProtectionUV_Availability, Feature_BitName.ProtectionOV_Availability },
                    new[] { Feature_BitName.ProtectionUV_Capability, Feature_BitName.ProtectionOV_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Protection_Power, true,
                    new[] { Feature_BitName.ProtectionNPE_Availability, Feature_BitName.ProtectionRPE_Availability },
                    new[] { Feature_BitName.ProtectionNPE_Capability, Feature_BitName.ProtectionRPE_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Protection_Freq, true,
                    new[] { Feature_BitName.ProtectionUF_Availability, Feature_BitName.ProtectionOF_Availability },
                    new[] { Feature_BitName.ProtectionUF_Capability, Feature_BitName.ProtectionOF_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Protection_Phase, true, new[] { Feature_BitName.ProtectionPRD_Availability }, new[] { Feature_BitName.ProtectionPRD_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Protection_THD, true,
                    new[] { Feature_BitName.ProtectionOTHDI_Availability, Feature_BitName.ProtectionOTHDV_Availability },
                    new[] { Feature_BitName.ProtectionOTHDI_Capability, Feature_BitName.ProtectionOTHDV_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Metering_Current, false),
                Group(Sentron3WAFeatureGroupName.Prop_Metering_Voltage, false),
                Group(Sentron3WAFeatureGroupName.Prop_Metering_ActiveEnergy, true, new[] { Feature_BitName.FeatureEnergies_Availability }, new[] { Feature_BitName.FeatureEnergies_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Metering_Energy, true, new[] { Feature_BitName.FeatureEnergies_Availability }, new[] { Feature_BitName.FeatureEnergies_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Metering_Freq, true, new[] { Feature_BitName.FeatureFreqTempAsymCos_Availability }, new[] { Feature_BitName.FeatureFreqTempAsymCos_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Metering_Power, true, new[] { Feature_BitName.FeaturePower_Availability }, new[] { Feature_BitName.FeaturePower_Capability }),
                Group(Sentron3WAFeatureGroupName.Prop_Metering_THD, true, new[] { Feature_BitName.FeatureTHD_Availability }, new[] { Feature_BitName.FeatureTHD_Capability })
            };

            // Metering levels: PMF1 current and voltage, PMF2 adds power, frequency and active
            // energy, PMF3 adds the remaining energies and THD.
            SetPmf(1, Sentron3WAFeatureGroupName.Prop_Metering_Current, Sentron3WAFeatureGroupName.Prop_Metering_Voltage);
            SetPmf(2, Sentron3WAFeatureGroupName.Prop_Metering_Power, Sentron3WAFeatureGroupName.Prop_Metering_Freq, Sentron3WAFeatureGroupName.Prop_Metering_ActiveEnergy);
            SetPmf(3, Sentron3WAFeatureGroupName.Prop_Metering_Energy, Sentron3WAFeatureGroupName.Prop_Metering_THD);

            LicensePackages = new List<ILicensePackage>();
            LicenseCategoryList = new List<string> { "ProtectionLicense", "MeteringLicense", "UpgradeLicense" };
        }

        public List<ILicensePackage> LicensePackages { get; set; }

        public List<string> LicenseCategoryList { get; private set; }

        /// <summary>
        /// No shop address is configured.
        /// </summary>
        public string IndustryMallUrl
        {
            get { return string.Empty; }
        }

        public List<IFeatureGroup> FeaturesList { get; set; }

        public bool IsPMF1_Type(string featureName)
        {
            return Find(featureName)?.Pmf1Type == true;
        }

        public bool IsPMF2_Type(string featureName)
        {
            return Find(featureName)?.Pmf2Type == true;
        }

        public bool IsPMF3_Type(string featureName)
        {
            return Find(featureName)?.Pmf3Type == true;
        }

        public bool IsProtection_Type(string featureName)
        {
            return Find(featureName)?.ProtectionType == true;
        }

        public bool IsIndividualLicenseType(string featureName)
        {
            return Find(featureName)?.IsIndividualLicense == true;
        }

        public bool IsComparable(string featureName)
        {
            return Find(featureName)?.IsComparableType == true;
        }

        private IFeatureGroup Find(string featureName)
        {
            return FeaturesList.FirstOrDefault(x => x.PropertyName == featureName);
        }

        /// <summary>
        /// A level includes the features of the levels below it.
        /// </summary>
        private void SetPmf(int level, params string[] names)
        {
            foreach (var group in FeaturesList.Where(x => names.Contains(x.PropertyName)))
            {
                group.Pmf1Type = level <= 1;
                group.Pmf2Type = level <= 2;
                group.Pmf3Type = true;
            }
        }

        private static IFeatureGroup Group(string propertyName, bool individualLicense, string[] available = null, string[] capable = null)
        {
            return new FeatureGroup
            {
                PropertyName = propertyName,
                IsIndividualLicense = individualLicense,
                FeatureAvailable = new List<string>(available ?? new string[0]),
                FeatureCapable = new List<string>(capable ?? new string[0]),
                ProtectionType = propertyName.StartsWith("ProtectionLicense_")
            };
        }
    }
}
