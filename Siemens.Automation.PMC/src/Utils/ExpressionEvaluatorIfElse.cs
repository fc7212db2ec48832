/*
 * Conditional forms for the evaluator. GetIf serves the "if(condition, then, else)" form reached
 * from Evaluate. EvaluateIfElse substitutes provider values by position and passes strings
 * starting with '?' to GetIfElse, returning default(TResultType) otherwise. GetIfElse parses "?
 * (condition) true : false" and casts the XPath result of the chosen branch to the caller's type.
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
        public static TResultType EvaluateIfElse<TResultType>(string expression, IExpressionValueProvider valueProvider)
        {
            var xpathExpression = expression;
            // Unlike Evaluate, names may contain '?'; matches beginning with "fn:" or "or" are not
            // looked up, so XPath's or operator stays in the text.
            var regexVariable = new Regex("[a-zA-Z_][a-zA-Z_?:0-9]+");
            var offset = 0;
            foreach (Match match in regexVariable.Matches(expression))
            {
                if (!match.Value.StartsWith("fn:") &&! match.Value.StartsWith("or"))
                {
                    var value = valueProvider.GetValue(match.Value);
                    var text = value.ToString(CultureInfo.InvariantCulture);
                    // Replacement works on match positions in the original string; offset holds
                    // the accumulated length change, e.g. replacing "speed" (5 chars) with "1.5"
                    // (3 chars) moves later positions by -2.
                    xpathExpression = xpathExpression.Substring(0, match.Index + offset) + text + xpathExpression.Substring(match.Index + offset + match.Length);
                    offset += text.Length - match.Length;
                }
            }
            // Only the exact sequence "fn:(" is stripped, its parenthesis included.
            xpathExpression = xpathExpression.Replace("fn:(", "");

            if(xpathExpression.StartsWith("?"))
            {
                return GetIfElse<TResultType>(xpathExpression);
            }

            return default(TResultType);
        }

        /// <summary>
        /// Scans "condition,then,else)" at bracket depth zero. The first top-level comma ends the
        /// condition. If the condition is true, the second comma returns the then-part; if false,
        /// it marks where the else-part starts, and the ')' taking depth below zero returns that
        /// part. E.g. "1&gt;2,10,20)" gives 0, hence false, and returns 20. A scan that ends
        /// without returning throws.
        /// </summary>
        public static double GetIf(string subValue)
        {
            var bracket = 0;
            var pos = 0;
            var valueEnd = -1;
            var elsePos = -1;
            var condition = false;
            while (subValue.Length > pos)
            {
                char cc = subValue[pos];
                if (cc == '(')
                {
                    bracket++;
                    pos++;
                    continue;
                }
                if (cc == ')')
                {
                    bracket--;
                    if (bracket < 0)
                    {
                        // end reached
                        return Evaluate(subValue.Substring(elsePos, pos - elsePos));
                    }
                }

                if (bracket == 0 && subValue[pos] == ',')
                {
                    if (valueEnd == -1)
                    {
                        // Convert.ToBoolean treats any nonzero double as true, so number(1>2) = 0
                        // is false.
                        condition = Convert.ToBoolean(Evaluate(subValue.Substring(0, pos)));
                        pos++;
                        valueEnd = pos;
                        continue;
                    }
                    else if (condition)
                    {
                        return Evaluate(subValue.Substring(valueEnd, pos - valueEnd));
                    }
                    else if (elsePos == -1)
                    {
                        pos++;
                        elsePos = pos;
                        continue;
                    }
                    pos++;
                    continue;
                }

                pos++;
            }
            throw new Exception("Wrong format: " + subValue);
        }

		/// <summary>
		/// Evaluate an if..else expression
		/// </summary>
		/// <returns>evaluation result</returns>
		/// <example>? ($condition) trueexpression : falseexp</example>
		public static TResultType GetIfElse<TResultType>(string expression)
        {
			TResultType result = default(TResultType);

			if (expression.TrimStart().StartsWith("?"))
            {
                expression = expression.Substring(1);
                // Trailing ')' are trimmed only while they have no matching '('.
                while (expression.EndsWith(")") && expression.Split(')').Length > expression.Split('(').Length)
                    expression = expression.Substring(0, expression.Length - 1);
                // The condition is the first parenthesised group containing no ')', trueexp runs
                // up to the first ':', and falseexp takes the rest, e.g. " (1 > 0) 2 : 3" yields
                // "(1 > 0)", "2 " and "3".
                Regex regex = new Regex(@"^\s*(?<condition>\x28[^\x29)]+\s*\x29)\s*(?<trueexp>[^:]+):\s*(?<falseexp>.*)");
                var matches = regex.Matches(expression);

                // With no regex match, indexing matches[0] throws ArgumentOutOfRangeException.
                var conditionGroup = matches[0].Groups["condition"];
                if (StringExtensions.IsNullOrEmpty(conditionGroup.Value))
                    return result;

                XPathNavigator nav = new XPathDocument(new StringReader("<r/>")).CreateNavigator();
                if (nav.IsEmptyElement)
                    return result;

                // The result is unboxed as bool, so only a condition that XPath evaluates to a
                // boolean, such as a comparison, gets past this cast.
                if ((bool)nav?.Evaluate(conditionGroup?.Value))
                {
					// Unboxing needs the exact boxed type: numeric branches come back as double,
					// so TResultType must be double for them.
					result = (TResultType)nav?.Evaluate(matches[0].Groups["trueexp"].Value);
				}
                else
                {
					result = (TResultType)nav?.Evaluate(matches[0].Groups["falseexp"].Value);
				}
                
            }
            return result;
        }
    }
}
