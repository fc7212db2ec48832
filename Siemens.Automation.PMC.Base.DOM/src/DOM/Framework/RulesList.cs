namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    using System;

    /// <summary>
    /// Collection of rules of type <see cref="Rule"/>.
    /// </summary>
    [Serializable]
    public class RulesList : System.Collections.Generic.List<Rule>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RulesList"/> class.
        /// </summary>
        public RulesList()
            : base()
        {
        }
    }
}
