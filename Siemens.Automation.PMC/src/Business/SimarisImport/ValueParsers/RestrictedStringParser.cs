/*
 * Accepts only strings exactly and case-sensitively equal to one of the constructor values; a miss
 * returns false with parsedValue "".
 */
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Business.SimarisImport.ValueParsers
{
  class RestrictedStringParser : IValueParser
  {
    public RestrictedStringParser(params string[] values)
    {
      m_Values = values;
    }

    public bool TryParseValue(string valueToParse, out object parsedValue)
    {
      parsedValue = "";
      if (m_Values.Contains(valueToParse))
      {
        parsedValue = valueToParse;
        return true;
      }
      return false;
    }

    private string[] m_Values;
  }
}
