/*
 * Maps exactly two configured strings to true and false, using exact, case-sensitive string
 * equality; if both are equal, the true value wins.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.SimarisImport.ValueParsers
{
  class BooleanParser : IValueParser
  {
    public BooleanParser(string trueValue, string falseValue)
    {
      m_TrueValue = trueValue;
      m_FalseValue = falseValue;
    }

    public bool TryParseValue(string valueToParse, out object parsedValue)
    {
      if (valueToParse == m_TrueValue)
      {
        parsedValue = true;
        return true;
      }
      else if (valueToParse == m_FalseValue)
      {
        parsedValue = false;
        return true;
      }

      // Any other string fails with parsedValue false, so only the return value separates a real
      // false from a rejection.
      parsedValue = false;
      return false;
    }

    private readonly string m_TrueValue;
    private readonly string m_FalseValue;
  }
}
