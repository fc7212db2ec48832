/*
 * Try-pattern parser that returns a bool result and hands back the parsed value as an object.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport.ValueParsers
{
    public interface IValueParser
    {
        bool TryParseValue(string valueToParse, out object parsedValue);
    }
}
