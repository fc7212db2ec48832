/*
 * Holds the voltage part of one measurement history entry: the phase and value of the minimum and
 * of the maximum. FromCompound fills it from a compound's active elements matched by name, and
 * GetValueForCompoundElement turns the same element names back into formatted text.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
	public class MeasureHistoryVoltage: IGetValueForCompoundElement
	{
		public MeasureHistoryVoltagePhase PhaseMinValue { get; set; }
		public double? MinValue { get; set; }

		public MeasureHistoryVoltagePhase PhaseMaxValue { get; set; }
		public double? MaxValue { get; set; }

		public static MeasureHistoryVoltage FromCompound( ICompound voltageCompound )
		{
			var result = new MeasureHistoryVoltage();

			// Only active elements are read; names matching no case are ignored and leave their
			// properties at defaults.
			foreach ( var compoundElement in voltageCompound.GetActiveCompoundElements() ) {
				switch ( compoundElement.Name ) {
					case "MeasuringHist/Voltage/PhaseMinValue":
						// The raw element value is read as an unsigned 16-bit number and cast to
						// the phase enum.
						result.PhaseMinValue = ( MeasureHistoryVoltagePhase ) compoundElement.Value.ToUShort();
						break;
					case "MeasuringHist/Voltage/MinValue":
						// An unavailable minimum leaves MinValue null, which the exporter writes
						// as the NotAvailable text.
						if ( !MeasureHistoryValueAvailabilityChecker.IsMeasureAvialable( compoundElement ) ) {
							break;
						}

						// The raw value is scaled by the element's Scale factor before being
						// stored.
						result.MinValue = compoundElement.Value.ToFloatScaled( compoundElement.Scale );
						break;
					case "MeasuringHist/Voltage/PhaseMaxValue":
						result.PhaseMaxValue = ( MeasureHistoryVoltagePhase ) compoundElement.Value.ToUShort();
						break;
					case "MeasuringHist/Voltage/MaxValue":
						if ( MeasureHistoryValueAvailabilityChecker.IsMeasureAvialable( compoundElement ) ) {
							result.MaxValue = compoundElement.Value.ToFloatScaled( compoundElement.Scale );
						}

						break;
				}
			}

			return result;
		}

		public string GetValueForCompoundElement( ICompoundElement ce )
		{
			// Element names matching no case return null.
			string value = null;
			switch ( ce.Name ) {
				case "MeasuringHist/Voltage/PhaseMinValue":
					// The phase enum is cast to double for the formatter, and the element must be
					// an IChannel or the cast throws InvalidCastException.
					value = MeasureHistoryValueFormatter.ToValue( ( double ) this.PhaseMinValue, ( IChannel ) ce );
					break;
				case "MeasuringHist/Voltage/MinValue":
					value = MeasureHistoryValueFormatter.ToValue( this.MinValue, ( IChannel ) ce );
					break;
				case "MeasuringHist/Voltage/PhaseMaxValue":
					value = MeasureHistoryValueFormatter.ToValue( ( double ) this.PhaseMaxValue, ( IChannel ) ce );
					break;
				case "MeasuringHist/Voltage/MaxValue":
					value = MeasureHistoryValueFormatter.ToValue( this.MaxValue, ( IChannel ) ce );
					break;
			}

			return value;
		}
	}
}
