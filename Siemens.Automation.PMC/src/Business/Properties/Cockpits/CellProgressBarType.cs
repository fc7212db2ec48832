/*
 * Progress bar cell kinds; Seconds is the only member.
 */
namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
	public enum CellProgressBarType
	{
		Seconds,
	}
}
