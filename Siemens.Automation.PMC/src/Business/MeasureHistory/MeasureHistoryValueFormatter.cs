/*
 * Turns a channel's raw measure values into display text. ToValue is the entry point. A NaN value
 * is first screened by the channel's measurement format, and then the display format picks one
 * case, which either writes the number with fixed decimals or passes it to a helper. FormatValue
 * and FormatValue3VA2, through NormalizeValuesWithSI_Prefixes and NormalizeUnit, turn a prefixed
 * unit back into its base unit and then choose a new metric prefix and decimal count from the size
 * of the value. Other helpers write durations as clock text, scale to kilo, or reorder register
 * bytes. The public helpers are static and keep no state between calls.
 */
using System;
using System.Globalization;
using System.Threading;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    internal class MeasureHistoryValueFormatter
    {
        private readonly IRuntimeInfo m_RuntimeInfo;

        const UInt64 SECONDS_PER_DAY = 24 * 60 * 60;
        const UInt64 SECONDS_PER_HOUR = 60 * 60;

        public MeasureHistoryValueFormatter(IRuntimeInfo runtimeInfo)
        {
            m_RuntimeInfo = runtimeInfo;
        }

        /// <summary>
        /// A null value gives the NotAvailable resource text without touching the channel; any
        /// other value, NaN included, goes to the non-nullable overload.
        /// </summary>
        public static String ToValue(double? oriValue, IChannel actCompoundElement)
        {
            return !oriValue.HasValue 
                ? Siemens.Automation.PMC.Properties.Resource.NotAvailable 
                : ToValue(oriValue.Value, actCompoundElement);
        }

        /// <summary>
        /// Turns a raw value into display text according to the channel's DisplayFormat; the unit,
        /// dropdown texts and measurement format all come from the channel.
        /// </summary>
        public static String ToValue(double oriValue, IChannel actCompoundElement)
        {
            var unit = actCompoundElement.Unit;
            var format = actCompoundElement.DisplayFormat;
            var measurementFormat = actCompoundElement.MeasurementFormatType;
            // Every timestamp suffix and date display below uses this one local time, read once on
            // entry, so all parts of a single result agree; the value being formatted is never
            // used as the time, except for SnGTimestamp.
            var dateTime = DateTime.Now;

            // For NaN on floating-point and timestamp formats, only dropdown and timestamp
            // displays go on to be formatted; every other display format returns NotValidData.
            if (Double.IsNaN(oriValue))
            {
                // Only floating-point and timestamp measurement formats are screened here; for an
                // integer or byte format, a NaN value goes on to the display-format switch
                // unchanged.
                switch (measurementFormat)
                {
                    case MeasurementFormatType.Double:
                    case MeasurementFormatType.Float:
                    case MeasurementFormatType.Unsgined32BytesSwapedTimeStamp:
                    case MeasurementFormatType.FloatBytesSwapedTimeStamp:
                    case MeasurementFormatType.Unsigned16TimeStamp:
                        {
                            switch (format)
                            {
                                case DisplayFormatType.Dropdown:
                                case DisplayFormatType.Timestamp:
                                case DisplayFormatType.Timestamp_Dropdown:
                                case DisplayFormatType.NormalDateTime:
                                case DisplayFormatType.Timestamp_3Bytes:
                                    // These displays deal with NaN in their own cases: Dropdown
                                    // skips the lookup, Timestamp_Dropdown falls back to the "0"
                                    // item, and Timestamp and NormalDateTime show the current
                                    // time. Timestamp_3Bytes has no case below, so it gets the
                                    // not-supported text.
                                    break;
                                default:
                                    return Siemens.Automation.PMC.Properties.Resource.NotValidData;
                            }
                        }
                        break;
                }
            }

            // Each case returns at once. Apart from the percent case of X, a unit is always
            // written after one space, and numbers use the current culture's decimal separator.
            switch (format)
            {
                case DisplayFormatType.None:
                    // No rounding is done here: the number gets its default culture formatting, so
                    // 12.3456 is written in full before the unit.
                    return String.Format("{0} {1}", oriValue, unit);
                case DisplayFormatType.Scale:
                    // The default unscaled format is passed, but FormatValue only falls back to it
                    // for NaN, because every finite or infinite value matches one of its magnitude
                    // bands.
                    return FormatValue(oriValue, unit);
                case DisplayFormatType.Scale_Timestamp:
                    // The shown time is DateTime.Now, not a time taken from the value, and its
                    // Ticks are never 0, so the time suffix is always added.
                    return FormatValue(oriValue, unit) + (dateTime.Ticks != 0 ? UtcToLocal("  -  ", dateTime) : "");
                case DisplayFormatType.ScaleMinToX:
                    // The resolution string sets the most decimals allowed; for example 5.678 with
                    // resolution "1" falls to the under-10000 band and gives "6" plus the unit.
                    return FormatValue3VA2(oriValue, unit, "1");
                case DisplayFormatType.ScaleMinToX_Timestamp:
                    // The suffix is the separator "  -  " followed by the current time in the
                    // culture's general format.
                    return FormatValue3VA2(oriValue, unit, "1") + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.ScaleMinToX_X:
                    // With resolution "0.1", 5.678 skips the first two bands and gives "5.7";
                    // 56.78 gives "56.8".
                    return FormatValue3VA2(oriValue, unit, "0.1");
                case DisplayFormatType.ScaleMinToX_X_Timestamp:
                    return FormatValue3VA2(oriValue, unit, "0.1") + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.ScaleMinToX_XX:
                    return FormatValue3VA2(oriValue, unit, "0.01");
                case DisplayFormatType.ScaleMinToX_XX_Timestamp:
                    return FormatValue3VA2(oriValue, unit, "0.01") + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.ScaleMinToX_XXX:
                    return FormatValue3VA2(oriValue, unit, "0.001");
                case DisplayFormatType.ScaleMinToX_XXX_Timestamp:
                    return FormatValue3VA2(oriValue, unit, "0.001") + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.X:
                    // A percent sign is written straight after the number with no space; the value
                    // is first cut down to two decimals and then shown as a whole number.
                    return unit.Equals("%") 
                        ? FormatValue(oriValue).ToString("0") + unit 
                        : FormatValue(oriValue).ToString("0") + " " + unit;
                case DisplayFormatType.X_X:
                    // The fixed decimal formats round to the nearest value at that position, so
                    // 12.34 becomes "12.3" and 12.36 becomes "12.4".
                    return oriValue.ToString("0.0") + " " + unit;
                case DisplayFormatType.X_X_Timestamp:
                    return oriValue.ToString("0.0") + " " + unit + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.X_XX:
                    return oriValue.ToString("0.00") + " " + unit;
                case DisplayFormatType.X_XX_Timestamp:
                    return oriValue.ToString("0.00") + " " + unit + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.X_XXX:
                    return oriValue.ToString("0.000") + " " + unit;
                case DisplayFormatType.X_XXX_Timestamp:
                    return oriValue.ToString("0.000") + " " + unit + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.X_XXXXXXXXX:
                    // Nine decimals are always written, with trailing zeros kept, so 1.5 becomes
                    // "1.500000000".
                    return oriValue.ToString("0.000000000") + " " + unit;
                case DisplayFormatType.X_XXXXXXXXX_Timestamp:
                    return oriValue.ToString("0.000000000") + " " + unit + UtcToLocal("  -  ", dateTime);
                case DisplayFormatType.Dropdown:
                    DropDownCollection collection = null;
                    // The channel is already dereferenced for Unit and DisplayFormat at the start
                    // of the method, so this test only guards the collection read.
                    if (actCompoundElement != null)
                        collection = actCompoundElement.DropDownCollection;

                    if (collection != null)
                    {
                        // MeasurementFormatType.Double is not in this list. A Double channel with
                        // a dropdown display therefore never does a lookup and always gets the
                        // not-supported text.
                        switch (measurementFormat)
                        {
                            case MeasurementFormatType.Float:
                            case MeasurementFormatType.Integer64:
                            case MeasurementFormatType.Integer32:
                            case MeasurementFormatType.Integer16:
                            case MeasurementFormatType.Unsigned64:
                            case MeasurementFormatType.Unsigned32:
                            case MeasurementFormatType.Unsigned32BytesSwaped:
                            case MeasurementFormatType.Unsgined32BytesSwapedTimeStamp:
                            case MeasurementFormatType.FloatBytesSwapedTimeStamp:
                            case MeasurementFormatType.Unsigned16:
                            case MeasurementFormatType.Unsigned16TimeStamp:
                            case MeasurementFormatType.Integer32_PAC1500:
                            case MeasurementFormatType.GroupMessage:
                            case MeasurementFormatType.Bit:
                            case MeasurementFormatType.LowByte:
                            case MeasurementFormatType.HighByte:
                            case MeasurementFormatType.LowByteSigned:
                            case MeasurementFormatType.HighByteSigned:
                                // Dropdown items are looked up by the value rounded to a whole
                                // number, as text; for example 2.6 looks up "3".
                                var item = Double.IsNaN(oriValue) ? null : collection.FindItemByValueMember(Convert.ToInt64(oriValue).ToString());
                                // Convert.ToInt64 rounds halves to the even number, so 2.5 looks
                                // up "2" and 3.5 looks up "4". A NaN value skips the lookup and
                                // ends in the not-supported text.
                                if (item != null)
                                {
                                    return item.DisplayMember;
                                }
                                // A listed format whose value has no matching item leaves the
                                // switch and shares the not-supported text with the unlisted
                                // formats.
                                break;
                        }

                        // The message names the raw value and the collection's Text, so a missing
                        // item can be matched to its list.
                        return String.Format("DropDownList value {0} not supported for DropDownList {1}!", oriValue, collection.Text);
                    }

                    // The message is returned without the unit and is not a resource text, so it
                    // is not translated.
                    return String.Format("No Dropdownlist was found! Received value: {0}", oriValue);
                case DisplayFormatType.Timestamp_Dropdown:
                    // The time comes first and is followed by the separator, which is the reverse
                    // order of the other timestamp displays, where the time is a suffix.
                    var result = UtcToLocal("", dateTime) + "  -  ";
                    // An unknown value falls back to the item for "0"; if that item is also
                    // missing, a not-supported text is returned.
                    var dropDownItem = (oriValue >= -0.5 && oriValue < 65535.5) ? actCompoundElement.DropDownCollection.FindItemByValueMember(Convert.ToUInt16(oriValue).ToString(CultureInfo.InvariantCulture)) : null;
                    // Values outside -0.5 to 65535.5, and NaN, fail the range test above and
                    // arrive here with no item. Inside that range, Convert.ToUInt16 rounds without
                    // overflow, so 65535.4 looks up "65535".
                    if (dropDownItem == null)
                    {
                        dropDownItem = actCompoundElement.DropDownCollection.FindItemByValueMember("0");
                    }
                    if (dropDownItem == null)
                    {
                        return result + String.Format("DropDownList value {0} not supported for DropDownList {1}!", oriValue, actCompoundElement.DropDownCollection.Text);
                    }
                    return result + dropDownItem.DisplayMember;

                case DisplayFormatType.Timestamp:
                    // The current time is the default text. Only an SnGTimestamp channel replaces
                    // it with a time taken from the value itself.
                    var diagDREC_TIME = UtcToLocal("", dateTime);
                    if (measurementFormat == MeasurementFormatType.SnGTimestamp)
                    {
                        // The SnG timestamp is a count of seconds since 1970-01-01 and is turned
                        // into local time; for example 86400 gives 1970-01-02 00:00 UTC.
                        DateTime sngTimestamp = new DateTime(1970, 1, 1, 0, 0, 0);
                        sngTimestamp = sngTimestamp.AddSeconds((double)oriValue);
                        // The DateTime built above has an unspecified kind, and ToLocalTime treats
                        // such a value as UTC. The epoch offset is therefore read as UTC and moved
                        // into the machine's time zone.
                        sngTimestamp = sngTimestamp.ToLocalTime();
                        diagDREC_TIME = sngTimestamp.ToString(Thread.CurrentThread.CurrentCulture);
                    }
                    return diagDREC_TIME;
                case DisplayFormatType.Hours:
                    // The value is not used; this display always gives "0".
                    return "0";
                case DisplayFormatType.X_XXkUnit:
                    // Kilo scaling always divides by 1000 and keeps two decimals, unlike Scale,
                    // which chooses its prefix from the size of the value.
                    return FormatValueToK(oriValue, unit);
                case DisplayFormatType.X_Div_10:
                    // One tenth of the value is shown with one decimal, so 235 gives "23.5" plus
                    // the unit.
                    return FormatValueToXDiv10(oriValue, unit);
                case DisplayFormatType.NormalDateTime:
                    // Like Timestamp, this ignores the value and writes the current time in the
                    // culture's default format.
                    return dateTime.ToString();
                case DisplayFormatType.HH_MM_SS_XXX:
                    return FormatValueToHHMMSSXXX(oriValue);
                default:
                    // The message names the enum value and is not a resource text.
                    return String.Format("Display Format Type {0} not supported!", format);
            }
        }

        /// <summary>
        /// Converts a prefixed unit back to its base unit, then picks a metric prefix and a number
        /// of decimals so about four significant digits are shown; for example 1500 "mW" becomes
        /// 1.5 W and is shown as "1.500 W".
        /// </summary>
        public static String FormatValue(double value, string unit, String unScaledNumberFormat = "0.00")
        {
            double displayValue;
            String displayUnit;

            // displayValue now holds the value in the base unit, and displayUnit holds that unit
            // without any prefix; the bands below work on these.
            NormalizeValuesWithSI_Prefixes(value, unit, out displayValue, out displayUnit);
            // unscaled values or values of type 0,001, don't show more then 3 digits ! what is relevant is defined in devProp "Resolution"

            double absDisplayValue = Math.Abs(displayValue);
            // Each band below is one power of ten wide. Values between 10^-6 and 10^15 are shown
            // with four significant digits: three decimals at the bottom of a prefix step, down to
            // one decimal at the top.
            String numberFormat;
            // Zero is caught first, so it never gets a prefix and is shown as "0.000".
            if (absDisplayValue == 0)
            {
                numberFormat = "0.000";
            }
            //special cases
            else if (absDisplayValue < 0.000001)
            {
                // Below one millionth the value still gets the micro prefix: 5e-7 becomes 0.5 and
                // is written as "0.5 µ" plus the unit.
                displayValue *= 1000000;
                displayUnit = "µ" + displayUnit;
                // An empty format string gives the default "G" formatting, so very small values
                // are shown with all their digits.
                numberFormat = "";
            }
            else if (absDisplayValue < 0.00001)
            {
                // For example 5e-6 becomes 5 and is written as "5.000 µ" plus the unit.
                displayValue *= 1000000;
                displayUnit = "µ" + displayUnit;
                numberFormat = "0.000";
            }
            else if (absDisplayValue < 0.0001)
            {
                displayValue *= 1000000;
                displayUnit = "µ" + displayUnit;
                numberFormat = "0.00";
            }
            else if (absDisplayValue < 0.001)
            {
                displayValue *= 1000000;
                displayUnit = "µ" + displayUnit;
                numberFormat = "0.0";
            }
            else if (absDisplayValue < 0.01)
            {
                // For example 0.005 becomes 5 and is written as "5.000 m" plus the unit.
                displayValue *= 1000;
                displayUnit = "m" + displayUnit;
                numberFormat = "0.000";
            }
            else if (absDisplayValue < 0.1)
            {
                displayValue *= 1000;
                displayUnit = "m" + displayUnit;
                numberFormat = "0.00";
            }
            else if (absDisplayValue < 1)
            {
                displayValue *= 1000;
                displayUnit = "m" + displayUnit;
                numberFormat = "0.0";
            }
            else if (absDisplayValue < 10)
            {
                // From 1 up to, but not including, 1000, no prefix is added; only the number of
                // decimals changes.
                numberFormat = "0.000";
            }
            else if (absDisplayValue < 100)
            {
                numberFormat = "0.00";
            }
            else if (absDisplayValue < 1000)
            {
                numberFormat = "0.0";
            }
            else if (absDisplayValue < 10000)
            {
                // For example 1500 becomes 1.5 and is written as "1.500 k" plus the unit.
                displayValue /= 1000;
                displayUnit = "k" + displayUnit;
                numberFormat = "0.000";
            }
            else if (absDisplayValue < 100000)
            {
                displayValue /= 1000;
                displayUnit = "k" + displayUnit;
                numberFormat = "0.00";
            }
            else if (absDisplayValue < 1000000)
            {
                displayValue /= 1000;
                displayUnit = "k" + displayUnit;
                numberFormat = "0.0";
            }
            else if (absDisplayValue < 10000000)
            {
                displayValue /= 1000000;
                displayUnit = "M" + displayUnit;
                numberFormat = "0.000";
            }
            else if (absDisplayValue < 100000000)
            {
                displayValue /= 1000000;
                displayUnit = "M" + displayUnit;
                numberFormat = "0.00";
            }
            else if (absDisplayValue < 1000000000)
            {
                displayValue /= 1000000;
                displayUnit = "M" + displayUnit;
                numberFormat = "0.0";
            }
            else if (absDisplayValue < 10000000000)
            {
                displayValue /= 1000000000;
                displayUnit = "G" + displayUnit;
                numberFormat = "0.000";
            }
            else if (absDisplayValue < 100000000000)
            {
                displayValue /= 1000000000;
                displayUnit = "G" + displayUnit;
                numberFormat = "0.00";
            }
            else if (absDisplayValue < 1000000000000)
            {
                displayValue /= 1000000000;
                displayUnit = "G" + displayUnit;
                numberFormat = "0.0";
            }
            else if (absDisplayValue < 10000000000000)
            {
                displayValue /= 1000000000000;
                displayUnit = "T" + displayUnit;
                numberFormat = "0.000";
            }
            else if (absDisplayValue < 100000000000000)
            {
                displayValue /= 1000000000000;
                displayUnit = "T" + displayUnit;
                numberFormat = "0.00";
            }
            else if (absDisplayValue < 1000000000000000)
            {
                displayValue /= 1000000000000;
                displayUnit = "T" + displayUnit;
                numberFormat = "0.0";
            }
            else if (absDisplayValue >= 1000000000000000)
            {
                // Tera is the largest prefix, so from 10^15 on the number just grows with no
                // decimals: 2e15 gives "2000 T" plus the unit. Infinity also lands here.
                displayValue /= 1000000000000;
                displayUnit = "T" + displayUnit;
                numberFormat = "0";
            }

            else
            {
                // Only NaN reaches this branch, because every comparison with NaN is false; it is
                // then written with unScaledNumberFormat.
                numberFormat = unScaledNumberFormat;
            }

            return displayValue.ToString(numberFormat) + " " + displayUnit;
        }

        public static double FormatValue(double aDouble)
        {
            // Rounds down to two decimals, also for negative values: 1.239 gives 1.23 and -1.231
            // gives -1.24.
            aDouble = Math.Floor(aDouble * 100) / 100;
            return aDouble;
        }

        /// <summary>
        /// The resolution sets the most decimals shown, and larger values show fewer; for example
        /// 12.345 with "0.001" gives "12.35". Values of 10000 or more are re-scaled with a prefix.
        /// </summary>
        private static String FormatValue3VA2(double value, string unit, string resolution)
        {
            var displayValue = value;
            var displayUnit = unit;
            var absDisplayvalue = Math.Abs(displayValue);
            var numberFormat = resolution;

            // The first band that fits both the size and the resolution wins. For example, 50 with
            // resolution "0.001" skips the first band and gives "0.00", while 50 with resolution
            // "1" falls to the under-10000 band and gives "0".
            if ((absDisplayvalue < 10) && (resolution == "0.001"))
            {
                numberFormat = "0.000"; 
            }
            else if ((absDisplayvalue < 100) && ((resolution == "0.001")||(resolution == "0.01")))
            {
                numberFormat = "0.00"; 
            }
            else if ((absDisplayvalue < 1000) && ((resolution == "0.001") || (resolution == "0.01") || (resolution == "0.1")))
            {
                numberFormat = "0.0";
            }
            else if (absDisplayvalue < 10000)
            {

                numberFormat = "0";
            }
            else
            {
                // From 10000 upward, and for NaN, NormalizeUnit sets the prefix, value and format
                // itself; for example 25000 with "W" gives "25.00 kW".
                NormalizeUnit(displayValue, unit, out displayValue, out displayUnit, out numberFormat);
            }

            return displayValue.ToString(numberFormat) + " " + displayUnit;
        }

        /// <summary>
        /// First converts a prefixed unit to its base unit, then adds a prefix from the power of
        /// ten of the value; the sign is taken out first and put back at the end.
        /// </summary>
        static void NormalizeUnit(double value, string unit, out double displayValue, out string displayUnit,
            out string numberFormat)
        {
            // The value is scaled as a positive number so the Log10 steps below work, and
            // vorzeichen keeps the sign for the end.
            displayValue = Math.Abs(value);
            double divideValue;
            double vorzeichen = (value < 0) ? -1 : 1;
            double div;
            if (unit.Length > 1)
            {
                var prefix = unit.Substring(0, 1);
                unit = unit.Substring(1, unit.Length - 1);
                switch (prefix)
                {
                    case "m":
                        divideValue = 1000;
                        displayValue = displayValue / divideValue;
                        break;
                    case "µ":
                        divideValue = 1000000;
                        displayValue = displayValue / divideValue;
                        break;
                    case "n":
                        divideValue = 1000000000;
                        displayValue = displayValue / divideValue;
                        break;
                    case "p":
                        divideValue = 1000000000000;
                        displayValue = displayValue / divideValue;
                        break;
                    case "k":
                        divideValue = 1000;
                        displayValue = displayValue * divideValue;
                        break;
                    case "M":
                        divideValue = 1000000;
                        displayValue = displayValue * divideValue;
                        break;
                    case "G":
                        divideValue = 1000000000;
                        displayValue = displayValue * divideValue;
                        break;
                    case "T":
                        divideValue = 1000000000000;
                        displayValue = displayValue * divideValue;
                        break;
                    default:
                        unit = prefix + unit;
                        break;

                }
            }

            // divideValue is reset here, so the conversion to the base unit above and the new
            // prefix below stay separate steps.
            divideValue = 1;
            // Floor of Log10 gives the power of ten: 25000 gives 4.39, so case 4 divides by 1000
            // and adds "k", giving 25 k.
            div = Math.Log10(Math.Abs(displayValue));
            // Zero matches neither branch, so it keeps factor 1 and the base unit.
            if (Math.Abs(displayValue) >= 1)
            {
                // Powers from 16 upward match no case, so the value stays unscaled.
                switch ((int)Math.Floor(div))
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        divideValue = divideValue / 1000;
                        unit = "k" + unit;
                        break;
                    case 5:
                        divideValue = divideValue / 1000;
                        unit = "k" + unit;
                        break;
                    case 6:
                        divideValue = divideValue / 1000;
                        unit = "k" + unit;
                        break;
                    case 7:
                        divideValue = divideValue / 1000000;
                        unit = "M" + unit;
                        break;
                    case 8:
                        divideValue = divideValue / 1000000;
                        unit = "M" + unit;
                        break;
                    case 9:
                        divideValue = divideValue / 1000000;
                        unit = "M" + unit;
                        break;
                    case 10:
                        divideValue = divideValue / 1000000000;
                        unit = "G" + unit;
                        break;
                    case 11:
                        divideValue = divideValue / 1000000000;
                        unit = "G" + unit;
                        break;
                    case 12:
                        divideValue = divideValue / 1000000000;
                        unit = "G" + unit;
                        break;
                    case 13:
                        divideValue = divideValue / 1000000000000;
                        unit = "T" + unit;
                        break;
                    case 14:
                        divideValue = divideValue / 1000000000000;
                        unit = "T" + unit;
                        break;
                    case 15:
                        divideValue = divideValue / 1000000000000;
                        unit = "T" + unit;
                        break;
                }
            }
            else if (Math.Abs(displayValue) > 0)
            {
                // A power of ten below -12 matches no case, so the value keeps the base unit.
                switch ((int)Math.Floor(div))
                {
                    // Exponents -1 to -3 give milli, so 0.05 becomes 50 m; exponents -4 to -6 give
                    // micro, so 0.0005 becomes 500 µ, not 0.5 m.
                    case (-1):
                        divideValue *= 1000;
                        unit = "m" + unit;
                        break;
                    case (-2):
                        divideValue *= 1000;
                        unit = "m" + unit;
                        break;
                    case (-3):
                        divideValue *= 1000;
                        unit = "m" + unit;
                        break;
                    case (-4):
                        divideValue *= 1000000;
                        unit = "µ" + unit;
                        break;
                    case (-5):
                        divideValue *= 1000000;
                        unit = "µ" + unit;
                        break;
                    case (-6):
                        divideValue *= 1000000;
                        unit = "µ" + unit;
                        break;
                    case (-7):
                        divideValue *= 1000000000;
                        unit = "n" + unit;
                        break;
                    case (-8):
                        divideValue *= 1000000000;
                        unit = "n" + unit;
                        break;
                    case (-9):
                        divideValue *= 1000000000;
                        unit = "n" + unit;
                        break;
                    case (-10):
                        divideValue *= 1000000000000;
                        unit = "p" + unit;
                        break;
                    case (-11):
                        divideValue *= 1000000000000;
                        unit = "p" + unit;
                        break;
                    case (-12):
                        divideValue *= 1000000000000;
                        unit = "p" + unit;
                        break;
                }
            }
            // divideValue holds the scaling factor (for example 0.001 for kilo), and vorzeichen
            // puts back the sign of the original value.
            displayValue = displayValue * (divideValue * vorzeichen);
            displayUnit = unit;

            //Anzahl Nachkommastellen festlegen
            div = Math.Abs(Math.Log10(Math.Abs(displayValue)));
            // The decimal count comes from the exponent of the scaled value: 25 gives exponent 1
            // and "0.00", 500 gives 2 and "0.0", and an exponent of 3 or more, such as an unscaled
            // 10^16, gives "0".
            switch ((int)Math.Floor(div))
            {
                case 0:
                    numberFormat = "0.000";
                    break;
                case 1:
                    numberFormat = "0.00";
                    break;
                case 2:
                    numberFormat = "0.0";
                    break;
                default:
                    numberFormat = "0";
                    break;
            }
        }

        private static String FormatValueToXDiv10(double val, string unit)
        {
            return (val / 10).ToString("0.0") + " " + unit;
        }

        /// <summary>
        /// Only the first character of a unit with two or more characters is tested as a prefix; a
        /// single-character unit such as "m" is kept as it is, not treated as milli.
        /// </summary>
        private static void NormalizeValuesWithSI_Prefixes(double value, string unit, out double displayValue, out string displayUnit)
        {
            displayValue = value;
            if (unit.Length > 1)
            {
                var strPrefix = unit.Substring(0, 1);
                unit = unit.Substring(1, unit.Length - 1);

                // An unknown first letter, as in "VA", is put back by the default case, so both
                // the value and the unit stay unchanged. A known one converts to the base unit:
                // 2.5 "kW" becomes 2500 "W".
                switch (strPrefix)
                {
                    case "m":
                        displayValue = displayValue / 1000; // Milli
                        break;
                    case "µ":
                        displayValue = displayValue / 1000000; // Mikro
                        break;
                    case "n":
                        displayValue = displayValue / 1000000000; // Nano
                        break;
                    case "p":
                        displayValue = displayValue / 1000000000000;// Pico
                        break;
                    case "k":
                        displayValue = displayValue * (1.0 * 1000); // Kilo
                        break;
                    case "M":
                        displayValue = displayValue * (1.0 * 1000000); // Mega
                        break;
                    case "G":
                        displayValue = displayValue * (1.0 * 1000000000); // Giga
                        break;
                    case "T":
                        displayValue = displayValue * (1.0 * 1000000000000);// Tera
                        break;
                    default:
                        unit = strPrefix + unit;
                        break;
                }
            }

            displayUnit = unit;
        }

        private String FormatValueToTimePeriod(UInt32 value)
        {
            // The cast to int overflows for values above Int32.MaxValue; a negative number of
            // seconds then makes every part 0 or negative, and an empty string is returned.
            System.TimeSpan time = new System.TimeSpan(0, 0, (int)value);
            var result = "";

            //Tage
            if ((UInt32)time.TotalDays > 0)
            {
                result = String.Format(Siemens.Automation.PMC.Properties.Resource.Days, time.Days);
            }

            //Stunden
            if (time.Hours > 0)
            {
                if (!String.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += String.Format(Siemens.Automation.PMC.Properties.Resource.Hours, time.Hours);
            }

            //Minuten
            if (time.Minutes > 0)
            {
                if (!String.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += String.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, time.Minutes);
            }

            //Sekunden
            if (time.Seconds > 0)
            {
                if (!String.IsNullOrEmpty(result))
                {
                    result += " ";
                }
                result += String.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, time.Seconds);
            }
            return result;
        }

        private String FormatValueToDDHHMMSS(Int32 value)
        {
            System.TimeSpan time = new System.TimeSpan(0, 0, (int)value);

            // As soon as there is at least one day, all four parts are shown, even those that are
            // zero.
            if ((UInt32)time.TotalDays > 0)
            {
                return String.Format(Siemens.Automation.PMC.Properties.Resource.Days, time.Days) + " " + String.Format(Siemens.Automation.PMC.Properties.Resource.Hours, time.Hours) + " " + String.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, time.Minutes) + " " + String.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, time.Seconds);
            }
            if (time.Hours > 0)
            {
                return String.Format(Siemens.Automation.PMC.Properties.Resource.Hours, time.Hours) + " " + String.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, time.Minutes) + " " + String.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, time.Seconds);
            }
            if (time.Minutes > 0)
            {
                return String.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, time.Minutes) + " " + String.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, time.Seconds);
            }

            return String.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, time.Seconds);
        }

        private String FormatValueTo_1_650(double value, string unit)
        {
            return (value / 650).ToString("0.00") + " " + unit;
        }

        private String FormatValueToHHMMSS(double value)
        {
            // The cast cuts off any fraction, and a value of one day or more gives more than 24
            // hours: 90061 gives "25:01:01".
            var totalSeconds = (UInt32)value; 

            UInt32 hours = totalSeconds / 3600;
            UInt32 rest = (UInt32)(totalSeconds - (hours * 3600));
            UInt32 minutes = rest / 60;
            UInt32 seconds = (UInt32)(rest - minutes * 60);

            return hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }

        private static String FormatValueToHHMMSSXXX(double value)
        {
            // Rounding to milliseconds happens before the split into hours, minutes and seconds,
            // so a carry can reach the seconds. Hours are not wrapped at 24: for example 3723.4567
            // becomes 3723457 ms, which gives "01:02:03.457".
            var totalMilliseconds = (ulong)Math.Round(value * 1000);
            var totalSeconds = (uint)(totalMilliseconds / 1000);

            var hours = totalSeconds / 3600;
            var rest = totalSeconds - (hours * 3600);
            var minutes = rest / 60;
            var seconds = rest - minutes * 60;
            // The value is rounded to milliseconds first; for example 1.9996 is shown
            // as "00:00:02.000".
            var milliseconds = (uint)(totalMilliseconds % 1000);

            return hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00") + "." + milliseconds.ToString("000");
        }

        /// <summary>
        /// Rounds to the nearest 10 and divides by 1000: 12345 becomes 1235, which is then shown as
        /// "12.35 k".
        /// </summary>
        public static String FormatValueToK(double value, string unit, String unScaledNumberFormat = "0.00")
        {
            value = value / 10;
            // Math.Round rounds halves to even, so 12355 and 12365 both become 1236 here; that is,
            // "12.36" with the kilo prefix.
            value = Math.Round(value);
            value = value / 100;
            // A unit that already starts with "k" is kept as it is, so 1500 with "kWh" gives "1.50
            // kWh".
            return value.ToString(unScaledNumberFormat) + " " + (unit.StartsWith("k") ? unit : "k" + unit);
        }

        private static String UtcToLocal(string separator, DateTime lastTimestamp)
        {
            // The timestamp is written as it is in the general "G" format of the current culture;
            // no time-zone conversion takes place.
            return separator + lastTimestamp.ToString("G");
        }

        /// <summary>
        /// Swaps the two 16-bit halves of a 4-byte value and keeps the byte order inside each half:
        /// bytes 0,1,2,3 become 2,3,0,1. The input needs at least 4 bytes, and only the first 4 are
        /// used.
        /// </summary>
        public static byte[] GetSwappedRegisters(byte[] content)
        {
            // A new array is returned and content itself is not changed. For example, bytes 0x11,
            // 0x22, 0x33, 0x44 come back as 0x33, 0x44, 0x11, 0x22.
            return new[]
            {
                content[2],
                content[3],
                content[0],
                content[1]
            };
        }
    }
}
