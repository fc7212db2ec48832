using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Represents a collection of broken rules a business object can get into.
    /// </summary>
    /// <remarks>
    /// There can be broken rules raised from member BusinessObjects.
    /// </remarks>
    public sealed class BrokenRules
    {
        #region constructormethods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">parent businessObject that holds this collection.</param>
        public BrokenRules(BusinessObject parent)
        {
            // The parent is the sender of every BrokenRulesChanged event, including the ones
            // passed on from members.
            this.parent = parent;
        }
        #endregion

        #region Event und Eventdispatcher
        /// <summary>
        /// Represents the callback methods that will handle the BrokenRulesChanged event.
        /// </summary>
        public event    EventHandler<BrokenRulesChangedEventArgs> BrokenRulesChanged;

        /// <summary>
        /// Callback to notify potential subscribers of a broken rule added/deleted.
        /// </summary>
        /// <param name="brokenRulessAdded">broken rules that were added</param>
        /// <param name="brokenRulessRemoved">broken rules that were removed</param>
        private void FireBrokenRulesChangedEvent(List<BrokenRule> brokenRulessAdded, List<BrokenRule> brokenRulessRemoved)
        {
            // Raised even when both lists are empty, which happens when Synchronize is forced on
            // an object without broken rules.
            if (BrokenRulesChanged != null)
                BrokenRulesChanged(parent, new BrokenRulesChangedEventArgs(brokenRulessAdded, brokenRulessRemoved));
        }
        #endregion

        #region add/remove brokenRules of member businessObjects
        /// <summary>
        /// Remove broken rules of member businessObjects from this broken list.
        /// </summary>
        /// <param name="obj">member businessObject whose rules get removed</param>
        internal void RemoveMemberBrokenRules(BusinessObject obj)
        {
            if (obj == null)
                return;

            if (!memberBrokenBules.ContainsKey(obj))
                return;

            // Unsubscribing first means the member's events stop arriving before its copies are
            // withdrawn.
            obj.BrokenRules.BrokenRulesChanged -= OnMemberBrokenRulesChanged;

            Dictionary<BrokenRule, BrokenRule> brokenRules = memberBrokenBules[obj];
            if (brokenRules.Count > 0)
            {
                List<BrokenRule> added = new List<BrokenRule>();
                List<BrokenRule> removed = new List<BrokenRule>();
                foreach (KeyValuePair<BrokenRule, BrokenRule> brokenRule in brokenRules)
                {
                    // The values are the parent-owned clones, so subscribers receive the same
                    // instances they were given when the rules were added.
                    removed.Add(brokenRule.Value);
                }
                FireBrokenRulesChangedEvent(added, removed);
            }
            memberBrokenBules.Remove(obj);

        }

        /// <summary>
        /// Add broken rules of member BusinessObjects to the  collection.
        /// </summary>
        /// <param name="obj">member businessObject whose rules get added</param>
        internal void AddMemberBrokenRules(BusinessObject obj)
        {
            // Adding the same member twice throws, because the dictionary rejects duplicate keys.
            Dictionary<BrokenRule, BrokenRule> brokenRules = new Dictionary<BrokenRule, BrokenRule>();
            memberBrokenBules.Add(obj, brokenRules);
            obj.BrokenRules.BrokenRulesChanged += OnMemberBrokenRulesChanged;
            //force a check on the member to get the last state
            obj.CheckRules(true);
        }

        /// <summary>
        /// Synchronize the member BrokenRules with the broken rules of this class.
        /// </summary>
        /// <param name="obj">the member business oject</param>
        /// <param name="rulesToBeAdded">the new broken rules list of the member business object</param>
        /// <param name="rulesToBeRemoved">the old broken rules list of the member business object</param>
        private void SynchronizeMemberBrokenRules(BusinessObject obj, System.Collections.ObjectModel.ReadOnlyCollection<BrokenRule> rulesToBeAdded, System.Collections.ObjectModel.ReadOnlyCollection<BrokenRule> rulesToBeRemoved)
        {
            // The member's broken rules are cloned with this parent as owner and keyed by the
            // member's own instances, so removals can find the clone.
            if (rulesToBeAdded.Count > 0 || rulesToBeRemoved.Count > 0)
            {
                Dictionary<BrokenRule, BrokenRule> brokenRules = memberBrokenBules[obj];
                List<BrokenRule> added = new List<BrokenRule>();
                List<BrokenRule> removed = new List<BrokenRule>();

                foreach (BrokenRule brokenRuleToBeAdded in rulesToBeAdded)
                {
                    BrokenRule brokenRule = brokenRuleToBeAdded;
                    if (brokenRules.ContainsKey(brokenRule))
                    {
                        //should never be hit!!!
                    }
                    else
                    {
                        BrokenRule brandNewBrokenRule = new BrokenRule(parent, brokenRule.Rule, brokenRule);
                        brokenRules.Add(brokenRule, brandNewBrokenRule);
                        added.Add(brandNewBrokenRule);
                    }
                }

                foreach (BrokenRule brokenRuleToBeRemoved in rulesToBeRemoved)
                {
                    BrokenRule brokenRule = brokenRuleToBeRemoved;
                    // A rule reported as removed that was never added throws KeyNotFoundException.
                    removed.Add(brokenRules[brokenRule]);
                    brokenRules.Remove(brokenRule);
                }
                FireBrokenRulesChangedEvent(added, removed);
            }
        }

        /// <summary>
        /// Callback to synchronize the broken rules of member business objects.
        /// </summary>
        /// <param name="sender">the member business object</param>
        /// <param name="ar">the changed broken rules of the member business object</param>
        public void OnMemberBrokenRulesChanged(object sender, BrokenRulesChangedEventArgs ar)
        {
            // The sender has to be a member registered through AddMemberBrokenRules, otherwise the
            // dictionary lookup throws.
            SynchronizeMemberBrokenRules((BusinessObject)sender, ar.BrokenRulessAdded, ar.BrokenRulessRemoved);
        }
        #endregion

        #region protected/private methodsaccessing the collection
        /// <summary>
        /// Adding a rule that is already present throws; Set clears the collection first for that
        /// reason.
        /// </summary>
        private void Add(Rule rule)
        {
            ownBrokenRules.Add(rule, new BrokenRule(parent, rule));
        }

        private void Remove(Rule rule)
        {
            ownBrokenRules.Remove(rule);
        }

        private void Clear()
        {
            ownBrokenRules.Clear();
        }

        private void Set(System.Collections.ObjectModel.ReadOnlyCollection<Rule> rules)
        {
            Clear();
            foreach (Rule rule in rules)
            {
                Add(rule);
            }
        }

        /// <summary>
        /// Gets the broken rules as a list.
        /// </summary>
        private void GetBrokenRules(out List<BrokenRule> brokenRules)
        {
            // Own rules come first, then the copies from every member, so the list is the full
            // broken state seen from the parent.
            brokenRules = new List<BrokenRule>();

            BrokenRule rule;
            foreach (BrokenRule brokenRule in ownBrokenRules.Values)
            {
                rule = brokenRule;
                brokenRules.Add(rule);
            }
            foreach (Dictionary<BrokenRule, BrokenRule> dictionary in memberBrokenBules.Values)
            {
                foreach (BrokenRule brokenRule in dictionary.Values)
                {
                    rule = brokenRule;
                    brokenRules.Add(rule);
                }
            }
        }

        /// <summary>
        /// Gets the broken rules as a list.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<BrokenRule> GetBrokenRules()
        {
            List<BrokenRule> brokenRules;
            GetBrokenRules(out brokenRules);
            return brokenRules.AsReadOnly();
        }

        /// <summary>
        /// Synchronizes the internal data.
        /// </summary>
        /// <param name="rules">List of rules.</param>
        /// <param name="forceEvent">Forces an event even if the list has not changed.</param>
        internal void Synchronize(System.Collections.ObjectModel.ReadOnlyCollection<Rule> rules, bool forceEvent)
        {
            List<BrokenRule> added = new List<BrokenRule>();
            List<BrokenRule> removed = new List<BrokenRule>();

            // A forced event reports the whole current state as added, before any changes, so a
            // new subscriber can catch up. It then goes on to the normal difference.
            if (forceEvent)
            {
                GetBrokenRules(out added);
                FireBrokenRulesChangedEvent(added, removed);
                added.Clear();
            }

            List<Rule> rulesToBeAdded = new List<Rule>();
            Rule rule;
            foreach (Rule collectedRule in rules)
            {
                rule = collectedRule;
                if (!ownBrokenRules.ContainsKey(rule))
                {
                    rulesToBeAdded.Add(rule);
                }
            }

            List<Rule> rulesToBeRemoved = new List<Rule>();
            foreach (KeyValuePair<Rule, BrokenRule> keyValuePair in ownBrokenRules)
            {
                // Contains on a ReadOnlyCollection is a linear search, so this step costs time
                // proportional to own rules times the number of rules.
                if (!rules.Contains(keyValuePair.Key))
                {
                    rulesToBeRemoved.Add(keyValuePair.Key);
                }
            }

            if (rulesToBeAdded.Count > 0 || rulesToBeRemoved.Count > 0)
            {
                BrokenRule brokenRule;
                // Additions are applied before removals, and a single event reports both.
                foreach (Rule collectedRule in rulesToBeAdded)
                {
                    rule = collectedRule;
                    brokenRule = new BrokenRule(parent, rule);
                    added.Add(brokenRule);
                    ownBrokenRules.Add(rule, brokenRule);
                }

                foreach (Rule collectedRule in rulesToBeRemoved)
                {
                    rule = collectedRule;
                    removed.Add(ownBrokenRules[rule]);
                    ownBrokenRules.Remove(rule);
                }
                FireBrokenRulesChangedEvent(added, removed);
            }
        }
        #endregion

        #region internal data
        // BusinesObject that holds this collection
        private BusinessObject parent;
        
        // All broken rules of all member businessobjects mapped to references of the owned broken rules clones
        private Dictionary<BusinessObject, Dictionary<BrokenRule, BrokenRule>> memberBrokenBules = new Dictionary<BusinessObject, Dictionary<BrokenRule, BrokenRule>>();

        // The businesobject's own brokenrules mapped to the rules
        private Dictionary<Rule, BrokenRule> ownBrokenRules = new Dictionary<Rule, BrokenRule>();
        #endregion

        #region public Properties
        /// <summary>
        /// All business objects which have broken rules contained in this collection
        /// </summary>
        public System.Collections.Generic.ICollection<BusinessObject> MemberBusinessObjects 
        {
            get
            { 
                // Returns a snapshot copy, so later registrations do not change it and changing it
                // does not affect registrations.
                List<BusinessObject> members = new List<BusinessObject>();
                foreach (BusinessObject o in memberBrokenBules.Keys)
                    members.Add(o);

                return members; 
            } 
        }
        #endregion
    }
}
