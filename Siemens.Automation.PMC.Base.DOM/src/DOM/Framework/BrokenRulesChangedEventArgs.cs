/*
 * Event data listing the broken rules that were added and the ones that were removed in one
 * change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.DOM.Common;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    public class BrokenRulesChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The lists are held by reference, not copied; the properties return read-only wrappers
        /// around them, so later changes show through, and a null list makes its property throw.
        /// </summary>
        private List<BrokenRule> brokenRulessAdded;
        private List<BrokenRule> brokenRulessRemoved;

        public BrokenRulesChangedEventArgs(List<BrokenRule> brokenRulessAdded,List<BrokenRule> brokenRulessRemoved)
        {
            this.brokenRulessAdded = brokenRulessAdded;
            this.brokenRulessRemoved = brokenRulessRemoved;
        }

        public ReadOnlyCollection<BrokenRule> BrokenRulessAdded 
        {
            get { return brokenRulessAdded.AsReadOnly(); }
            
        }

        public ReadOnlyCollection<BrokenRule> BrokenRulessRemoved 
        {
            get { return brokenRulessRemoved.AsReadOnly(); }
        }
    }
}
