/*
 * Carries the broken rules that were added and those removed in one change, exposed as read-only
 * views over the lists handed to the constructor.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Collections.ObjectModel;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    public class BrokenRulesChangedEventArgs : EventArgs
    {
        private List<BrokenRule> brokenRulessAdded;
        private List<BrokenRule> brokenRulessRemoved;

        public BrokenRulesChangedEventArgs(List<BrokenRule> brokenRulessAdded, List<BrokenRule> brokenRulessRemoved)
        {
            this.brokenRulessAdded = brokenRulessAdded;
            this.brokenRulessRemoved = brokenRulessRemoved;
        }

        /// <summary>
        /// AsReadOnly wraps the stored list without copying it, so later changes to the caller's
        /// list show through; a null list makes this getter throw NullReferenceException.
        /// </summary>
        public ReadOnlyCollection<BrokenRule> BrokenRulessAdded
        {
            get
            {
                return brokenRulessAdded.AsReadOnly();
            }
        }

        public ReadOnlyCollection<BrokenRule> BrokenRulessRemoved
        {
            get
            {
                return brokenRulessRemoved.AsReadOnly();
            }
        }
    }
}
