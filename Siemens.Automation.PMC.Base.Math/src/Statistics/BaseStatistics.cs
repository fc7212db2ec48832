using System;
using Siemens.Automation.PMC.Base.Datatypes.Math;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Math.Statistics {

    /// <summary>
    /// Provides some basic statistical smoothing operations.
    /// 
    /// In Statistics we make a difference between
    /// 
    /// 1) a typed value (value, timestart, timestop) ('getypter Messwert mit Start- und Endzeitpunkt')
    /// 2) a current value (value, timestop) ('aktueller Messwert mit Endzeitpunkt')
    /// 3) a typed history values ( n*(value, timestart, timestop) ) ('getypter Archivmesswert mit Zw.werten')
    /// 4) a current history values ( n*(value, timestop) ) ('aktueller Archivmesswert mit Zw.werten')
    /// 5) a typed process value ( value ) ('getypter Prozesswert')
    /// 6) a list of typed process values ('getypter Prozesswertliste')
    /// 7) a list of current process values ('aktuelle Prozesswertliste')
    /// 8) a typed statistics ('getypter Statistikwert')
    /// 9) a list of typed results of statistic steps ('getypter Statistikwertliste')
    /// 
    /// 
    /// </summary>
    public class BaseStatistics {

        /// <summary>
        /// Private because of static class
        /// </summary>
        private BaseStatistics() {}

        /// <summary>
        /// Calculates the mean value of the defined values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The mean value. Double.NaN if no values are available.</returns>
        public static double CalcMean(IValue[] values) {
            // A null array throws here; only an empty array gets NaN.
            if (values.Length == 0) {
                return Double.NaN;
            }

            double sum = 0.0;
            foreach (IValue value in values) {
                // NaN elements make the sum and the mean NaN.
                sum += value.Value;
            }

            return sum / values.Length;
        }

        /// <summary>
        /// Calculates the maximum of the defined values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The maximum of the defined values. Double.NaN if no values are available.</returns>
        public static double CalcMax(IValue[] values) {
            if (values.Length == 0) {
                return Double.NaN;
            }

            // Starting at MinValue means a list holding only NaN or negative infinity returns
            // MinValue, because those never compare greater.
            double max = Double.MinValue;
            foreach (IValue value in values) {
                if (value.Value > max) {
                    max = value.Value;
                }
            }

            return max;
        }

        /// <summary>
        /// Calculates the minimum of the defined values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The minimum of the defined values. Double.NaN if no values are available.</returns>
        public static double CalcMin(IValue[] values) {
            if (values.Length == 0) {
                return Double.NaN;
            }

            // By the same rule, NaN or positive infinity alone returns MaxValue.
            double min = Double.MaxValue;
            foreach (IValue value in values) {
                if (value.Value < min) {
                    min = value.Value;
                }
            }

            return min;
        }

        /// <summary>
        /// Calculates several statistics and make the values accessible by a simple object including
        /// mean, max, min, sum, divsum and uint64 for count values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="divider">The divider.</param>
        /// <returns>An object which holds the values.</returns>
        public static BaseStatisticsValues CalcStatistics(IValue[] values, double divider) {
            // init default values
            if (values.Length == 0) {
                // The false flag marks the result as holding no data; no NaN values are computed
                // for this case.
                return new BaseStatisticsValues(false);
            }

            double min = Double.MaxValue;
            double max = Double.MinValue;
            double sum = 0.0;

            // iterate through values
            foreach (IValue iVal in values) {
                double val = iVal.Value;

                if (val < min) {
                    min = val;
                }

                if (val > max) {
                    max = val;
                }

                sum += val;              
            }
            // Count held as double so the mean divides in floating point; example: sum 10, count
            // 4, mean 2.5.
            double l = values.Length;
            return new BaseStatisticsValues(sum / l, min, max, sum, divider * sum, l);
        }
    }
}
