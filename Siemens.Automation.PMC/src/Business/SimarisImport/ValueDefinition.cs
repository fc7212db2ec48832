/*
 * Binds one parameter name to an XPath evaluated relative to a device element, plus the parser for
 * the selected text. A null parser becomes a StringValueParser. All three properties are fixed at
 * construction.
 */
using Siemens.Automation.PMC.Business.SimarisImport.ValueParsers;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal class ValueDefinition
    {
        public IValueParser ValueParser { get; private set; }

        public SimarisParameterNames Parameter { get; private set; }

        public string Path { get; private set; }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueDefinition(SimarisParameterNames simarisParameter, string path, IValueParser valueParser = null)
        {
            ValueParser = valueParser ?? new StringValueParser();
            Parameter = simarisParameter;
            Path = path;
        }
    }
}
