namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum StandardUnitEnum
	{
		/// <summary>
		/// Undefined 0 means no unit chosen. Unitless 1 is a real dimensionless unit.
		/// </summary>
		Undefined = 0,
		Unitless = 1,
		V   = 2,
		A   = 3,
		W   = 4,    // Watt = P
		VA  = 5,    // Volt Amper = Scheinleistung
		var = 6,    // Blindleistung
		Wh  = 7,    // Arbeit
		varh = 8,   // Elektromagnetische Energie
		Hz  = 9,
		Counter = 10
	}
}
