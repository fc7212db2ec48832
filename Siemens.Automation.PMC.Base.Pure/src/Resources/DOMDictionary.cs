/*
 * Builds and caches, per culture, a table of translated words used in reports. GetDictionary looks
 * up the culture in a static map under a lock and, on the first request for a culture, runs the
 * private constructor. The constructor resolves every ResourceText field with that culture and
 * stores the results in the words map under a DOMDictionaryEnum key. Callers then read the texts
 * through Words. An entry is never removed, so each culture's texts are resolved once for the life
 * of the process.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Globalization;
using System.Threading;

namespace Siemens.Automation.PMC.Base.Resources
{
    /// <summary>
    /// Instances are created only through GetDictionary, because the constructor is private.
    /// </summary>
    public class DOMDictionary {
        /// <summary>
        /// Shared by every thread and guarded by locking on this same object. CultureInfo compares
        /// by culture, so two separate objects for one culture name reach the same entry.
        /// </summary>
        private static Dictionary<CultureInfo, DOMDictionary> dictDicts = new Dictionary<CultureInfo, DOMDictionary>();
        /// <summary>
        /// C# runs the field initializers before this body, so words and all ResourceText fields
        /// declared further down are already set when it reads them. Dictionary.Add throws on a
        /// duplicate key, so each DOMDictionaryEnum value may be added only once here; adding it
        /// twice makes every GetDictionary call for a new culture fail.
        /// </summary>
        private DOMDictionary(CultureInfo actualCultureInfo) {
            // Report words for time units.
            words.Add(DOMDictionaryEnum.time, wordTime.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.hour, wordHour.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.day, wordDay.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.week, wordWeek.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.month, wordMonth.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.year, wordYear.GetText(actualCultureInfo));

            // Full month names, keyed one by one; lookup is by key, so the order of these calls
            // does not matter.
            words.Add(DOMDictionaryEnum.january, wordJanuary.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.february, wordFebruary.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.march, wordMarch.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.april, wordApril.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.may, wordMay.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.june, wordJune.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.july, wordJuly.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.august, wordAugust.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.september, wordSeptember.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.october, wordOctober.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.november, wordNovember.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.december, wordDecember.GetText(actualCultureInfo));
            
            // Weekday names, starting on Monday.
            words.Add(DOMDictionaryEnum.monday, wordMonday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.tuesday, wordTuesday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.wednesday, wordWednesday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.thursday, wordThursday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.friday, wordFriday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.saturday, wordSaturday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.sunday, wordSunday.GetText(actualCultureInfo));

            // Words for the electricity reports; the limitValue15min key is filled from the
            // word15minLimitValue field.
            words.Add(DOMDictionaryEnum.averageValue, wordAverageValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.limitValue15min, word15minLimitValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.measuringPoint, wordMeasuringPoint.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.minValue, wordMinValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.maxValue, wordMaxValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.avgValue, wordAvgValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.totalWork, wordTotalWork.GetText(actualCultureInfo));

            // Short month names.
            words.Add(DOMDictionaryEnum.januaryShort, wordJanuaryShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.februaryShort, wordFebruaryShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.marchShort, wordMarchShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.aprilShort, wordAprilShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.mayShort, wordMayShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.juneShort, wordJuneShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.julyShort, wordJulyShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.augustShort, wordAugustShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.septemberShort, wordSeptemberShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.octoberShort, wordOctoberShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.novemberShort, wordNovemberShort.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.decemberShort, wordDecemberShort.GetText(actualCultureInfo));
            // Sits in the short-month block, but is an ordinary key like any other.
            words.Add(DOMDictionaryEnum.costcenterMedium, wordCostcenterMedium.GetText(actualCultureInfo));

            // Consumption and cost words, then the miscellaneous ones.
            words.Add(DOMDictionaryEnum.consumption, wordConsumption.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.totalConsumption, wordTotalConsumption.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.cost, wordCost.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.totalCost, wordTotalCost.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.category, wordCategory.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.name, wordName.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.value, wordValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.device, wordDevice.GetText(actualCultureInfo));
        }

        /// <summary>
        /// Returns the cached table for ci, building it on first use. If the constructor throws,
        /// nothing is added to the cache, so the next call for that culture tries again.
        /// </summary>
        public static DOMDictionary GetDictionary(CultureInfo ci) {
            // Holding the lock across the check, the construction and the Add keeps concurrent
            // first calls for one culture from building two tables or failing on a duplicate Add.
            lock (dictDicts) {
            if (dictDicts.ContainsKey(ci))
                return dictDicts[ci];
            else {
                // All resource lookups for the culture happen here, inside the lock, so other
                // cultures wait while this table is being built.
                DOMDictionary newDict = new DOMDictionary(ci);
                dictDicts.Add(ci, newDict);
                return newDict;
            }
            }
        }

        /// <summary>
        /// Uses the thread's CurrentCulture, the formatting culture, not CurrentUICulture; a thread
        /// set to de-DE gets the de-DE table.
        /// </summary>
        public static DOMDictionary GetDictionary() {
            return GetDictionary(Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        /// Filled once by the constructor and shared by every caller for that culture.
        /// </summary>
        private Dictionary<DOMDictionaryEnum, string> words = new Dictionary<DOMDictionaryEnum, string>();
        /// <summary>
        /// Returns the cached map itself, not a copy, so any change made through it is seen by
        /// every later caller for the same culture.
        /// </summary>
        public IDictionary<DOMDictionaryEnum, string> Words {
            get { return words; }
        }

        // Hourly
        private ResourceText wordTime = new ResourceText("Report_wordTime");
        /// <summary>
        /// Each ResourceText holds only a resource key; the culture is supplied later, when the
        /// constructor calls GetText.
        /// </summary>
        private ResourceText wordHour = new ResourceText("Report_wordHour");

        // tagesaufzeichnung
        private ResourceText wordDay = new ResourceText("Report_wordDay");

        // wochenaufzeichnung
        private ResourceText wordWeek = new ResourceText("Report_wordWeek");

        // monats reports, year report
        private ResourceText wordMonth = new ResourceText("Report_wordMonth");
        private ResourceText wordYear = new ResourceText("Report_wordYear");
        /// <summary>
        /// Field order need not follow the insertion order in the constructor; only the pairing of
        /// field and enum key counts.
        /// </summary>
        private ResourceText wordCostcenterMedium = new ResourceText("Dictionary_CostcenterMedium");
        private ResourceText wordConsumption = new ResourceText("Dictionary_Consumption");
        private ResourceText wordTotalConsumption = new ResourceText("Dictionary_TotalConsumption");
        private ResourceText wordCost = new ResourceText("Dictionary_Cost");
        private ResourceText wordTotalCost = new ResourceText("Dictionary_TotalCost");

        private ResourceText wordJanuary = new ResourceText("Dictionary_January");
        private ResourceText wordFebruary = new ResourceText("Dictionary_February");
        private ResourceText wordMarch = new ResourceText("Dictionary_March");
        private ResourceText wordApril = new ResourceText("Dictionary_April");
        private ResourceText wordMay = new ResourceText("Dictionary_May");
        private ResourceText wordJune = new ResourceText("Dictionary_June");
        private ResourceText wordJuly = new ResourceText("Dictionary_July");
        private ResourceText wordAugust = new ResourceText("Dictionary_August");
        private ResourceText wordSeptember = new ResourceText("Dictionary_September");
        private ResourceText wordOctober = new ResourceText("Dictionary_October");
        private ResourceText wordNovember = new ResourceText("Dictionary_November");
        private ResourceText wordDecember = new ResourceText("Dictionary_December");

        private ResourceText wordJanuaryShort = new ResourceText("Dictionary_JanuaryShort");
        private ResourceText wordFebruaryShort = new ResourceText("Dictionary_FebruaryShort");
        private ResourceText wordMarchShort = new ResourceText("Dictionary_MarchShort");
        private ResourceText wordAprilShort = new ResourceText("Dictionary_AprilShort");
        private ResourceText wordMayShort = new ResourceText("Dictionary_MayShort");
        private ResourceText wordJuneShort = new ResourceText("Dictionary_JuneShort");
        private ResourceText wordJulyShort = new ResourceText("Dictionary_JulyShort");
        private ResourceText wordAugustShort = new ResourceText("Dictionary_AugustShort");
        private ResourceText wordSeptemberShort = new ResourceText("Dictionary_SeptemberShort");
        private ResourceText wordOctoberShort = new ResourceText("Dictionary_OctoberShort");
        private ResourceText wordNovemberShort = new ResourceText("Dictionary_NovemberShort");
        private ResourceText wordDecemberShort = new ResourceText("Dictionary_DecemberShort");

        private ResourceText wordMonday = new ResourceText("Dictionary_Monday");
        private ResourceText wordTuesday = new ResourceText("Dictionary_Tuesday");
        private ResourceText wordWednesday = new ResourceText("Dictionary_Wednesday");
        private ResourceText wordThursday = new ResourceText("Dictionary_Thursday");
        private ResourceText wordFriday = new ResourceText("Dictionary_Friday");
        private ResourceText wordSaturday = new ResourceText("Dictionary_Saturday");
        private ResourceText wordSunday = new ResourceText("Dictionary_Sunday");

        // electricity reports
        private ResourceText wordAverageValue = new ResourceText("Dictionary_AverageValue");
        /// <summary>
        /// A field name cannot begin with a digit, so the 15-minute word starts its name after the
        /// word prefix.
        /// </summary>
        private ResourceText word15minLimitValue = new ResourceText("Dictionary_15minLimitValue");
        private ResourceText wordMeasuringPoint = new ResourceText("Dictionary_MeasuringPoint");
        private ResourceText wordMinValue = new ResourceText("Dictionary_MinValue");
        private ResourceText wordMaxValue = new ResourceText("Dictionary_MaxValue");
        private ResourceText wordAvgValue = new ResourceText("Dictionary_AvgValue");
        private ResourceText wordTotalWork = new ResourceText("Dictionary_TotalWork");

        // miscellaneous
        private ResourceText wordCategory = new ResourceText("Dictionary_Category");
        private ResourceText wordName = new ResourceText("Dictionary_Name");
        private ResourceText wordValue = new ResourceText("Dictionary_Value");
        private ResourceText wordDevice = new ResourceText("Dictionary_Device");
    }
}
