/*
 * Channels a load profile can show, grouped by quantity: active, reactive and apparent power,
 * power factor, active energy and tariff energy.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.LoadProfile
{
    public enum LoadProfileChannel
    {
        /// <summary>
        /// Undefined is 0, so an unset channel reads as Undefined rather than a real quantity.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Values follow declaration order, so inserting a member renumbers every later one and
        /// changes any stored integer. Active and reactive power each come in plain, cumulated and
        /// average forms, with import and export variants.
        /// </summary>
        ActivePower,
        CumulatedActivePower,
        CumulatedActivePowerImport,
        CumulatedActivePowerExport,

        AverageActivePower,
        AverageActivePowerImport,
        AverageActivePowerExport,

        /// <summary>
        /// The min and max blocks repeat that pattern, but only their plain entry lacks import and
        /// export variants.
        /// </summary>
        MinValueActivePower,
        CumulatedMinValueActivePowerImport,
        CumulatedMinValueActivePowerExport,
        AverageMinValueActivePowerImport,
        AverageMinValueActivePowerExport,

        MaxValueActivePower,
        CumulatedMaxValueActivePowerImport,
        CumulatedMaxValueActivePowerExport,
        AverageMaxValueActivePowerImport,
        AverageMaxValueActivePowerExport,

        ReactivePower,
        CumulatedReactivePower,
        CumulatedReactivePowerImport,
        CumulatedReactivePowerExport,

        AverageReactivePower,
        AverageReactivePowerImport,
        AverageReactivePowerExport,

        MinValueReactivePower,
        CumulatedMinValueReactivePowerImport,
        CumulatedMinValueReactivePowerExport,
        AverageMinValueReactivePowerImport,
        AverageMinValueReactivePowerExport,

        MaxValueReactivePower,
        CumulatedMaxValueReactivePowerImport,
        CumulatedMaxValueReactivePowerExport,
        AverageMaxValueReactivePowerImport,
        AverageMaxValueReactivePowerExport,

        /// <summary>
        /// Apparent power has no import or export members.
        /// </summary>
        ApparentPower,
        CumulatedApparentPower,

        AverageApparentPower,

        MinValueApparentPower,
        CumulatedMinValueApparentPower,
        AverageMinValueApparentPower,

        MaxValueApparentPower,
        CumulatedMaxValueApparentPower,
        AverageMaxValueApparentPower,

        PowerFactor,
        PowerFactorImport,
        PowerFactorExport,

        ActiveEnergy,
        ActiveEnergyImport,
        ActiveEnergyExport,

        /// <summary>
        /// Tariff members: a total, then tariff 1 and tariff 2, each followed by its import and
        /// export entries.
        /// </summary>
        ActiveEnTariff,
        ActiveEnTariff1,
        ActiveEnImportT1,
        ActiveEnExportT1,
        ActiveEnTariff2,
        ActiveEnImportT2,
        ActiveEnExportT2
    }
}
