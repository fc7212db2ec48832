namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
    public enum UnitTypeEnum
    {
		/// <summary>
		/// Capacity is 0 and Undefined is last, so Undefined is not the default.
		/// </summary>
		Capacity, //Kapazität C=Q/U = As/V 
		Work, //Arbeit   1 Ws=1 J.
		Undefined ,
		CounterUnitType
    }
}
