/*
 * Supplies localized report words keyed by DOMDictionaryEnum, with one instance per culture. The
 * private constructor resolves each ResourceText once into a plain string map. GetDictionary
 * caches that instance in a static map shared by all threads, so later calls for the same culture
 * reuse the strings resolved the first time. Callers read the words through the Words property,
 * and the parameterless GetDictionary picks the calling thread's CurrentCulture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.Resources
{
    /// <summary>
    /// Instances exist only through GetDictionary because the constructor is private; each one
    /// holds the strings of a single culture.
    /// </summary>
    public class DOMDictionary
    {
        //property
        public IDictionary<DOMDictionaryEnum, string> Words
        {
            // Returns the internal map itself, not a copy, so every caller holding this culture's
            // instance sees the same entries; reading a key that was never added through the
            // indexer throws KeyNotFoundException.
            get { return words; }
        }

        #region private member

        /// <summary>
        /// Static cache keyed by culture and shared by every thread; it is also the lock object in
        /// GetDictionary, and entries are never removed, so it grows by one per distinct culture
        /// requested.
        /// </summary>
        private static Dictionary<CultureInfo, DOMDictionary> dictDicts = new Dictionary<CultureInfo, DOMDictionary>();

        /// <summary>
        /// Field initializers run before the constructor body, so each ResourceText exists when the
        /// constructor reads it; they are instance fields, so every new culture creates its own set
        /// and uses it only during construction.
        /// </summary>
        private ResourceText wordTime = new ResourceText("Report_wordTime");
        private ResourceText wordHour = new ResourceText("Report_wordHour");
        private ResourceText wordDay = new ResourceText("Report_wordDay");
        private ResourceText wordWeek = new ResourceText("Report_wordWeek");
        private ResourceText wordMonth = new ResourceText("Report_wordMonth");
        private ResourceText wordYear = new ResourceText("Report_wordYear");

        /// <summary>
        /// Cost-center and consumption labels, resolved into the map in the constructor's
        /// second-to-last block.
        /// </summary>
        private ResourceText wordCostcenterMedium = new ResourceText("Dictionary_CostcenterMedium");
        private ResourceText wordConsumption = new ResourceText("Dictionary_Consumption");
        private ResourceText wordTotalConsumption = new ResourceText("Dictionary_TotalConsumption");
        private ResourceText wordCost = new ResourceText("Dictionary_Cost");
        private ResourceText wordTotalCost = new ResourceText("Dictionary_TotalCost");

        /// <summary>
        /// Full month names; the short forms below are stored under separate keys, so a report can
        /// ask for either.
        /// </summary>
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

        /// <summary>
        /// Short month names, added to the map after the value labels rather than after the full
        /// names; insertion order has no effect on lookup.
        /// </summary>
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

        /// <summary>
        /// Weekday names, declared from Monday to Sunday and added in the same order.
        /// </summary>
        private ResourceText wordMonday = new ResourceText("Dictionary_Monday");
        private ResourceText wordTuesday = new ResourceText("Dictionary_Tuesday");
        private ResourceText wordWednesday = new ResourceText("Dictionary_Wednesday");
        private ResourceText wordThursday = new ResourceText("Dictionary_Thursday");
        private ResourceText wordFriday = new ResourceText("Dictionary_Friday");
        private ResourceText wordSaturday = new ResourceText("Dictionary_Saturday");
        private ResourceText wordSunday = new ResourceText("Dictionary_Sunday");

        /// <summary>
        /// Labels for measured and aggregated values; word15minLimitValue is stored under the key
        /// limitValue15min.
        /// </summary>
        private ResourceText wordAverageValue = new ResourceText("Dictionary_AverageValue");
        private ResourceText word15minLimitValue = new ResourceText("Dictionary_15minLimitValue"); 
        private ResourceText wordMeasuringPoint = new ResourceText("Dictionary_MeasuringPoint");
        private ResourceText wordMinValue = new ResourceText("Dictionary_MinValue");
        private ResourceText wordMaxValue = new ResourceText("Dictionary_MaxValue");
        private ResourceText wordAvgValue = new ResourceText("Dictionary_AvgValue");
        private ResourceText wordTotalWork = new ResourceText("Dictionary_TotalWork");

        /// <summary>
        /// Mixed labels for columns, buttons, validation and charts, added to the map in the
        /// constructor's last block.
        /// </summary>
        private ResourceText wordCategory = new ResourceText("Dictionary_Category");
        private ResourceText wordName = new ResourceText("Dictionary_Name");
        private ResourceText wordValue = new ResourceText("Dictionary_Value");
        private ResourceText wordDevice = new ResourceText("Dictionary_Device");
        private ResourceText wordSource = new ResourceText("Dictionary_Source");
        private ResourceText wordAccumulator = new ResourceText("Dictionary_Accumulator");
        private ResourceText wordDemand = new ResourceText("Dictionary_Demand");
        private ResourceText wordWork = new ResourceText("Dictionary_Work");
        private ResourceText wordTASKEDITOR_BUTTONOK_OK = new ResourceText("Dictionary_TASKEDITOR_BUTTONOK_OK");
        private ResourceText wordTASKEDITOR_BUTTONOK_CANCEL = new ResourceText("Dictionary_TASKEDITOR_BUTTONOK_CANCEL");
        private ResourceText wordVALIDATION_VALUE_EMPTY = new ResourceText("Dictionary_VALIDATION_VALUE_EMPTY");
        private ResourceText wordCLSDOM_DEVICE_CONFIG = new ResourceText("Dictionary_CLSDOM_DEVICE_CONFIG");
        private ResourceText wordCHART_START_END = new ResourceText("Dictionary_CHART_START_END");
        private ResourceText wordCHART_Y_DATA_TITLE = new ResourceText("Dictionary_CHART_Y_DATA_TITLE");
        private ResourceText wordWORKWEEK = new ResourceText("Dictionary_WORKWEEK");
        private ResourceText wordCLASS = new ResourceText("Dictionary_CLASS");
        private ResourceText wordTOTAL = new ResourceText("Dictionary_TOTAL");

        /// <summary>
        /// Filled once in the constructor and not changed by this class afterwards.
        /// </summary>
        private Dictionary<DOMDictionaryEnum, string> words = new Dictionary<DOMDictionaryEnum, string>();
        #endregion

        #region ctor
        /// <summary>
        /// Each enum value is added exactly once; Dictionary.Add throws ArgumentException on a
        /// repeated key, so adding one twice would abort construction and nothing would be cached.
        /// A value left out here is simply absent from Words.
        /// </summary>
        private DOMDictionary(CultureInfo actualCultureInfo)
        {
            // Resolution happens here, so the strings reflect the resources as they stood at the
            // first request for this culture.
            words.Add(DOMDictionaryEnum.time, wordTime.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.hour, wordHour.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.day, wordDay.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.week, wordWeek.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.month, wordMonth.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.year, wordYear.GetText(actualCultureInfo));
            // Full month names, January to December.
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
            // Weekday names, Monday to Sunday.
            words.Add(DOMDictionaryEnum.monday, wordMonday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.tuesday, wordTuesday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.wednesday, wordWednesday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.thursday, wordThursday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.friday, wordFriday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.saturday, wordSaturday.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.sunday, wordSunday.GetText(actualCultureInfo));
            // Value labels; limitValue15min takes the text of word15minLimitValue.
            words.Add(DOMDictionaryEnum.averageValue, wordAverageValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.limitValue15min, word15minLimitValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.measuringPoint, wordMeasuringPoint.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.minValue, wordMinValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.maxValue, wordMaxValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.avgValue, wordAvgValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.totalWork, wordTotalWork.GetText(actualCultureInfo));
            // Short month names, January to December.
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

            // Cost-center, consumption and cost labels, including the totals.
            words.Add(DOMDictionaryEnum.costcenterMedium, wordCostcenterMedium.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.consumption, wordConsumption.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.totalConsumption, wordTotalConsumption.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.cost, wordCost.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.totalCost, wordTotalCost.GetText(actualCultureInfo));

            // Remaining labels; the keys mix casing styles, and each must match the
            // DOMDictionaryEnum member exactly.
            words.Add(DOMDictionaryEnum.category, wordCategory.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.name, wordName.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.value, wordValue.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.device, wordDevice.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.Source, wordSource.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.Accumulator, wordAccumulator.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.Demand, wordDemand.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.Work, wordWork.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.TASKEDITOR_BUTTONOK_OK, wordTASKEDITOR_BUTTONOK_OK.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.TASKEDITOR_BUTTONOK_CANCEL, wordTASKEDITOR_BUTTONOK_CANCEL.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.VALIDATION_VALUE_EMPTY, wordVALIDATION_VALUE_EMPTY.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.CLSDOM_DEVICE_CONFIG, wordCLSDOM_DEVICE_CONFIG.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.CHART_START_END, wordCHART_START_END.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.CHART_Y_DATA_TITLE, wordCHART_Y_DATA_TITLE.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.WORKWEEK, wordWORKWEEK.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.CLASS, wordCLASS.GetText(actualCultureInfo));
            words.Add(DOMDictionaryEnum.TOTAL, wordTOTAL.GetText(actualCultureInfo));
        }

        #endregion

        /// <summary>
        /// Returns the cached dictionary for the culture, or builds and caches it on first use. The
        /// check and the add run under one lock, so a culture is built and added only once.
        /// </summary>
        public static DOMDictionary GetDictionary(CultureInfo ci)
        {
          lock (dictDicts)
          {
          // CultureInfo overrides Equals and GetHashCode, so two separate instances of the same
          // culture, such as two new CultureInfo("de-DE"), share one cache entry.
          if(dictDicts.ContainsKey(ci))
            {
                return dictDicts[ci];        
            }

          // The build runs inside the lock, so while one culture's texts are resolved, calls for
          // any culture wait; if the constructor throws, nothing is added and the next call tries
          // again.
          DOMDictionary newDict = new DOMDictionary(ci);
          dictDicts.Add(ci, newDict);
          return newDict;
          }
                 
        }
        public static DOMDictionary GetDictionary()
        {
        	// Uses the thread's formatting culture, not its UI culture; with CurrentCulture de-DE
        	// and CurrentUICulture en-US, the caller gets the entries resolved for de-DE.
        	return GetDictionary(Thread.CurrentThread.CurrentCulture);
        }
    }
}
