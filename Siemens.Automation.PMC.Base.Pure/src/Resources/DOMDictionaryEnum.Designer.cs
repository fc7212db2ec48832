namespace Siemens.Automation.PMC.Base.Resources
{
    /// <summary>
    ///   Keys of the localized strings of the DOMDictionary.
    /// </summary>
    public enum DOMDictionaryEnum
    {
        /// <summary>
        ///   Looks up a localized string similar to Do.
        /// </summary>
        time,

        /// <summary>
        ///   Looks up a localized string similar to hourly.
        /// </summary>
        hour,

        /// <summary>
        ///   Looks up a localized string similar to daily.
        /// </summary>
        day,

        /// <summary>
        ///   Looks up a localized string similar to weekly.
        /// </summary>
        week,

        /// <summary>
        ///   Looks up a localized string similar to monthly.
        /// </summary>
        month,

        /// <summary>
        ///   Looks up a localized string similar to annual.
        /// </summary>
        year,

        /// <summary>
        ///   Looks up a localized string similar to January.
        /// </summary>
        january,

        /// <summary>
        ///   Looks up a localized string similar to February.
        /// </summary>
        february,

        /// <summary>
        ///   Looks up a localized string similar to March.
        /// </summary>
        march,

        /// <summary>
        ///   Looks up a localized string similar to April.
        /// </summary>
        april,

        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        may,

        /// <summary>
        ///   Looks up a localized string similar to June.
        /// </summary>
        june,

        /// <summary>
        ///   Looks up a localized string similar to July.
        /// </summary>
        july,

        /// <summary>
        ///   Looks up a localized string similar to August.
        /// </summary>
        august,

        /// <summary>
        ///   Looks up a localized string similar to September.
        /// </summary>
        september,

        /// <summary>
        ///   Looks up a localized string similar to October.
        /// </summary>
        october,

        /// <summary>
        ///   Looks up a localized string similar to November.
        /// </summary>
        november,

        /// <summary>
        ///   Looks up a localized string similar to December.
        /// </summary>
        december,

        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        monday,

        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        tuesday,

        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        wednesday,

        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        thursday,

        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        friday,

        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        saturday,

        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        sunday,

        /// <summary>
        ///   Looks up a localized string similar to Average Value.
        /// </summary>
        averageValue,

        /// <summary>
        ///   Looks up a localized string similar to 15’ Limit Value.
        /// </summary>
        limitValue15min,

        /// <summary>
        ///   Looks up a localized string similar to Jan..
        /// </summary>
        januaryShort,

        /// <summary>
        ///   Looks up a localized string similar to Feb..
        /// </summary>
        februaryShort,

        /// <summary>
        ///   Looks up a localized string similar to Mar..
        /// </summary>
        marchShort,

        /// <summary>
        ///   Looks up a localized string similar to Apr..
        /// </summary>
        aprilShort,

        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        mayShort,

        /// <summary>
        ///   Looks up a localized string similar to Jun..
        /// </summary>
        juneShort,

        /// <summary>
        ///   Looks up a localized string similar to Jul..
        /// </summary>
        julyShort,

        /// <summary>
        ///   Looks up a localized string similar to Aug..
        /// </summary>
        augustShort,

        /// <summary>
        ///   Looks up a localized string similar to Sep..
        /// </summary>
        septemberShort,

        /// <summary>
        ///   Looks up a localized string similar to Oct..
        /// </summary>
        octoberShort,

        /// <summary>
        ///   Looks up a localized string similar to Nov..
        /// </summary>
        novemberShort,

        /// <summary>
        ///   Looks up a localized string similar to Dec..
        /// </summary>
        decemberShort,

        /// <summary>
        ///   Looks up a localized string similar to Measuring Point.
        /// </summary>
        measuringPoint,

        /// <summary>
        ///   Looks up a localized string similar to Minimum Value.
        /// </summary>
        minValue,

        /// <summary>
        ///   Looks up a localized string similar to Maximum Value.
        /// </summary>
        maxValue,

        /// <summary>
        ///   Looks up a localized string similar to Average Value.
        /// </summary>
        avgValue,

        /// <summary>
        ///   Looks up a localized string similar to Total Work.
        /// </summary>
        totalWork,

        /// <summary>
        ///   Looks up a localized string similar to Costcenter.
        /// </summary>
        costcenterMedium,

        /// <summary>
        ///   Looks up a localized string similar to Consumption.
        /// </summary>
        consumption,

        /// <summary>
        ///   Looks up a localized string similar to Total Consumption.
        /// </summary>
        totalConsumption,

        /// <summary>
        ///   Looks up a localized string similar to Cost.
        /// </summary>
        cost,

        /// <summary>
        ///   Looks up a localized string similar to Total Cost.
        /// </summary>
        totalCost,

        /// <summary>
        ///   Looks up a localized string similar to Category.
        /// </summary>
        category,

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        name,

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        value,

        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        device,
    }
}
