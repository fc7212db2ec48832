namespace Siemens.Automation.PMC.Base.Resources
{
    // Dictionary of DOM elements which need to be translated.
    public enum DOMDictionaryEnum
    {
        /// <summary>
        /// The members are used as keys for translation, so renaming one breaks the lookup of its
        /// text.
        /// </summary>
        time,
        hour,
        day,
        week,
        month,
        year,
        january,
        february,
        march,
        april,
        may,
        june,
        july,
        august,
        september,
        october,
        november,
        december,
        monday,
        tuesday,
        wednesday,
        thursday,
        friday,
        saturday,
        sunday,
        averageValue,
        limitValue15min,
        /// <summary>
        /// Short month names follow the full names, in the same order.
        /// </summary>
        januaryShort,
        februaryShort,
        marchShort,
        aprilShort,
        mayShort,
        juneShort,
        julyShort,
        augustShort,
        septemberShort,
        octoberShort,
        novemberShort,
        decemberShort,
        measuringPoint,
        minValue,
        maxValue,
        avgValue,
        totalWork,
        costcenterMedium,
        consumption,
        totalConsumption,
        cost,
        totalCost,
        category,
        name,
        value,
        device
    }
}
