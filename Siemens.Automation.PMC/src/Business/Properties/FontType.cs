/*
 * Font styles, numbered 0 to 5 in declaration order.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
	public enum FontType
	{
		Scale, NoScale, Header, HeaderLeftAlign, Value, Formated
	}
}
