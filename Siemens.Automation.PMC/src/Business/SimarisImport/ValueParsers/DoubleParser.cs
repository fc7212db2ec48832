/*
 * Accepts text only if it parses under invariant culture and appears inside the value formatted
 * with five decimals, which rules out exponents, grouping and extra digits.
 */
using System;
using System.Globalization;

namespace Siemens.Automation.PMC.Business.SimarisImport.ValueParsers
{
  class DoubleParser : IValueParser
  {
    public bool TryParseValue(string valueToParse, out object parsedValue)
    {
      parsedValue = 0.0;
      double doubleValue;
      //Making sure the parsing is restricted and different from xsd:decimal.
      if (!double.TryParse(valueToParse, 
                           NumberStyles.Any,
                           CultureInfo.InvariantCulture,
                           out doubleValue) ||
          !doubleValue.ToString("F5", CultureInfo.InvariantCulture).Contains(valueToParse))
      {
        // For example "1.5" passes because 1.5 formats as "1.50000", while "1e3" and "1.500001"
        // fail.
        return false;
      }

      parsedValue = doubleValue;
      return true;
    }
  }
}
