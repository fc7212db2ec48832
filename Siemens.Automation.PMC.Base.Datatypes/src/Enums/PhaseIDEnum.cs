namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum PhaseIDEnum
	{
		/// <summary>
		/// IEC is 0, so it is the labelling used when none is set.
		/// </summary>
		IEC, // V1, V2, V3, VN
		NAFTA, // VA, VB, VC, VN
		General,
	}
}
