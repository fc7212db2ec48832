/*
 * Checks one named property of a business object against a regular expression, as a kind of Rule.
 * ValidateRule reads the value through PropertyAccessor, turns it into text with ToString and
 * reports whether Regex.Match finds the pattern anywhere in that text. Any failure while reading
 * or matching is rethrown as a PMCException, so a caller gets true, false or that exception.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

using log4net;
using System.Text.RegularExpressions;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    #region class RegexRule
    public class RegexRule : Rule
    {
        #region private fields
        /// <summary>
        /// The pattern is matched unanchored: with \d the text a4 passes, while ^\d+$ needs the
        /// whole value, so 42 passes and 4a fails.
        /// </summary>
        private string regex;
        #endregion

        #region constructor
        public RegexRule(string propertyName, string description, string strRegex, string cachedDescription, RuleSeverity severity)
            : base(propertyName, description, cachedDescription, severity)
        {
            this.regex = strRegex;
        }
        /// <summary>
        /// Defaults the severity to RuleSeverity.Error.
        /// </summary>
        public RegexRule(string propertyName, string description, string strRegex, string cachedDescription)
            : this(propertyName, description, strRegex, cachedDescription, RuleSeverity.Error)
        {
        }
        /// <summary>
        /// Also defaults cachedDescription to an empty string.
        /// </summary>
        public RegexRule(string propertyName, string description, string strRegex)
            : this(propertyName, description, strRegex, string.Empty, RuleSeverity.Error)
        {

        }
        #endregion

        #region public methods
        public override bool ValidateRule(object businessObject)
        {
            try
            {
                object valueByPropertyName = PropertyAccessor.GetValue(businessObject, this.PropertyName);
                // A null property value makes ToString throw NullReferenceException, and a null
                // pattern makes Regex.Match throw; both land in the catch below.
                Match m = Regex.Match(valueByPropertyName.ToString(), regex);
                if (m.Success)
                    return true;
            }
            catch (Exception e)
            {
                // The message carries the full e.ToString() text, stack trace included, and the
                // original is kept as the inner exception.
                throw new PMCException("Problem checking rule: " + e.ToString(), e);
            }
            return false;
        }
        #endregion

        #region logger
        /// <summary>
        /// One static logger per class, named after the declaring type.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
    #endregion
}
