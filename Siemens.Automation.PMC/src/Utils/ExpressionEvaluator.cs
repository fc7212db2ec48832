/*
 * Evaluates formula strings by rewriting them into XPath 1.0 and running them on a one-element XML
 * document. The overload with a value provider substitutes identifiers with numbers, then calls
 * the string overload. That overload handles leading min, max and if forms itself, recursing into
 * their parts, and passes everything else to XPath's number().
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.XPath;

namespace Siemens.Automation.PMC.Utils
{
    public static partial class ExpressionEvaluator
    {
        public static double Evaluate(string expression, IExpressionValueProvider valueProvider)
        {
            var xpathExpression = expression;
            // The pattern needs at least two characters, so single-letter names are not matched
            // and stay in the text; ':' is allowed so prefixed names such as "fn:round" match as
            // one name.
            var regexVariable = new Regex("[a-zA-Z_][a-zA-Z_:0-9]+");
            foreach (Match match in regexVariable.Matches(expression))
            {
                if (!match.Value.StartsWith("fn:"))
                {
                    var value = valueProvider.GetValue(match.Value);
                    // Invariant culture keeps '.' as the decimal point that XPath expects; only
                    // whole names are replaced, never text inside longer names.
                    xpathExpression = Regex.Replace(xpathExpression, @"(?<![a-zA-Z_:0-9])" + Regex.Escape(match.Value) + @"(?![a-zA-Z_:0-9])", value.ToString(CultureInfo.InvariantCulture).Replace("$", "$$"));
                }
            }
            // After substitution, dropping the prefix leaves plain XPath functions, e.g.
            // "fn:round(speed)" with speed 1.5 becomes "round(1.5)".
            xpathExpression = xpathExpression.Replace("fn:", "");
            return Evaluate(xpathExpression);
        }

        public static double Evaluate(string expression)
        {
            if (expression.TrimStart().StartsWith("min"))
            {
                // Only a leading keyword is recognised; the +4 skips "min(" (and +3 skips "if("),
                // so "min(a,b)" hands "a,b)" to GetOneSide with the closing parenthesis still
                // attached.
                return GetOneSide(expression.Substring(expression.IndexOf("min") + 4), Math.Min);
            }
            if (expression.TrimStart().StartsWith("max"))
            {
                return GetOneSide(expression.Substring(expression.IndexOf("max") + 4), Math.Max);
            }
            if (expression.TrimStart().StartsWith("if"))
            {
                return GetIf(expression.Substring(expression.IndexOf("if") + 3));
            }

            // Spaces around + - * stop XPath from reading '-' as part of a name, and C-style
            // operators are mapped to XPath: '/' to div, '%' to mod, '&' to and, '|' to or, '=='
            // to '='.
            var evaluationString = m_Regex.Replace(expression, @" ${1} ").Replace("/", " div ").Replace("%", " mod ").Replace("&", "and").Replace("|", "or").Replace("==", "=");
            var xpathExpresion = string.Format("number({0})", evaluationString);
            object evaluationResult = m_XPathNavigator.Evaluate(xpathExpresion);
            // number() yields a double; any other result type is reported as NaN.
            if (evaluationResult is double d)
            {
                return d;
            }
            return double.NaN;
        }

        /// <summary>
        /// Splits "first,second)" at the first comma outside parentheses and ends the second part
        /// at the ')' that takes the depth below zero; both parts are evaluated recursively. E.g.
        /// "3,max(1,5))" gives 3 and Evaluate("max(1,5)") = 5, so Math.Min returns 3. If either
        /// delimiter is never found, that value stays 0.
        /// </summary>
        static private double GetOneSide(string expressionWithTwoParts, Func<double, double, double> compareFunc)
        {
            var brackets = 0;
            var pos = 0;
            var firstStart = 0;
            var firstValue = 0D;
            var secondValue = 0D;
            while (expressionWithTwoParts.Length > pos)
            {
                char cc = expressionWithTwoParts[pos];
                if (cc == '(')
                {
                    brackets++;
                    pos++;
                    continue;
                }
                if (cc == ')')
                {
                    brackets--;
                    if (brackets < 0)
                    {
                        secondValue = Evaluate(expressionWithTwoParts.Substring(firstStart, pos - firstStart));
                        break;
                    }
                }

                if (brackets == 0 && expressionWithTwoParts[pos] == ',')
                {
                    firstValue = Evaluate(expressionWithTwoParts.Substring(0, pos));
                    pos++;
                    firstStart = pos;
                    continue;
                }

                pos++;
            }
            return compareFunc(firstValue, secondValue);
        }

        static private readonly Regex m_Regex = new Regex(@"([\+\-\*])");
        /// <summary>
        /// XPath needs a context node even for pure arithmetic; an empty root element is enough and
        /// is shared by every call.
        /// </summary>
        private static readonly XPathNavigator m_XPathNavigator = new XPathDocument(new StringReader("<r/>")).CreateNavigator();
    }
}
