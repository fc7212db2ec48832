/*
 * Slots a measuring point value can occupy; None, at zero, is the default, and power-factor, power
 * and energy entries follow the others.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum MeasuringPointSlotEnum
	{
		None,
		V1,
		V2,
		V3,
		I1,
		I2,
		I3,
		IN,
		PowerFactor1,
		PowerFactor2,
		PowerFactor3,
		PowerFactor,
		ActivePower,
		ReactivePower,
		ApparentPower,
		ActiveEnergy,
		ReactiveEnergy
	}
}
