/*
 * Metric unit prefixes ordered from yotta down to yocto, with none at zero as the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum QuantityPrefixEnum
	{
		none,
		yotta,
		zetta,
		exa,
		peta,
		tera,
		giga,
		mega,
		kilo,
		hecto,
		deka,
		deci,
		centi,
		milli,
		micro,
		nano,
		pico,
		femto,
		atto,
		zepto,
		yocto
	}
}
