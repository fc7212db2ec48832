using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	public class QuantityPrefixHelper {
		/// <summary>
		/// Filled only in the static constructor and only read afterwards; each prefix appears
		/// once, because Dictionary.Add throws on a duplicate key.
		/// </summary>
		static readonly IDictionary<QuantityPrefixEnum, double> prefixes;

		/// <summary>
		/// Factors are powers of ten, e.g. mega gives 1e6 and milli gives 1e-3.
		/// </summary>
		static QuantityPrefixHelper() {
			prefixes = new Dictionary<QuantityPrefixEnum, double>();
            prefixes.Add(QuantityPrefixEnum.none, 1.0);
			prefixes.Add(QuantityPrefixEnum.yotta, 1e24);
			prefixes.Add(QuantityPrefixEnum.zetta, 1e21);
			prefixes.Add(QuantityPrefixEnum.exa, 1e18);
			prefixes.Add(QuantityPrefixEnum.peta, 1e15);
			prefixes.Add(QuantityPrefixEnum.tera, 1e12);
			prefixes.Add(QuantityPrefixEnum.giga, 1e9);
			prefixes.Add(QuantityPrefixEnum.mega, 1e6);
			prefixes.Add(QuantityPrefixEnum.kilo, 1e3);
			prefixes.Add(QuantityPrefixEnum.hecto, 1e2);
			prefixes.Add(QuantityPrefixEnum.deka, 1e1);
			prefixes.Add(QuantityPrefixEnum.deci, 1e-1);
			prefixes.Add(QuantityPrefixEnum.centi, 1e-2);
			prefixes.Add(QuantityPrefixEnum.milli, 1e-3);
			prefixes.Add(QuantityPrefixEnum.micro, 1e-6);
			prefixes.Add(QuantityPrefixEnum.nano, 1e-9);
			prefixes.Add(QuantityPrefixEnum.pico, 1e-12);
			prefixes.Add(QuantityPrefixEnum.femto, 1e-15);
			prefixes.Add(QuantityPrefixEnum.atto, 1e-18);
			prefixes.Add(QuantityPrefixEnum.zepto, 1e-21);
			prefixes.Add(QuantityPrefixEnum.yocto, 1e-24);
		}

		/// <summary>Converts the given prefix to a double.</summary>
		public static double ToDouble(QuantityPrefixEnum prefix) {
			return prefixes[prefix];
		}
		
	}
}
