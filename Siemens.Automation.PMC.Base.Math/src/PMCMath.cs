namespace Siemens.Automation.PMC.Base.Math {
    using System;
    using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

    /// <summary>
    /// Defines some math operations which are not buildin .Net.
    /// </summary>
    public static class PMCMath {

        /// <summary>
        /// Calculates the cotangent of the defined value.
        /// 
        /// cot(234) = 1/tan(234)
        /// </summary>
        /// <param name="value">Value in rad.</param>
        /// <returns>Cotangent of value.</returns>
        public static double Cot(double value) {
            // At tan(x) == 0, for example x = 0, this gives positive or negative infinity instead
            // of throwing.
            return 1.0/System.Math.Tan(value);
        }

        /// <summary>
        /// Converts radians to degrees.
        /// </summary>
        /// <param name="value">Value in rad.</param>
        /// <returns>Value in °.</returns>
        public static double Degrees(double value) {
            return value * 180.0 / System.Math.PI;
        }

        /// <summary>
        /// Converts degrees to radians.
        /// </summary>
        /// <param name="value">Value in °.</param>
        /// <returns>Value in rad.</returns>
        public static double Radians(double value) {
            return value * System.Math.PI / 180.0;
        }

        /// <summary>
        /// Calculates an estimation of the next value by using the distance of latst and next to last value within the
        /// defined timespan.
        /// 
        /// Approach:
        /// Calculate the value X for the next timestep estimation by 
		/// (last_value - next_to_last_value) / (last_value_ts - next_to_last_ts) = (next_estimation_value - last_value) / 
		/// (next_estimation_ts - last_value_ts)
		/// reorder
		/// next_estimation_value = (last_value - next_to_last_value) * (next_estimation_ts - last_value_ts) / (last_value_ts - next_to_last_ts) + last_value
        /// </summary>
        /// <param name="lastValue">The last known value.</param>
        /// <param name="lastDateTime">The last known timestamp.</param>
        /// <param name="nextToLastValue">The next to last known value.</param>
        /// <param name="nextToLastDateTime">The next to last known timestamp.</param>
        /// <param name="nextEstimateDateTime">The next point in time for which the value has to be estimated.</param>
        /// <param name="overflow">Sets the overflow of the value which is only used for counters > 0 to automatically detect overflows.</param>
        /// <returns>Estimated value for the next defined timestamp.</returns>
        public static double EstimateNextValue(double lastValue, DateTime lastDateTime, double nextToLastValue, 
                DateTime nextToLastDateTime, DateTime nextEstimateDateTime, double overflow) {
            double result = Double.NaN;

            // Time order must be nextToLast <= last <= nextEstimate; equal timestamps are allowed.
            if (lastDateTime < nextToLastDateTime) {
                throw new ArgumentException("last DateTime must be greater then next to last lastDateTime");
            } else if (nextEstimateDateTime < nextToLastDateTime || nextEstimateDateTime < lastDateTime) {
                throw new ArgumentException("next estimate datetime must be in the future");
            }

            // A drop is treated as a counter wrap. Example: overflow 1000, values 990 then 10,
            // distance -980 + 1000 = 20. With overflow 0 a drop stays negative and extrapolates
            // downward.
            double valueDistance = lastValue - nextToLastValue;
            if (valueDistance < 0) {                                                // if last value is smaller then next to last
                // check if there was an overflow
                // normally the valueDistance will be negative and the nextEstimantedValue
                // will be smaller then the lastValue. For situations, when the lastvalue 
                // has an overflow ore was set to 0 intentionally the overflow is used.
                // in these cases the valueDistance is the sum of overflow and the name lastValue ...
                valueDistance = overflow + valueDistance;
            }

            // if two values are equal then the estimation is the same value for the future
            // but in the division through zero the result would be NaN
            // fix this by increasing the time of one value for one second
            if (lastDateTime.Equals(nextToLastDateTime)) {
                lastDateTime = lastDateTime.AddSeconds(1.0);
            }
            TimeSpan lastRange = lastDateTime.Subtract(nextToLastDateTime);
            TimeSpan nextRange = nextEstimateDateTime.Subtract(lastDateTime);

            // use doubles for ticks to avoid ArithmanticOverflow issues
            result = valueDistance * Convert.ToDouble(nextRange.Ticks) / Convert.ToDouble(lastRange.Ticks);
            result += lastValue;
            return result;
        }

    }
}
