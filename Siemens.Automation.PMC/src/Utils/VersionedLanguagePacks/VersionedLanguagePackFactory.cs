/*
 * Builds VersionedLanguagePack instances from a Name, a version string and a culture. Create picks
 * a builder for each Name, and each builder sends its known version strings and any unknown one to
 * the same fixed key list. Unset and any unlisted value give an empty pack. The culture defaults
 * to the current thread's culture, so a pack built without one follows the calling thread.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Siemens.Automation.PMC.Utils.VersionedLanguagePacks
{
    public class VersionedLanguagePackFactory
    {
        /// <summary>
        /// Unset is the first member, so default(Name) is Unset, which Create turns into an empty
        /// pack.
        /// </summary>
        public enum Name
        {
            Unset,
            Waveform,
            LoadProfile,
            DailyMonthlyEnergyCounter,
            MeasureHistory
        };

        /// <summary>
        /// Nothing is cached, so every call creates a new pack and reads the resources again,
        /// including each cross-culture call from VersionedLanguagePack.Translate.
        /// </summary>
        public static VersionedLanguagePack Create(Name name, string version = "", CultureInfo culture = null)
        {
            // Replacing null here means every builder below receives a non-null culture.
            var usedCulture = culture ?? Thread.CurrentThread.CurrentCulture;

            if (name == Name.Waveform)
            {
                return CreateWaveformVersionedLanguagePack(version, usedCulture);
            }

            if (name == Name.LoadProfile)
            {
                return CreateLoadProfileExportLanguagePack(version, usedCulture);
            }

            if (name == Name.DailyMonthlyEnergyCounter)
            {
                return CreateDailyMonthlyEnergyCounterExportLanguagePack(version, usedCulture);
            }

            if (name == Name.MeasureHistory)
            {
                return CreateMeasureHistoryExportLanguagePack(version, usedCulture);
            }

            // Unset, and any integer cast to Name outside the listed members, reaches this
            // fallback.
            return CreateEmptyObject();
        }

        /// <summary>
        /// This empty pack reports version "V1.0", whereas VersionedLanguagePack.Empty uses "";
        /// both use the invariant culture and hold no strings.
        /// </summary>
        public static VersionedLanguagePack CreateEmptyObject()
        {
            return new VersionedLanguagePack(Name.Unset, "V1.0", CultureInfo.InvariantCulture, new List<string>());
        }

        /// <summary>
        /// "V1.0", "V1.1" and any other string all reach the same builder, so the pack reports
        /// "V1.1" whatever version was requested.
        /// </summary>
        private static VersionedLanguagePack CreateLoadProfileExportLanguagePack(string version, CultureInfo usedCulture)
        {
            switch (version)
            {
                case "V1.0":
                    return CreateLoadProfileVersion1_1(usedCulture);
                case "V1.1":
                    return CreateLoadProfileVersion1_1(usedCulture);
            }

            return CreateLoadProfileVersion1_1(usedCulture);
        }

        /// <summary>
        /// Only "V3.0" is listed, and every other string, including "", falls back to the same
        /// builder.
        /// </summary>
        private static VersionedLanguagePack CreateDailyMonthlyEnergyCounterExportLanguagePack(string version, CultureInfo usedCulture)
        {
            switch (version)
            {
                case "V3.0":
                    return CreateDailyMonthlyEnergyCounterVersion3_0(usedCulture);
            }

            return CreateDailyMonthlyEnergyCounterVersion3_0(usedCulture);
        }

        /// <summary>
        /// Same pattern as the daily and monthly energy counter pack, under the MeasureHistory
        /// name.
        /// </summary>
        private static VersionedLanguagePack CreateMeasureHistoryExportLanguagePack(string version, CultureInfo usedCulture)
        {
            switch (version)
            {
                case "V3.0":
                    return CreateMeasureHistoryVersion3_0(usedCulture);
            }

            return CreateMeasureHistoryVersion3_0(usedCulture);
        }

        /// <summary>
        /// "V1.0", "V1.1" and unknown versions all yield the waveform pack labelled "V1.1".
        /// </summary>
        private static VersionedLanguagePack CreateWaveformVersionedLanguagePack(string version, CultureInfo usedCulture)
        {
            switch (version)
            {
                case "V1.0":
                    return CreateWaveformVersion1_1(usedCulture);
                case "V1.1":
                    return CreateWaveformVersion1_1(usedCulture);
            }

            return CreateWaveformVersion1_1(usedCulture);
        }

        private static VersionedLanguagePack CreateLoadProfileVersion1_1(CultureInfo culture)
        {
            // Version is fixed at "V1.1", so a pack requested as "V1.0" cannot be told apart
            // afterwards, and cross-culture translation recreates it with the same keys. No two
            // keys may share a translation in one culture, because the constructor adds every word
            // to the word-to-key map.
            return new VersionedLanguagePack(Name.LoadProfile, "V1.1", culture,
                new List<string>
                {
                    "TimestampActPeriod",
                    "ObjectID",
                    "AVG_WH_IMPORT",
                    "AVG_WH_EXPORT",
                    "AVG_VARH_IMPORT",
                    "AVG_VARH_EXPORT",
                    "AVG_VA",
                    "CUM_WH_IMPORT",
                    "CUM_WH_EXPORT",
                    "CUM_VARH_IMPORT",
                    "CUM_VARH_EXPORT",
                    "CUM_VA",
                    "MAX_RMS_WH_POWER",
                    "MIN_RMS_WH_POWER",
                    "MAX_RMS_VARH_POWER",
                    "MIN_RMS_VARH_POWER",
                    "MAX_RMS_VA_POWER",
                    "MIN_RMS_VA_POWER",
                    "ENERGY_KWH_IMPORT",
                    "ENERGY_KWH_EXPORT",
                    "ENERGY_KWH_IMPORT_T1",
                    "ENERGY_KWH_IMPORT_T2",
                    "ENERGY_KWH_EXPORT_T1",
                    "ENERGY_KWH_EXPORT_T2",
                    "ProfilePeriodLength",
                    "ProfileSubintervalLength",
                    "InformationFlag",
                    "NotApplicable"
                });
        }

        private static VersionedLanguagePack CreateDailyMonthlyEnergyCounterVersion3_0(CultureInfo culture)
        {
            // The list holds only "NotApplicable", so this pack can translate just that one
            // string.
            return new VersionedLanguagePack(Name.DailyMonthlyEnergyCounter, "V3.0", culture,
                new List<string>
                {
                    "NotApplicable"
                });
        }

        private static VersionedLanguagePack CreateMeasureHistoryVersion3_0(CultureInfo culture)
        {
            // Same single key under a different Name. Translate with a culture rebuilds the target
            // pack under the source pack's Name, so translations stay within one Name.
            return new VersionedLanguagePack(Name.MeasureHistory, "V3.0", culture,
                new List<string>
                {
                    "NotApplicable"
                });
        }

        private static VersionedLanguagePack CreateWaveformVersion1_1(CultureInfo culture)
        {
            // The constructor skips keys missing from the resources for the culture, so a pack may
            // hold fewer entries than this list. Those texts then stay untranslated, or translate
            // to "", depending on which side lacks them.
            return new VersionedLanguagePack(Name.Waveform, "V1.1", culture,
                new List<string>
                {
                    "Waveform_Trigger_TripUnbalanceVoltage",
                    "Waveform_Trigger_TripUndervoltage",
                    "Waveform_Trigger_TripOvervoltage",
                    "Waveform_Trigger_PhaseRotation",
                    "Waveform_Trigger_THDCurrent",
                    "Waveform_Trigger_THDVoltage",
                    "Waveform_Trigger_TripRealPowerNormalDirection",
                    "Waveform_Trigger_TripRealPowerReverseDirection",
                    "Waveform_Trigger_SetpointOverfrequency",
                    "Waveform_Trigger_SetpointUnderfrequency",
                    "Waveform_Trigger_SetpointOverload",
                    "Waveform_Trigger_SetpointOverloadGround",
                    "Waveform_Trigger_SetpointOverloadNPhase",
                    "Waveform_Trigger_SetpointPhaseUnbalanceCurrent",
                    "Waveform_Trigger_SetpointDemandCurrent",
                    "Waveform_Trigger_SetpointUndervoltage",
                    "Waveform_Trigger_SetpointPhaseUnbalanceVoltage",
                    "Waveform_Trigger_SetpointOvervoltage",
                    "Waveform_Trigger_SetpointTHDCurrent",
                    "Waveform_Trigger_SetpointTHDVoltage",
                    "Waveform_Trigger_SetpointCrestFactor",
                    "Waveform_Trigger_SetpointFormFactor",
                    "Waveform_Trigger_SetpointRealPowerNormalDirection",
                    "Waveform_Trigger_SetpointRealPowerReverseDirection",
                    "Waveform_Trigger_SetpointPowerFactorInductive",
                    "Waveform_Trigger_SetpointPowerFactorCapacitive",
                    "Waveform_Trigger_SetpointDemandRealPower",
                    "Waveform_Trigger_SetpointDemandApparentPower",
                    "Waveform_Trigger_SetpointDemandReactivePower",
                    "Waveform_Trigger_SetpointReactivePower",
                    "Waveform_Trigger_SetpointReactivePowerReverseDirection",
                    "Waveform_Trigger_SetpointApparentPower",
                    "Waveform_Trigger_Overload",
                    "Waveform_Trigger_S",
                    "Waveform_Trigger_I",
                    "Waveform_Trigger_N",
                    "Waveform_Trigger_G",
                    "Waveform_Trigger_WarningOverload",
                    "Waveform_Trigger_TripUnderFrequency",
                    "Waveform_Trigger_TripOverFrequency"
                });
        }
    }
}
