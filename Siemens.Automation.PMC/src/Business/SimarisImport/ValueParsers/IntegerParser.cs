/*
 * Accepts an unsigned integer only when the text equals the invariant "N0" formatting of its
 * value, so thousands must be grouped with commas.
 */
using System.Globalization;

namespace Siemens.Automation.PMC.Business.SimarisImport.ValueParsers
{
  class IntegerParser : IValueParser
  {
    public bool TryParseValue(string valueToParse, out object parsedValue)
    {
      parsedValue = 0u;
      uint uintValue;
      //Making sure the parsing is restricted and different from xsd:unsignedInt.
      if (!uint.TryParse(valueToParse,
                         NumberStyles.Any,
                         CultureInfo.InvariantCulture,
                         out uintValue) ||
          uintValue.ToString("N0", CultureInfo.InvariantCulture) != valueToParse)
      {
        // For example "1,234" and "12" pass, while "1234", "012" and "+5" fail and leave
        // parsedValue as 0u.
        return false;
      }

      parsedValue = (uint) uintValue;
      return true;
    }
  }
}
