// Stands in for DevExpress's filter criteria evaluator (DevExpress.Data.Filtering.Helpers.ExpressionEvaluator): evaluates
// the simple criteria the program uses, "[Property] = 'value'" or "[Property] <> 'value'" terms joined by And / Or, and
// comparisons of a property with a date (#yyyy-MM-dd HH:mm:ss.fff#) or a number ("[DateTime] >= #...#").
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public class ExpressionEvaluator
    {
        private static readonly Regex s_Term = new Regex(@"^\[(\w+)\]\s*(=|<>|!=)\s*'((?:[^']|'')*)'$");
        private static readonly Regex s_Comparison = new Regex(@"^\[(\w+)\]\s*(>=|<=|>|<)\s*(#[^#]*#|[-+\d.]+)$");
        private readonly PropertyDescriptorCollection m_Properties;
        private readonly string m_Criteria;
        private readonly bool m_CaseSensitive;

        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria, bool caseSensitive)
        {
            m_Properties = properties;
            m_Criteria = CriteriaOperator.ToString(criteria);
            m_CaseSensitive = caseSensitive;
        }

        /// <summary>
        /// And binds before Or; an empty criteria is true.
        /// </summary>
        public object Evaluate(object item)
        {
            if (string.IsNullOrWhiteSpace(m_Criteria))
            {
                return true;
            }

            return Regex.Split(m_Criteria, @"\s+Or\s+", RegexOptions.IgnoreCase)
                .Any(orPart => Regex.Split(orPart, @"\s+And\s+", RegexOptions.IgnoreCase).All(term => EvaluateTerm(term, item)));
        }

        private bool EvaluateTerm(string term, object item)
        {
            Match match = s_Term.Match(term.Trim().TrimStart('(').TrimEnd(')').Trim());
            Match comparison = s_Comparison.Match(term.Trim().TrimStart('(').TrimEnd(')').Trim());
            if (comparison.Success)
            {
                object actual = m_Properties.Find(comparison.Groups[1].Value, !m_CaseSensitive)?.GetValue(item);
                string operand = comparison.Groups[3].Value;
                if (actual == null)
                {
                    return false;
                }
                int order = actual is DateTime date
                    ? date.CompareTo(DateTime.Parse(operand.Trim('#'), CultureInfo.InvariantCulture))
                    : Convert.ToDouble(actual, CultureInfo.InvariantCulture).CompareTo(double.Parse(operand, CultureInfo.InvariantCulture));
                switch (comparison.Groups[2].Value)
                {
                    case ">=": return order >= 0;
                    case "<=": return order <= 0;
                    case ">": return order > 0;
                    default: return order < 0;
                }
            }
            if (!match.Success)
            {
                throw new NotSupportedException("Unsupported criteria: " + term);
            }

            PropertyDescriptor descriptor = m_Properties.Find(match.Groups[1].Value, !m_CaseSensitive);
            string value = descriptor == null ? null : Convert.ToString(descriptor.GetValue(item), CultureInfo.InvariantCulture);
            bool isEqual = string.Equals(value, match.Groups[3].Value.Replace("''", "'"), m_CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            return match.Groups[2].Value == "=" ? isEqual : !isEqual;
        }
    }
}
