/*
 * Product type identifiers numbered from zero, with SPControl as the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ProductTypeEnum
	{
		SPControl,
		SPConfig,
		eProductTypeSinamicsMotor,
		Sentron,
		Simatic,
		PAC3200,
	}
}
