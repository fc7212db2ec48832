/*
 * Accepts every input, returning the string unchanged, even null or empty.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport.ValueParsers
{
  class StringValueParser : IValueParser
  {
    public bool TryParseValue(string valueToParse, out object parsedValue)
    {
      parsedValue = valueToParse;
      return true;
    }
  }
}
