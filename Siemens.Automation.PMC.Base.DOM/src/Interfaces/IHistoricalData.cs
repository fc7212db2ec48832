using System;

using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Read access to archived measurements, switch states and messages within a time range.
    /// </summary>
    public interface IHistoricalData
    {
		/// <summary>
		/// Returns a list of MedianMeasurements
		/// </summary>
		/// <param name="measuringPointID">The associated measuring point ID</param>
		/// <param name="measurementType">The type of the measurement</param>
		/// <param name="tr">The lower and upper limits according to which the data search should be limited.</param>
		/// <param name="includeBorderValues">controls inclusion of borders.Intention was here to define whether upper and 
		/// lower borders should be included in result set. However the current algoritm hardcodes border values here.</param>
		/// <returns>An array of MedianMeasurements. Array maybe empty if no data found or if any error occured.</returns>
		/// <remarks>LowerBorder is included into result set.UpperBorder is excluded from result set.
		/// This complies to the same method at modulRTDB. If one wants connstec one should simply 
		/// set lowerBorder+1</remarks>
		MedianMeasurement[] GetMedianMeasurements ( int measuringPointID, MeasurementTypeEnum measurementType, TimeRange tr, bool includeBorderValues );

		/// <summary>
		/// Returns a list of SwitchStates
		/// </summary>
		/// <param name="entityID">The associated entity ID</param>
		/// <param name="tr">The lower and upper limits according to which the data search should be limited.</param>
		/// <param name="includeBorderValues">controls inclusion of borders.Intention was here to define whether upper and 
		/// lower borders should be included in result set. However the current algoritm hardcodes border values here.</param>
		/// <returns>An array of SwitchStates. Array maybe empty if no data found or if any error occured.</returns>
		/// <remarks>LowerBorder is included into result set.UpperBorder is excluded from result set.
		/// This complies to the same method at modulRTDB. If one wants connstec one should simply 
		/// set lowerBorder+1</remarks>
		SwitchState[] GetSwitchStates(int entityID, TimeRange tr, bool includeBorderValues );

		/// <summary>
		/// Returns a list of MessageRuntimes
		/// </summary>
		/// <param name="entityID">The associated entity ID</param>
		/// <param name="tr">The lower and upper limits according to which the data search should be limited.</param>
		/// <param name="maxRows">The maximum number of rows returned</param>
		/// <returns>An array of Messageruntimes. Array maybe empty if no data found or if any error occured.</returns>
		MessageRuntime[] GetMessages ( int  entityID, TimeRange tr, uint maxRows);

		/// <summary>
		/// Return the number of MessageRuntimes
		/// </summary>
		/// <param name="entityID">The associated entity ID</param>
		/// <param name="tr">The lower and upper limits according to which the data search should be limited.</param>
		/// <returns>Returns the rowcount.</returns>
		int GetMessagesCount ( int  entityID, TimeRange tr );
	}
}
