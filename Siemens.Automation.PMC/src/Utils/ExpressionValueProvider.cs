/*
 * Fixed name-to-number table for the evaluator, filled by chained calls such as Add("a",
 * 1).Add("b", 2); a duplicate name throws on Add and an unknown name throws KeyNotFoundException
 * on lookup.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    public class ExpressionValueProvider : IExpressionValueProvider
    {
        private readonly Dictionary<string, double> m_Mapping = new Dictionary<string, double>();

        public ExpressionValueProvider Add(string name, double value)
        {
            m_Mapping.Add(name, value);
            return this;
        }

        double IExpressionValueProvider.GetValue(string name)
        {
            return m_Mapping[name];
        }
    }
}
